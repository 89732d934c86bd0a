/// <summary>
/// 目前的帳號
/// </summary>
public class AccountData
{
	public string Account { get; set; }
}
