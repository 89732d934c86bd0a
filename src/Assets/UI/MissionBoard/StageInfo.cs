using System;

/// <summary>
/// 關卡的過關條件: 要賺的錢與客人人數
/// </summary>
[Serializable]
public class StageInfo
{
    /// <summary>
    /// Public fields rather than properties, so Unity's serializer stores them.
    /// </summary>
    public int gainMoney;
    public int guestCount;
}
