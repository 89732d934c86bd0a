using System.Collections.Generic;

/// <summary>
/// 使用者設定 (存在本地 帳號.setting 檔)
/// </summary>
public class UserSetting
{
	public Dictionary<string, bool> TeachingYet { get; set; }
}
