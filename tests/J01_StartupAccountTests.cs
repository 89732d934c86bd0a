/*
 * Tests the start-up path: the asset updater, then log-in and character creation in
 * ChooseCharacter, and the timers and focus handling of CommonAppController. Each test builds its
 * scene by hand with Add and Make, drives it with Host frames, and checks the requests recorded by
 * Server and the scene that Loading is sent to. The login saved through LocalBearClient is the
 * state carried between steps. Dispose deletes it so that a test never starts with another test's
 * login.
 */
using Assets.Resource.Common.Script.DataAccess.LocalBearClient;
using Assets.Resource.Common.Script.DataAccess.LocalBearClientDataModel;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class J01_StartupAccountTests : GameTest
{
    public override void Dispose()
    {
        base.Dispose();
        // The kept login is deleted after the base clean-up. Without this, a login saved by one
        // test would be picked up by the next one.
        LocalBearClient.Delete(new LocalBearClientLoginData());
    }

    // The UpdateAsset scene: the updater and its progress bar, texts and cucumber sprite.
    private static void MakeUpdateScene()
    {
        SceneManager.LoadScene("UpdateAsset");
        var update = Add<UpdateAsset>("UpdateAsset");
        update.foregroundImage = Add<Slider>("ProgressBar");
        update.ProgressSprite = Add<SpriteRenderer>("Cucumber");
        update.ProgressGameObject = Add<Text>("Progress").gameObject;
        update.FileNameGameObject = Add<Text>("FileName").gameObject;
        update.FileProgresseGameObject = Add<Text>("FileProgress").gameObject;
    }

    /// <summary>
    /// This plays at most 1000 frames, which is 20 s of game time at 0.02 s a frame, and stops as
    /// soon as the scene changes. The 5 ms sleep gives work on other threads real time to run
    /// between frames, because game time does not follow the clock.
    /// </summary>
    private static void PlayUntilSceneChanges(string scene)
    {
        for (int i = 0; i < 1000 && Host.SceneName == scene; i++)
        {
            Host.Frame();
            Thread.Sleep(5);
        }
    }

    [Fact]
    public void J01_UpdateAssetDownloadsChangedFilesThenLoadsChooseCharacter()
    {
        // Reading persistentDataPath creates the folder. One asset is changed locally, one is
        // removed and version.txt is deleted, while foodsprite/Pizza is left as it is. Only the
        // changed and missing files may then be fetched, and the unchanged Pizza sprite must not
        // be.
        string local = Application.persistentDataPath;
        string changed = Path.Combine(local, "foodsprite", "VIP");
        string missing = Path.Combine(local, "cooking", "food", "Pizza");
        File.WriteAllText(changed, "old");
        File.Delete(missing);
        File.Delete(Path.Combine(local, "version.txt"));

        MakeUpdateScene();
        PlayUntilSceneChanges("UpdateAsset");

        Assert.Equal("Loading", Host.SceneName);
        Assert.Equal("ChooseCharacter", Loading.NextScene);
        Assert.Equal(File.ReadAllBytes(Path.Combine(Server.AssetsFolder, "foodsprite", "VIP")), File.ReadAllBytes(changed));
        Assert.Equal(File.ReadAllBytes(Path.Combine(Server.AssetsFolder, "cooking", "food", "Pizza")), File.ReadAllBytes(missing));
        Assert.Equal(Server.VersionList(), File.ReadAllText(Path.Combine(local, "version.txt")));
        Assert.Single(Server.Requests, r => r.Path.EndsWith("/foodsprite/VIP"));
        Assert.DoesNotContain(Server.Requests, r => r.Path.EndsWith("/foodsprite/Pizza"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J01_AnotherClientVersionShowsTheUpdateHintAndStays()
    {
        string kept = Server.ClientVersion;
        // The server is set to report a client version that differs from this build. The finally
        // block restores it even if building the scene fails.
        Server.ClientVersion = "9.9";
        try
        {
            MakeUpdateScene();
            Host.Frames(20);
        }
        finally
        {
            Server.ClientVersion = kept;
        }

        // The updater stays in its scene. It shows the update hint and opens the store page, which
        // Application.OpenURL records in Host.OpenedUrls. It never asks for version.txt.
        Assert.Equal("UpdateAsset", Host.SceneName);
        Assert.Equal(GameData.GameTextList["TM_UpdateApp"].Text, Host.Find("HintFrame/Content").GetComponent<Text>().text);
        Assert.Contains("market://details?id=com.OBLEVIA.ChefBear", Host.OpenedUrls);
        Assert.DoesNotContain(Server.Requests, r => r.Path.EndsWith("/version.txt"));
    }

    // The ChooseCharacter scene: the login panel, the name panels and the character carousel, then the
    // LoginController (its Awake looks the CharacterChooseController up by name).
    private static (CharacterChooseController, LoginController) MakeChooseScene()
    {
        SceneManager.LoadScene("ChooseCharacter");
        var choose = Add<CharacterChooseController>("CharacterChooseController");
        choose.loginPanel = Make("LoginPanel");
        choose.namePanel = Inactive("NamePanel");
        choose.checkPanel = Inactive("CheckPanel");
        choose.choosePanel = Inactive("ChoosePanel");
        choose.checkChoosePanel = Inactive("CheckChoosePanel");
        choose.loginFailedText = Inactive("LoginFailedText");
        choose.ChooseButton = Add<Button>("ChooseButton");
        Add<Text>("Text", choose.ChooseButton.transform);
        choose.UI_InputField = Add<InputField>("NameInput");
        choose.inputPlayerNameItems = new CharacterChooseController.InputPlayerNameItems
        {
            name_TypeByUser = Add<Text>("Text", choose.UI_InputField.transform),
            name_ShowByCheck = Add<Text>("CheckName", choose.checkPanel.transform),
        };
        choose.characters = new[]
        {
            new CharacterChooseController.PlayerCharacterType { CharacterID = 1, CharacterName = "Bear" },
            new CharacterChooseController.PlayerCharacterType { CharacterID = 2, CharacterName = "Rabbit" },
        };
        choose.chooseCharacterItems = new CharacterChooseController.ChooseCharacterItems
        {
            characters = new[] { Make("Bear", choose.choosePanel.transform), Make("Rabbit", choose.choosePanel.transform) },
            leftButton = Inactive("Left"),
            rightButton = Inactive("Right"),
            Text_PlayerName = Add<Text>("Name", choose.choosePanel.transform),
            Text_PlayerPersonality = Add<Text>("Personality", choose.choosePanel.transform),
            Image_PlayerIcon = Add<Image>("Icon", choose.choosePanel.transform),
        };

        var login = Add<LoginController>("LoginController");
        login.BindAccountPanel = Inactive("BindAccountPanel");
        login.LoginWaitting = Inactive("LoginWaitting");
        // One frame runs the start-up of the new components before the test acts on them.
        Host.Frame();
        return (choose, login);
    }

    private static GameObject Inactive(string name)
    {
        GameObject go = Make(name);
        go.SetActive(false);
        return go;
    }

    private static LocalBearClientLoginData KeptLogin()
    {
        // This returns null when no login is kept, as the logout and refused-login tests expect.
        return LocalBearClient.Read(new LocalBearClientLoginData());
    }

    private static JObject LastSent(string name)
    {
        // It parses the most recent body sent for the named request as JSON.
        return JObject.Parse(Sent(name).Last());
    }

    private static void KeepGuestLogin()
    {
        LocalBearClient.Write(new LocalBearClientLoginData { LoginType = 3, Email = "guest@bear", Pwd = "pwd" });
    }

    // A guest who has played before: the kept guest login, answered as registered, shows the bind panel.
    private static LoginController StartAsRegisteredGuest()
    {
        Answer("TempAccountLogin", "{\"IsRegistered\": 1, \"MemberID\": \"5f0c3d2a-1b7e-4c8d-9a61-2e4b7c9d0a11\"}");
        try
        {
            (_, LoginController login) = MakeChooseScene();
            Host.Frames(2);
            return login;
        }
        finally
        {
            // The registered answer is cleared even if the start throws. Later TempAccountLogin
            // requests in the test then no longer receive it.
            Server.SetResponse("TempAccountLogin", null);
        }
    }

    [Fact]
    public void J03_GuestLoginIsKeptAndTheNextStartGoesToMainMenu()
    {
        // The test starts with no kept login, so the guest is new. The server's password must end
        // up kept, and the name panel must replace the login panel.
        LocalBearClient.Delete(new LocalBearClientLoginData());
        (CharacterChooseController choose, LoginController login) = MakeChooseScene();
        login.TempAccountLogin();
        Host.Frames(2);

        LocalBearClientLoginData kept = KeptLogin();
        Assert.Equal((int)Login.LoginType.Temp, kept.LoginType);
        Assert.Equal((string)JObject.Parse(File.ReadAllText(Path.Combine(Server.DataFolder, "TempAccountLogin.json")))["Pwd"], kept.Pwd);
        Assert.True(choose.namePanel.activeSelf);
        Assert.False(choose.loginPanel.activeSelf);

        // Host.Reset plays the part of the next start. Only the kept login carries over, so the
        // second start must send its Email and land in MainMenu by way of Loading.
        Host.Reset();
        login = StartAsRegisteredGuest();
        Assert.Equal(kept.Email, (string)LastSent("TempAccountLogin")["Email"]);
        Assert.True(login.BindAccountPanel.activeSelf);
        login.GoToMainScene();
        Host.Frame();

        Assert.Equal("Loading", Host.SceneName);
        Assert.Equal("MainMenu", Loading.NextScene);
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData(Login.LoginType.Facebook, "TempAccountBindFacebook", "accessToken")]
    [InlineData(Login.LoginType.Google, "TempAccountBindGoogle", "providerToken")]
    public void J03_BindingTheGuestKeepsTheThirdPartyLogin(Login.LoginType type, string request, string tokenField)
    {
        KeepGuestLogin();
        LoginController login = StartAsRegisteredGuest();
        // With binding on, the next third-party log-in becomes a bind request. That request
        // carries the MemberID from the registered answer, and afterwards the kept login switches
        // to that type and token.
        login.SetBindAccount(true);
        if (type == Login.LoginType.Facebook)
        {
            login.FacebookLogin();
        }
        else
        {
            login.GoogleLoginClick();
        }
        Host.Frames(2);

        JObject sent = LastSent(request);
        Assert.Equal("5f0c3d2a-1b7e-4c8d-9a61-2e4b7c9d0a11", (string)sent["TempAccountMemberID"]);
        Assert.Equal((int)type, KeptLogin().LoginType);
        Assert.Equal((string)sent[tokenField], KeptLogin().Token);
        Assert.Equal("Loading", Host.SceneName);
        Assert.Equal("MainMenu", Loading.NextScene);
        Assert.Empty(Host.Errors);
    }

    // A Google log-in that the server refuses is a failure: nothing is kept and no name is asked for.
    [Fact]
    public void J03_ARefusedGoogleLoginShowsTheFailureAndKeepsNothing()
    {
        LocalBearClient.Delete(new LocalBearClientLoginData());
        Answer("GoogleLogin", "{\"IsSuccess\": false}");
        (CharacterChooseController choose, LoginController login) = MakeChooseScene();
        login.GoogleLoginClick();
        Host.Frames(2);

        Assert.Null(KeptLogin());
        Assert.False(choose.namePanel.activeSelf);
        Assert.True(choose.loginFailedText.activeSelf);
    }

    [Fact]
    public void J03_LogoutForgetsTheLoginAndReturnsToChooseCharacter()
    {
        KeepGuestLogin();
        LoginController login = StartAsRegisteredGuest();
        // A PlayerPrefs key is set only to check that logout clears the stored preferences as well
        // as the kept login.
        PlayerPrefs.SetInt("J03", 1);
        login.AccountLogout();
        Host.Frame();

        Assert.Single(Sent("Logout"));
        Assert.Null(KeptLogin());
        Assert.False(PlayerPrefs.HasKey("J03"));
        Assert.Equal("Loading", Host.SceneName);
        Assert.Equal("ChooseCharacter", Loading.NextScene);
    }

    [Fact]
    public void J03_CommonAppControllerSendsOnlineTimeEveryMinuteAndLogsInAgainOnFocus()
    {
        KeepGuestLogin();
        // The MemberID is set directly, so the controller acts as if a player were logged in
        // without going through ChooseCharacter.
        UnitySingleton<PlayerData>.Instance.MemberID = "5f0c3d2a-1b7e-4c8d-9a61-2e4b7c9d0a11";
        var app = Add<CommonAppController>("CommonAppController");
        // 62 s of game time is 3100 frames. One online-time report of 60 s goes out at the minute,
        // and the timer restarts there. That leaves about 2 s on it, which is below 5, and there
        // is no second report.
        Host.Run(62f);

        Assert.Equal(60, (int)LastSent("AddPlayerAccumulateOnlineTime")["AddTime"]);
        Assert.Single(Sent("AddPlayerAccumulateOnlineTime"));
        Assert.True(app.time < 5);

        // Regaining focus logs in again with the kept guest Email and Pwd.
        Host.SendMessageToAll("OnApplicationFocus", true);
        Host.Frame();
        Assert.Equal("guest@bear", (string)LastSent("TempAccountLogin")["Email"]);
        Assert.Equal("pwd", (string)LastSent("TempAccountLogin")["Pwd"]);
    }

    [Fact]
    public void J03_AFailedThirdPartyLoginOnFocusGoesBackToUpdateAsset()
    {
        // A kept third-party login with a stale token is refused on focus. That sends the game
        // back to UpdateAsset through Loading. The first frame lets the controller start before
        // focus arrives.
        LocalBearClient.Write(new LocalBearClientLoginData { LoginType = 1, Token = "expired" });
        Answer("GoogleLogin", "{\"IsSuccess\": false}");
        Add<CommonAppController>("CommonAppController");
        Host.Frame();
        Host.SendMessageToAll("OnApplicationFocus", true);
        Host.Frames(2);

        Assert.Equal("expired", (string)LastSent("GoogleLogin")["providerToken"]);
        Assert.Equal("Loading", Host.SceneName);
        Assert.Equal("UpdateAsset", Loading.NextScene);
    }

    private static void TypeName(CharacterChooseController choose, string name)
    {
        // Typing changes both the field and its child Text, so both are set to the same name.
        choose.UI_InputField.text = name;
        choose.inputPlayerNameItems.name_TypeByUser.text = name;
    }

    [Fact]
    public void J04_AGoodNameAndCharacterCreateTheRoleWithTheStartingIngredients()
    {
        (CharacterChooseController choose, _) = MakeChooseScene();
        TypeName(choose, "Chef Bear");
        choose.CheckEnterName();
        Assert.True(choose.checkPanel.activeSelf);
        choose.CheckUseName();
        // Index 1 selects the second character, so AssistantID is that character's CharacterID, 2.
        choose.ChangeCurrentIndex(1);
        choose.EndCreateAccount();
        Host.Frame();

        JObject sent = LastSent("CreateRole");
        Assert.Equal("Chef Bear", (string)sent["PlayerNickname"]);
        Assert.Equal(2, (int)sent["AssistantID"]);
        // Every ingredient in the menu items of stages 1 to 3 is granted two per appearance. For
        // example, an ingredient listed by three of those items gets 6.
        var expected = Enumerable.Range(1, 3)
            .SelectMany(lv => GameData.StagesDictionary[lv].StageFoodMenuItemList)
            .SelectMany(food => GameData.MenuIngredientDictionary[food.FoodMenuItemID].IngredientList)
            .GroupBy(i => i.IngredientID)
            .ToDictionary(g => g.Key, g => 2 * g.Count());
        Assert.Equal(expected, sent["Dic_IngredientQty"].ToObject<Dictionary<string, int>>());
        Assert.Equal("Loading", Host.SceneName);
        Assert.Equal("MainMenu", Loading.NextScene);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// The limit is 16 half-width characters, and the test counts a full-width character as two.
    /// Nine bears make 18, which is over the limit, while 16 letters pass and 17 fail.
    /// </summary>
    [Theory]
    [InlineData("ABCDEFGHIJKLMNOP", false)]
    [InlineData("ABCDEFGHIJKLMNOPQ", true)]
    [InlineData("熊熊熊熊熊熊熊熊熊", true)]
    public void J04_ANameLongerThan16HalfWidthCharactersGetsTheHint(string name, bool tooLong)
    {
        (CharacterChooseController choose, _) = MakeChooseScene();
        TypeName(choose, name);
        choose.CheckEnterName();

        // Find returns null when no hint frame was opened.
        GameObject hint = Host.Find("HintFrame");
        Assert.Equal(tooLong, hint != null);
        Assert.Equal(!tooLong, choose.checkPanel.activeSelf);
        if (tooLong)
        {
            Assert.Equal(GameData.GameTextList["TM_TextLengthHint"].Text, hint.transform.Find("Content").GetComponent<Text>().text);
            // Pressing the hint's OK button also empties the name field.
            hint.transform.Find("OK").GetComponent<Button>().onClick.Invoke();
            Assert.Equal("", choose.UI_InputField.text);
        }
    }
}
