/// <summary>
/// SQL API 的呼叫種類
/// </summary>
public enum SqlEvent
{
	GetResult,
	GetString,
	Execute,
	GetDecryptData
}
