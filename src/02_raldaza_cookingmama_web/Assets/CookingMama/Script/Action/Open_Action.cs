/*
 * Finishes an opening step as soon as it starts: progress is set to 1 of 1, the next step is
 * flagged and the open sound plays.
 */
using UnityEngine;

public class Open_Action : Food_Action
{
    void Start()
    {
        ActionType_ForTutorial = ActionType_Tutorial.ActionType_Null;
        MaxAction = 1;
        CurrentAction = 1;
        SendActionFinish();
        SoundPlayer.PlaySFX(SoundEffectClip);
    }

    private void SendActionFinish()
    {
        IsFoodChangeNextStep = true;      
    }

    public override void SettingActionStatusType()
    {

    }

    /// <summary>
    /// Editor context-menu helper that fills SoundEffectClip from Resources.
    /// </summary>
    [ContextMenu("Get Open Sound")]
    public void Get_Open_Sound()
    {
        SoundEffectClip = Resources.Load<AudioClip>("Cooking/Audio/CookingSound/Open_Sound");
    }
}
