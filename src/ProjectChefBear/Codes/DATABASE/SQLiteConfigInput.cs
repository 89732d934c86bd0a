/// <summary>
/// 寫入 ServiceConfig 的輸入
/// </summary>
public class SQLiteConfigInput : BaseData
{
	/// <summary>
	/// Same Service/Name/Value as SQLiteConfig, plus ProcName from BaseData.
	/// </summary>
	public string Service { get; set; }

	public string Name { get; set; }

	public string Value { get; set; }
}
