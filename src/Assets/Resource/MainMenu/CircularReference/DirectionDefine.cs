/// <summary>
/// 滑動方向
/// </summary>
public static class DirectionDefine
{
    public enum Direction
    {
        Left,
        Right
    }
}
