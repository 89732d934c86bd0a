/*
 * Tests the two local stores. SQLiteDAO builds the database file ChefBear.db from SQL fetched from
 * the server and builds it again when its stored version is lowered. UserInfoDAO writes the login
 * file and keeps settings per account. StartApp simulates a fresh launch, so request counts are
 * read per launch.
 */
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

public class J61_LocalDatabaseTests : GameTest
{
    /// <summary>
    /// Counts the recorded server requests for one SQL event; "GetResult" matches only the path
    /// "/Common/GetResult".
    /// </summary>
    private static int SqlRequests(string sqlEvent)
    {
        return Server.Requests.Count(r => r.Path == "/Common/" + sqlEvent);
    }

    // A new start of the app: its statics are empty again and the scene holds a SQLiteDAO.
    private static SQLiteDAO StartApp()
    {
        Host.Reset();
        // Clearing the requests here makes every SqlRequests count cover only this launch.
        Server.ClearRequests();
        // These script caches are static, so a new launch has to empty them by hand.
        SQLiteScript.Init.Clear();
        SQLiteScript.Runtime.Clear();
        var dao = Add<SQLiteDAO>("SQLiteDAO");
        Host.Frame();
        return dao;
    }

    [Fact]
    public void J61_SQLiteDAOBuildsTheDatabaseFromTheServerScriptsAndUpdatesItToANewerVersion()
    {
        string db = Path.Combine(Application.persistentDataPath, "ChefBear.db");
        File.Delete(db);

        SQLiteDAO dao = StartApp();
        Assert.True(File.Exists(db));
        Assert.Equal(2, SqlRequests("GetResult"));
        Assert.Equal("1", dao.GetString(new BaseData { ProcName = "GetVersion" }));

        // Lowering the stored version to "0" makes the next launch fetch again: one GetString
        // request, two GetResult requests, and the version back at "1".
        dao.Execute(new UpdateVersionInput { ProcName = "UpdateVersion", ID = "0" });
        dao = StartApp();
        Assert.Equal(1, SqlRequests("GetString"));
        Assert.Equal(2, SqlRequests("GetResult"));
        Assert.Equal("1", dao.GetString(new BaseData { ProcName = "GetVersion" }));

        // A third launch with the version already current makes no GetResult request.
        dao = StartApp();
        Assert.Equal(0, SqlRequests("GetResult"));
        Assert.Equal("1", dao.GetString(new BaseData { ProcName = "GetVersion" }));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void UserInfoDAOWritesTheLoginAndKeepsTheSettingsPerAccount()
    {
        // The account and the user setting are globals; they are kept here and restored at the end
        // so other tests see them unchanged.
        string kept = GameModel.accountData.Account;
        UserSetting keptSetting = GameModel.userSetting;
        GameModel.accountData.Account = "bear01";
        var dao = Add<UserInfoDAO>("UserInfoDAO");
        Host.Frame();

        Assert.Empty(dao.LoadUserSetting().TeachingYet);
        dao.SaveLocalDataRegister(new MemberData { Account = "bear01", Password = "honey" });
        GameModel.userSetting = new UserSetting { TeachingYet = new Dictionary<string, bool> { ["Cooking"] = true } };
        dao.SaveUserSetting();

        string userInfo = Path.Combine(Application.persistentDataPath, "UserInfo");
        var login = JsonConvert.DeserializeObject<LoginDataInput>(File.ReadAllText(userInfo));
        Assert.Equal(("bear01", "honey"), (login.Account, login.Password));
        Assert.True(dao.LoadUserSetting().TeachingYet["Cooking"]);

        // Cleanup: the test deletes the per-account file bear01.setting itself, and the final
        // assert checks that DeleteLocalDataFile removed UserInfo.
        dao.DeleteLocalDataFile();
        File.Delete(Path.Combine(Application.persistentDataPath, "bear01.setting"));
        GameModel.accountData.Account = kept;
        GameModel.userSetting = keptSetting;
        Assert.False(File.Exists(userInfo));
    }
}
