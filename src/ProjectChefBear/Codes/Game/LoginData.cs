/// <summary>
/// 登入資料
/// </summary>
public class LoginData
{
}
