/// <summary>
/// Facebook 會員資料
/// </summary>
public class FBMemberData
{
	public string UserID { get; set; }

	public string Account { get; set; }
}
