/// <summary>
/// 使用者圖像
/// </summary>
public class UserImg
{
}
