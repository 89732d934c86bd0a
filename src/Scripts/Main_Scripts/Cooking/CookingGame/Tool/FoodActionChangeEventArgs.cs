/*
 * Progress of one step's action; Food_Action sends it only while MaxAction is above zero.
 */
using System;

/// <summary>
/// 食物動作進度改變的參數
/// </summary>
public class FoodActionChangeEventArgs : EventArgs
{
    public float CurrentAction { get; set; }
    public float MaxAction { get; set; }
}
