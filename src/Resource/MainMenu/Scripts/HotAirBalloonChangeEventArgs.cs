using System;

/// <summary>
/// 熱氣球狀態改變: 是否為紅利(可領獎)與鏡頭距離
/// </summary>
public class HotAirBalloonChangeEventArgs : EventArgs
{
    public bool isBonus;
    public CameraLensCategory CameraLens;
}
