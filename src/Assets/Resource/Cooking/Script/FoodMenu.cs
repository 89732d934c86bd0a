using System;

/// <summary>
/// 關卡菜單的一道菜: its id, asset name, how many are still to be ordered, and its price
/// </summary>
[Serializable]
public struct FoodMenu
{
    public string Name;
    public string Name_EN;
    public int Count;
    public int Price;
}
