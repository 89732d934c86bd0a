using System;

/// <summary>
/// 食物步驟改變的參數: the dish's step, its last step, the table (step button) type and the action status
/// </summary>
public class FoodStepChangeEventArgs : EventArgs
{
    public float CurrentStep { get; set; }
    public float MaxStep { get; set; }
    /// <summary>食物保鮮時間 (Time.time until which the finished dish stays fresh)</summary>
    public float FoodOverTime { get; set; }
    public int TableType { get; set; }
    public FoodActionStatus FoodActionStatus;
}
