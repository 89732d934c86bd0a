/// <summary>
/// 註冊的會員資料
/// </summary>
public class MemberData
{
	public string Account { get; set; }

	public string Password { get; set; }
}
