/// <summary>
/// 地圖關卡
/// </summary>
public class MapStage
{
}
