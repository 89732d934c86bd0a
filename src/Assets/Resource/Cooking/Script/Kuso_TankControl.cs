using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 搞怪事件 - 坦克 (prefab Cooking/Prefab/Kuso/Tank_Full)
/// The tank drives up and asks for money; paid (CookingManager.Kuso_Ask_Y → Kuso_Del) it leaves,
/// otherwise it rams the store's door, explodes (black floor), and the event ends.
/// </summary>
public class Kuso_TankControl : Kuso_EventControl
{
    // 開到店門口的時間、詢問後到攻擊的時間、爆炸後到結束的時間 (seconds, scaled: they stop while the ask pauses the game)
    private const float DriveTime = 3f;
    private const float AskTime = 2f;
    private const float ExplosionTime = 3f;
    private const string AttackTrigger = "Open";

    public event EventHandler Kuso_Explosion_Event;
    public event EventHandler<Scenes_Ctrl> Kuso_AtkStore_Event;

    protected override IEnumerator KusoProcess()
    {
        yield return new WaitForSeconds(DriveTime);
        Send_Kuso_Ask();
        yield return new WaitForSeconds(AskTime);

        Scenes_Ctrl atk = new Scenes_Ctrl();
        atk.Trigger_Ctrl = AttackTrigger;
        if (Kuso_AtkStore_Event != null)
        {
            Kuso_AtkStore_Event(this, atk);
        }
        if (Kuso_Explosion_Event != null)
        {
            Kuso_Explosion_Event(this, EventArgs.Empty);
        }
        yield return new WaitForSeconds(ExplosionTime);
        Kuso_Over();
    }

    /// <summary>付錢後坦克離開 (CookingManager.Kuso_Del)</summary>
    public void Kuso_DelObj(object sender, EventArgs e)
    {
        Kuso_Over();
    }
}
