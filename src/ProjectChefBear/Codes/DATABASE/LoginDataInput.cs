/// <summary>
/// 存在本地 UserInfo 檔的登入資料
/// </summary>
public class LoginDataInput
{
	public string Account { get; set; }

	public string Password { get; set; }

	public string UserID { get; set; }
}
