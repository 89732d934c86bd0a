/// <summary>
/// 呼叫SQL的基本輸入: 預存程序名稱
/// </summary>
public class BaseData
{
	/// <summary>
	/// Inherited by SQLiteConfigInput and UpdateVersionInput, which add their own parameters.
	/// </summary>
	public string ProcName { get; set; }
}
