/// <summary>
/// 輻射切分的起始方向: from the vertical or from the horizontal
/// </summary>
public enum RadialCutType
{
    /// <summary>
    /// fromVerticle is 0, so an unset field means the vertical start.
    /// </summary>
    fromVerticle,
    fromHotizantal
}
