/// <summary>
/// 助手所在區域
/// </summary>
public enum Zone
{
    ChairZone,
    InSideZone,
    OutSideZone
}
