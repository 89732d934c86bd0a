using System;

/// <summary>
/// 結算畫面的關卡資訊: 來客數與星數
/// </summary>
[Serializable]
public struct ScoreInfomation
{
    public int guestCount;
    public int starCount;
}
