using System;
using UnityEngine;

/// <summary>
/// 廚房: whether a dish is on it, the pot the dish is put in, and its step button
/// </summary>
[Serializable]
public struct Kitchen
{
    public bool IsUse;
    public GameObject Kitchen_Pot;
    public FoodStepButton FoodStep_Btn;
}
