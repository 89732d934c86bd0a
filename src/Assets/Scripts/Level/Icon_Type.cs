/// <summary>
/// 選關地圖的圖標模式: 地標、料理、玩家(依序切換, 超過 PlayerMark 回到 LandMark)
/// </summary>
public enum Icon_Type
{
    LandMark = 0,
    FoodMark = 1,
    PlayerMark = 2
}
