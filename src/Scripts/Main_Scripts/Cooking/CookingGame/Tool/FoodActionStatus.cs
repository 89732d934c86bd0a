using System;
using UnityEngine;

/// <summary>
/// 步驟按鈕的狀態: the action's picture, the hint animation put on the button, and whether the action is done
/// </summary>
[Serializable]
public struct FoodActionStatus
{
    public Sprite Action_Sprite;
    public GameObject ActionButtonAnimationObj;
    public bool IsFoodActionComplete;
}
