/// <summary>
/// 提示框的樣式
/// </summary>
public enum HintFrameType
{
    /// <summary>
    /// Normal is 0, so an unset frame type is the normal frame.
    /// </summary>
    Normal,
    Long
}
