/// <summary>
/// 助理的待機點, 依序對應 PositionCollection.preparePoints.preparePosition[0..3]
/// </summary>
public enum PreparePoint
{
    TopLeft,
    TopRight,
    BottomLeft,
    BottomRight
}
