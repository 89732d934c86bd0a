/// <summary>
/// 排隊的方向 (Direction.Value); the game uses no value of it
/// </summary>
public enum direction
{
}
