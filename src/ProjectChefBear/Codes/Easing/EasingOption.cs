/// <summary>
/// EasingFunc 使用的 Easing 曲線
/// </summary>
public enum EasingOption
{
    /// <summary>
    /// Linear is 0, so an unset option gives the linear curve.
    /// </summary>
    Linear,
    OutCubic,
    Bounce,
    Elastic,
    OutBackCubic
}
