/// <summary>
/// POST 資料的格式
/// </summary>
public enum HTTPContentType
{
	/// <summary>
	/// Json is 0, so an unset field posts JSON.
	/// </summary>
	Json,
	Text
}
