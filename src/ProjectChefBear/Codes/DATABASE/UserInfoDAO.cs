/*
 * Saves and loads two local JSON files under the persistent data path: the last login's
 * credentials and a per-account settings file. Both paths are fixed in Awake, so the settings file
 * follows whatever account GameModel.accountData holds at that moment.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO;
using UnityEngine;

public class UserInfoDAO : MonoBehaviour
{
	private string LOCAL_USERINFO_URL;
	private string LOCAL_USER_SETTING_URL;
	// Use this for initialization
	void Awake()
	{
		LOCAL_USERINFO_URL = Application.persistentDataPath + "/UserInfo";
		LOCAL_USER_SETTING_URL = Application.persistentDataPath + "/" + GameModel.accountData.Account + ".setting";
	}

	/// <summary>
	/// Only Account and Password are stored; SaveLocalDataFB stores UserID and Account instead.
	/// </summary>
	public void SaveLocalDataRegister(MemberData memberInfo)
	{
		LoginDataInput loginInput = new LoginDataInput()
		{
			Account = memberInfo.Account,
			Password = memberInfo.Password
		};
		SaveLocalDataFile(loginInput);
	}

	public void SaveLocalDataFB(FBMemberData FBMemberInfo)
	{
		LoginDataInput loginInput = new LoginDataInput()
		{
			UserID = FBMemberInfo.UserID,
			Account = FBMemberInfo.Account
		};
		SaveLocalDataFile(loginInput);
	}

	public void SaveLocalDataFile(LoginDataInput loginDataInput)
	{
		// FileMode.Create replaces any earlier file, so only the latest login is kept.
		using (FileStream fsObj = new FileStream(LOCAL_USERINFO_URL, FileMode.Create, FileAccess.Write, FileShare.None))
		{
			JObject JsonData = JObject.Parse(JsonConvert.SerializeObject(loginDataInput));
			StreamWriter sw = new StreamWriter(fsObj);
			sw.Write(JsonData.ToString());
			sw.Flush();
			sw.Close();
		}
	}

	public void DeleteLocalDataFile()
	{
		File.Delete(LOCAL_USERINFO_URL);
	}

	public UserSetting LoadUserSetting()
	{
		UserSetting userSetting;
		// A missing file yields fresh settings with an empty TeachingYet dictionary rather than
		// null.
		if (!File.Exists(LOCAL_USER_SETTING_URL))
		{
			userSetting = new UserSetting();
			userSetting.TeachingYet = new System.Collections.Generic.Dictionary<string, bool>();
		}
		else
		{
			string jsonData = File.ReadAllText(LOCAL_USER_SETTING_URL);
			userSetting = JsonConvert.DeserializeObject<UserSetting>(jsonData);
		}
		return userSetting;
	}

	public void SaveUserSetting()
	{
		// Writes GameModel.userSetting, so that static field must be assigned before this is
		// called.
		using (FileStream fsObj = new FileStream(LOCAL_USER_SETTING_URL, FileMode.Create, FileAccess.Write, FileShare.None))
		{
			JObject JsonData = JObject.Parse(JsonConvert.SerializeObject(GameModel.userSetting));
			StreamWriter sw = new StreamWriter(fsObj);
			sw.Write(JsonData.ToString());
			sw.Flush();
			sw.Close();
		}
	}
}
