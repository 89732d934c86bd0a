/// <summary>
/// 助理移動的方向(先水平後垂直)
/// </summary>
public enum MoveDirectionType
{
    Horizontal,
    Verticle
}
