/// <summary>
/// 更新本地資料庫版本的輸入
/// </summary>
public class UpdateVersionInput : BaseData
{
	public string ID { get; set; }
}
