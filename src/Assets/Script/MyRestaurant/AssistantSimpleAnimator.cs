/*
 * Holds four serializable sets of three sprites each: MobLeft, MobRight, ThrowStandLeft and
 * ThrowStandRight. Each set has one method that swaps CurrentSprite to the frame picked by an
 * index from 0 to 2. The methods share no state beyond CurrentSprite, so the last call wins. An
 * index outside 0–2 only logs a message and leaves the sprite unchanged.
 */
using UnityEngine;

public class AssistantSimpleAnimator : MonoBehaviour
{
    /// <summary>
    /// Without [System.Serializable], Unity would neither show these struct fields in the Inspector
    /// nor save them with the component.
    /// </summary>
    [System.Serializable]
    public struct MobLeftStruct
    {
        public Sprite MobLeft0;
        public Sprite MobLeft1;
        public Sprite MobLeft2;
    }
    [System.Serializable]
    public struct MobRightStruct
    {
        public Sprite MobRight0;
        public Sprite MobRight1;
        public Sprite MobRight2;
    }
    [System.Serializable]
    public struct ThrowStandLeftStruct
    {
        public Sprite ThrowStandLeft0;
        public Sprite ThrowStandLeft1;
        public Sprite ThrowStandLeft2;
    }
    [System.Serializable]
    public struct ThrowStandRightStruct
    {
        public Sprite ThrowStandRight0;
        public Sprite ThrowStandRight1;
        public Sprite ThrowStandRight2;
    }

    public MobLeftStruct MobLeft;
    public MobRightStruct MobRight;
    [SerializeField]
    public SpriteRenderer CurrentSprite;
    public ThrowStandLeftStruct ThrowStandLeft;
    public ThrowStandRightStruct ThrowStandRight;
    public Animator AssistantAnimator;

    /// <summary>
    /// Example: MobRightANIM(1) shows MobRight.MobRight1, while MobRightANIM(3) or MobRightANIM(-1)
    /// hits the default branch, logs, and keeps the previous frame.
    /// </summary>
    public void MobRightANIM(int index) 
    {
        switch(index)
        {
            case 0:
                CurrentSprite.sprite = MobRight.MobRight0;
                break;
            case 1:
                CurrentSprite.sprite = MobRight.MobRight1;
                break;
            case 2:
                CurrentSprite.sprite = MobRight.MobRight2; 
                break;
            default:
                Debug.Log("出現例外編號");
                break;
        }
    }

    /// <summary>
    /// Same index-to-frame mapping as MobRightANIM, applied to the MobLeft sprites.
    /// </summary>
    public void MobLeftANIM(int index) //0-2 指定的幀
    { 
        switch (index)
        {
            case 0:
                CurrentSprite.sprite = MobLeft.MobLeft0;
                break;
            case 1:
                CurrentSprite.sprite = MobLeft.MobLeft1;
                break;
            case 2:
                CurrentSprite.sprite = MobLeft.MobLeft2;
                break;
            default:
                Debug.Log("出現例外編號");
                break;
        }
    }

    /// <summary>
    /// Same mapping as MobRightANIM, applied to the ThrowStandRight sprites.
    /// </summary>
    public void ThrowStandRightANIM(int index) 
    {
            switch (index)
            {
            case 0:
                CurrentSprite.sprite = ThrowStandRight.ThrowStandRight0;
                break;
            case 1:
                CurrentSprite.sprite = ThrowStandRight.ThrowStandRight1;
                break;
            case 2:
                CurrentSprite.sprite = ThrowStandRight.ThrowStandRight2;
                break;
            default:
                Debug.Log("出現例外編號");
                break;
        }
    }

    /// <summary>
    /// Same mapping as MobRightANIM, applied to the ThrowStandLeft sprites.
    /// </summary>
    public void ThrowStandLeftANIM(int index)
    {
        switch (index)
        {
            case 0:
                CurrentSprite.sprite = ThrowStandLeft.ThrowStandLeft0;
                break;
            case 1:
                CurrentSprite.sprite = ThrowStandLeft.ThrowStandLeft1;
                break;
            case 2:
                CurrentSprite.sprite = ThrowStandLeft.ThrowStandLeft2;
                break;
            default:
                Debug.Log("出現例外編號");
                break;
        }
    }
}
