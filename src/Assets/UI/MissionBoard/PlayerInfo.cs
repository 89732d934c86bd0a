/// <summary>
/// 任務板上顯示的玩家資訊
/// </summary>
public class PlayerInfo
{
}
