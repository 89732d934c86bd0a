using System.Collections.Generic;

/// <summary>
/// SQLite 的語法腳本: Init 建立資料庫, Runtime 執行時使用 (名稱 -> 語法)
/// </summary>
public static class SQLiteScript
{
	public static Dictionary<string, string> Init { get; set; } = new Dictionary<string, string>();

	public static Dictionary<string, string> Runtime { get; set; } = new Dictionary<string, string>();
}
