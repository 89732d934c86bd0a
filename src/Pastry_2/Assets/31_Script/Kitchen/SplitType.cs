/// <summary>
/// 鋪料的切割方式: a grid (井字) or radial pieces
/// </summary>
public enum SplitType
{
    /// <summary>
    /// straightPattern is 0, so an unset field gives the grid split.
    /// </summary>
    straightPattern,
    radialPattern
}
