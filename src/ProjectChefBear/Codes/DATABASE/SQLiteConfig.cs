/// <summary>
/// ServiceConfig 資料表的一筆語法設定
/// </summary>
public class SQLiteConfig
{
	public string Service { get; set; }

	public string Name { get; set; }

	public string Value { get; set; }
}
