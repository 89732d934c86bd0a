/*
 * Signs the player in from the character-choose scene by one of three routes: a guest account,
 * Facebook, or Google (an Android Java plugin or an iOS helper). Each route's credentials or token
 * go to the game server through BearClient. Awake starts the Facebook SDK and the iOS Google
 * helper, then Start reads the saved login record and replays the route it names. The Facebook and
 * Google server routes share one shape: post, copy MemberID, Nickname and HashTag into the
 * PlayerData singleton when registered, overwrite the local login record, then load the main menu
 * through the Loading scene or open the naming panel. The BindAccount flag turns those two routes
 * into binding the current guest account instead.
 */
using Facebook.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Assets.Resource.Common.Script.DataAccess.LocalBearClientDataModel;
using Assets.Resource.Common.Script.DataAccess.BearClient;
using Assets.Resource.Common.Script.DataAccess.LocalBearClient;
using Newtonsoft.Json;
/// <summary>
/// A singleton MonoBehaviour that is kept across scene loads, so its fields, including BindAccount,
/// survive the trip through Loading to MainMenu.
/// </summary>
public class LoginController : UnitySingleton<LoginController>
{
    /// <summary>
    /// Shape of the JSON string that the Android plugin and the iOS callback hand back; only Email
    /// and IDToken are deserialized from it.
    /// </summary>
    public class LoginUserData
    {
        public string Email { get; set; }
        public string IDToken { get; set; }
    }
    /// <summary>
    /// Filled from the Graph API result dictionary by UserData; in the shown code it is only
    /// printed.
    /// </summary>
    private IDictionary<string, object> UserProfile;
    /// <summary>
    /// Filled by FriendData the same way as UserProfile, from the friends query result.
    /// </summary>
    private IDictionary<string, object> FriendList;
    /// <summary>
    /// Looked up by GameObject name in Awake; a GameObject with that exact name must exist in the
    /// scene, or GetComponent is called on null and Awake throws.
    /// </summary>
    CharacterChooseController characterChooseController;
    public GameObject LabelTextObj;
    private Rect rect;
    private Text LabelText; //顯示文字

    /// <summary>
    /// Plain holder for provider profile fields, with no logic of its own.
    /// </summary>
    public class ProviderUserDetails
    {
        public string Email {get; set;}

        public string FirstName {get; set;}

        public string LastName {get; set; }

        public string Locale {get; set; }

        public string Name {get; set; }

        public string ProviderUserId { get; set; }
    }
    [Header("體驗帳號綁定介面")]
    public GameObject BindAccountPanel;
    [Header("登入中介面")]
    public GameObject LoginWaitting;
    /// <summary>
    /// When true, MemberFacebookLogin and MemberGoogleLogin bind the current guest MemberID to the
    /// provider instead of logging in; set by SetBindAccount and reset by AccountLogout.
    /// </summary>
    public bool BindAccount;

    /// <summary>
    /// Order matters: the controller lookup must come first because every login route uses it, and
    /// FB.Init only starts initialisation, which finishes later through OnInitComplete.
    /// </summary>
    public override void Awake()
    {
        DontDestroyOnLoad(this.transform.gameObject);
        characterChooseController = GameObject.Find("CharacterChooseController").GetComponent<CharacterChooseController>();
        
        LoginTestFun();
        GoogleSignIOS.StartGoogleIOSLogin();
    }

    void Start()
    {
        // Start runs after Awake, but Facebook init may still be pending here, which is why
        // StartFacebookLogin polls FB.IsInitialized.
        CheckAccountLoginStatus();
    }

    public void AccountCheck()
    {
    }


    public void CheckAccountLoginStatus()
    {
        // The saved record decides which route replays; for example, a record with LoginType 2
        // sends control to FacebookLogin, which reuses or requests a Facebook token.
        LocalBearClientLoginData localBearClientLoginData = LocalBearClient.Read(new LocalBearClientLoginData());

        // No saved record means no earlier login, so nothing is replayed and the player must pick
        // a route.
        if (localBearClientLoginData == null)
        {
            //由於新的流程是登入會播影片 所以是空的話 直接結束
            return;
        }

        switch (localBearClientLoginData.LoginType)
        {
            case 1:
                GoogleLoginClick();
                break;
            case 2:
                FacebookLogin();
                break;
            case 3:
                TempAccountLogin();
                break;
            //本地資料被清除
            default:
                // Any LoginType other than 1, 2 or 3 replays nothing and only closes the loading
                // overlay.
                ToolFunction.LoadingPaw_Close();
                break;
        }
    }
    /// <summary>
    /// Opens the overlay that MemberTempAccountLogin closes when it finishes, whether it succeeds
    /// or fails.
    /// </summary>
    public void TempAccountLogin()
    {
        ToolFunction.LoadingPaw_Open();
        LocalBearClientLoginData localBearClientLoginData = LocalBearClient.Read(new LocalBearClientLoginData());
        if (localBearClientLoginData == null) //儲存是空的，自動生成
        {
            // First launch: empty email and password are posted with isNew true, so on success the
            // server's credentials can be saved locally.
            StartCoroutine(MemberTempAccountLogin(string.Empty, string.Empty, true));
        }
        else
        {
            string email = localBearClientLoginData.Email;
            string pwd = localBearClientLoginData.Pwd;

            // If either stored field is null the account is treated as new, and whichever value
            // exists is still sent.
            if (email == null || pwd == null)
            {
                StartCoroutine(MemberTempAccountLogin(email, pwd, true));
            }
            else
            {
                StartCoroutine(MemberTempAccountLogin(email, pwd));
            }
        }
    }
    /// <summary>
    /// The coroutine yields on the BearClient enumerator and reads the response from Current after
    /// it ends. On success it copies the member fields into PlayerData and chooses a panel from
    /// IsRegistered and isNew. On failure it wipes the stored credentials.
    /// </summary>
    IEnumerator MemberTempAccountLogin(string Email, string Pwd, bool isNew = false, Action Info = null)
    {
        TempAccountLoginRequest tempAccountLoginRequest = new TempAccountLoginRequest();
        tempAccountLoginRequest.Email = Email;
        tempAccountLoginRequest.Pwd = Pwd;
        IEnumerator<TempAccountLoginResponse> result = BearClient.POSTAsync<TempAccountLoginRequest, TempAccountLoginResponse>(tempAccountLoginRequest);
        // Unity runs a yielded IEnumerator as a nested coroutine and resumes here only after it
        // finishes, so result.Current then holds the server response.
        yield return result;
        TempAccountLoginResponse tempAccountLoginResponse = result.Current;

        if (tempAccountLoginResponse.IsSuccess)
        {
            UnitySingleton<PlayerData>.Instance.MemberID = tempAccountLoginResponse.MemberID;
            UnitySingleton<PlayerData>.Instance.Nickname = tempAccountLoginResponse.Nickname;
            UnitySingleton<PlayerData>.Instance.HashTag = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)tempAccountLoginResponse.HashTag;
            // IsRegistered 1 opens the bind panel rather than the naming panel.
            if (tempAccountLoginResponse.IsRegistered == 1 && tempAccountLoginResponse.IsRegistered != null)
            {
                BindAccountPanel.SetActive(true);
            }
            else if (tempAccountLoginResponse.IsRegistered == 0 && tempAccountLoginResponse.IsRegistered != null && isNew == true)
            {
                //這是第一次進來的更換顯示
                LocalBearClientLoginData localBearClientLoginData = LocalBearClient.Read(new LocalBearClientLoginData());
                // A fresh record replaces any previous one, storing the server-issued guest email
                // and password so later startups can replay this guest account.
                localBearClientLoginData = new LocalBearClientLoginData();
                localBearClientLoginData.LoginType = (int)Login.LoginType.Temp;
                localBearClientLoginData.Email = tempAccountLoginResponse.Email;
                localBearClientLoginData.Pwd = tempAccountLoginResponse.Pwd;
                bool isWrite = LocalBearClient.Write(localBearClientLoginData);
                //圖層換了
                characterChooseController.TurnOnNamePanel();
            }
            else
            {
                // Reached for a returning guest with saved credentials, or for any IsRegistered
                // value other than 1 or 0.
                characterChooseController.TurnOnNamePanel();
            }

            // Runs for every successful response, after whichever panel was opened above.
            characterChooseController.TurnOffLoginPanel();
        }
        else
        {
            if (!tempAccountLoginResponse.IsSuccess)
            {
                // The new record has a LoginType and no credentials, so the next TempAccountLogin
                // finds null email and password and posts as a new account.
                LocalBearClientLoginData localBearClientLoginData = new LocalBearClientLoginData();
                localBearClientLoginData.LoginType = (int)Login.LoginType.Clear;
                bool isWrite = LocalBearClient.Write(localBearClientLoginData);
            }
        }
        ToolFunction.LoadingPaw_Close();
    }

    /// <summary>
    /// Writes a guest login record with fixed email and password strings: type 0 does so only when
    /// no record exists and otherwise logs the stored email, while type 1 always overwrites.
    /// </summary>
    public void TestUserInfo(int type)
    {
        if (type == 0)
        {
            LocalBearClientLoginData localBearClientLoginData = LocalBearClient.Read(new LocalBearClientLoginData());
        
                if (localBearClientLoginData == null)
                {
                localBearClientLoginData = new LocalBearClientLoginData();
                localBearClientLoginData.Email = "xxxxx";
                localBearClientLoginData.LoginType = (int)Login.LoginType.Temp;
                localBearClientLoginData.Pwd = "fffffffff";
                bool isWrite = LocalBearClient.Write(localBearClientLoginData);
            }
            else
                {
                Debug.Log("User is" + localBearClientLoginData.Email);
                }

            
        }
        if (type == 1)
        {
            LocalBearClientLoginData localBearClientLoginData = LocalBearClient.Read(new LocalBearClientLoginData());
            
            localBearClientLoginData = new LocalBearClientLoginData();
            localBearClientLoginData.Email = "xxxxx";
            localBearClientLoginData.LoginType = (int)Login.LoginType.Temp;
            localBearClientLoginData.Pwd = "ttttttttttttttt";
            bool isWrite = LocalBearClient.Write(localBearClientLoginData);

            Debug.Log("User is" + localBearClientLoginData.Email);
        }
    }

    /// <summary>
    /// Starts Facebook SDK initialisation with OnInitComplete and OnHideUnity as its callbacks.
    /// </summary>
    private void LoginTestFun()
    {
        FB.Init(OnInitComplete, OnHideUnity);
    }
    private void OnInitComplete()
    {
        string logMessage = string.Format(
            "OnInitCompleteCalled IsLoggedIn='{0}' IsInitialized='{1}'",
            FB.IsLoggedIn,
            FB.IsInitialized);
    }
    /// <summary>
    /// Facebook SDK callback; it only prints whether the game is shown.
    /// </summary>
    void OnHideUnity(bool isGameShown)
    {
        // 當應用程式被切換到背景時，會被觸發此訊息。根據目前實作，
        // 應用程式僅會在處於「登入中」的情況下，被交換到背景超過 1 分鐘 (效能考量)，
        // 亦會觸發此訊息。
        print("Is game shown: " + isGameShown);
    }

    #region[Fcaebook]
    /// <summary>
    /// The overlay opened here is closed by AuthCallback, or by MemberFacebookLogin when a token is
    /// already held.
    /// </summary>
    public void FacebookLogin()
    {
        ToolFunction.LoadingPaw_Open();
        StartCoroutine(StartFacebookLogin());
    }
    IEnumerator StartFacebookLogin()
    {
        // Checks once per second; if initialisation never completes, this coroutine keeps waiting
        // and the overlay stays open.
        while (!FB.IsInitialized)
        {
            yield return new WaitForSeconds(1f);
        }
        // An already logged-in SDK skips the login dialog and sends the current access token
        // straight to the server.
        if (!FB.IsLoggedIn)
        {
            print("FB.ClientToken = " + FB.ClientToken);
            // Read permissions for the profile, email and friends list; the dialog result arrives
            // in AuthCallback.
            var permissions = new List<string>(); /** define permissions **/
            permissions.Add("public_profile");
            permissions.Add("email");
            permissions.Add("user_friends");
            FB.LogInWithReadPermissions(permissions, AuthCallback);
        }
        else
        {
            print("Press Button & CurrentAccessToken received");
            StartCoroutine(MemberFacebookLogin(AccessToken.CurrentAccessToken.TokenString.ToString()));
        }
    }
    /// <summary>
    /// Branches on FB.IsLoggedIn, not on result.Cancelled or result.Error, so a cancelled or failed
    /// dialog ends in the login-failed text. The overlay is closed here even while
    /// MemberFacebookLogin is still running, and that coroutine closes it again at its end.
    /// </summary>
    void AuthCallback(ILoginResult result)
    {
        print("AuthCallback Begin");
        print("Result cancelled = " + result.Cancelled + ", error = " + result.Error);
        
        if (result.AccessToken == null)
        {
            print("AuthCallback AccessToken is null");
        }
        else {
            print("result.AccessToken received");
        }    
        if (FB.IsLoggedIn)
        {
            StartCoroutine(MemberFacebookLogin(result.AccessToken.TokenString.ToString()));
            print("Start Facebook sign in");
        }
        else if (!FB.IsLoggedIn)
        {
            characterChooseController.TurnOnLoginFailedText();
        }
        ToolFunction.LoadingPaw_Close();
        print("AuthCallback End");
    }
    /// <summary>
    /// In bind mode the server call is the blocking POST with no yield, so the coroutine finishes
    /// in one step. In login mode it yields on POSTAsync. Both branches save LoginType Facebook
    /// with the access token before changing scene or panel.
    /// </summary>
    IEnumerator MemberFacebookLogin(string AccessToken)
    {
        if (BindAccount)
        {
            TempAccountBindFacebookRequest tempAccountBindFacebookRequest = new TempAccountBindFacebookRequest();
            // MemberID must be a GUID string here; any other format makes the Guid constructor
            // throw before the request is sent.
            tempAccountBindFacebookRequest.TempAccountMemberID = new Guid(UnitySingleton<PlayerData>.Instance.MemberID);
            tempAccountBindFacebookRequest.accessToken = AccessToken;
            TempAccountBindFacebookResponse tempAccountBindFacebookResponse = BearClient.POST<TempAccountBindFacebookRequest, TempAccountBindFacebookResponse>(tempAccountBindFacebookRequest);

            // A null bind response matches neither branch, so no message appears and only the
            // overlay is closed.
            if (tempAccountBindFacebookResponse != null && tempAccountBindFacebookResponse.IsSuccess)
            {
                // Only a successful bind with IsRegistered 1 adopts the returned member identity
                // and moves on; a successful bind with any other value changes nothing.
                if (tempAccountBindFacebookResponse.IsRegistered == 1 && tempAccountBindFacebookResponse.IsRegistered != null)
                {
                    UnitySingleton<PlayerData>.Instance.MemberID = tempAccountBindFacebookResponse.MemberID;
                    UnitySingleton<PlayerData>.Instance.Nickname = tempAccountBindFacebookResponse.Nickname;
                    UnitySingleton<PlayerData>.Instance.HashTag = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)tempAccountBindFacebookResponse.HashTag;
                    LocalBearClientLoginData localBearClientLoginData = LocalBearClient.Read(new LocalBearClientLoginData());
                    localBearClientLoginData = new LocalBearClientLoginData();
                    localBearClientLoginData.LoginType = (int)Login.LoginType.Facebook; //登入類型
                    localBearClientLoginData.Token = AccessToken; //登入資料
                    bool isWrite = LocalBearClient.Write(localBearClientLoginData);

                    // The scene change waits for a successful write, so a login that could not be
                    // saved leaves the player on this scene.
                    if (isWrite)
                    {
                        // Loading.NextScene is set before loading the Loading scene so that scene
                        // has its destination when it starts.
                        Loading.NextScene = "MainMenu";
                        SceneManager.LoadScene("Loading");
                    }
                }
            }
            else if (tempAccountBindFacebookResponse != null && !tempAccountBindFacebookResponse.IsSuccess)
            {
                //跳出錯誤訊息說該Facebook 已有角色資料
                HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Alert", "TM_ExistsThirdpartyAccount", "TM_OK", null);
            }

        }
        else
        {
            // Three outcomes: registered (IsRegistered 1) goes to the main menu, a failed response
            // shows the login-failed text, and a successful but unregistered response saves the
            // token and opens the naming panel for a new character.
            FacebookLoginRequest facebookLoginRequest = new FacebookLoginRequest();
            facebookLoginRequest.accessToken = AccessToken;
            IEnumerator<FacebookLoginResponse> result = BearClient.POSTAsync<FacebookLoginRequest, FacebookLoginResponse>(facebookLoginRequest);
            yield return result;
            FacebookLoginResponse facebookLoginResponse = result.Current;
            Debug.Log(facebookLoginResponse.IsRegistered);
            if (facebookLoginResponse.IsRegistered == 1 && facebookLoginResponse.IsRegistered != null)
            {
                UnitySingleton<PlayerData>.Instance.MemberID = facebookLoginResponse.MemberID;
                UnitySingleton<PlayerData>.Instance.Nickname = facebookLoginResponse.Nickname;
                UnitySingleton<PlayerData>.Instance.HashTag = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)facebookLoginResponse.HashTag;
                LocalBearClientLoginData localBearClientLoginData = LocalBearClient.Read(new LocalBearClientLoginData());
                localBearClientLoginData = new LocalBearClientLoginData();
                localBearClientLoginData.LoginType = (int)Login.LoginType.Facebook; //登入類型
                localBearClientLoginData.Token = AccessToken; //登入資料
                bool isWrite = LocalBearClient.Write(localBearClientLoginData);
                if (isWrite)
                {
                    Loading.NextScene = "MainMenu";
                    SceneManager.LoadScene("Loading");
                }
            }
            else if (!facebookLoginResponse.IsSuccess)
            {
                characterChooseController.TurnOnLoginFailedText();
            }
            else
            {
                LocalBearClientLoginData localBearClientLoginData = LocalBearClient.Read(new LocalBearClientLoginData());
                localBearClientLoginData = new LocalBearClientLoginData();
                localBearClientLoginData.LoginType = (int)Login.LoginType.Facebook; //登入類型
                localBearClientLoginData.Token = AccessToken; //登入資料
                bool isWrite = LocalBearClient.Write(localBearClientLoginData);
                if (isWrite)
                {
                    characterChooseController.TurnOffLoginPanel();
                    characterChooseController.TurnOnNamePanel();
                }
            }
        
        }
        ToolFunction.LoadingPaw_Close();
    }


    /// <summary>
    /// Callback for the Graph API profile query. On error it re-sends the same query with itself as
    /// the callback, so it retries without limit until a result arrives. On success it stores the
    /// dictionary and prints each pair.
    /// </summary>
    void UserData(IResult result)
    {
        if (result == null)
        {
            print("Null Response");
            return;
        }

        if (!string.IsNullOrEmpty(result.Error))
        {
            print("Error - Check log for details");
            print("Error Response:\n" + result.Error);
            FB.API("/me?fields=id,name,email,birthday,gender", HttpMethod.GET, UserData);
        }
        else
        {
            UserProfile = result.ResultDictionary;
            print("Result: " + result.RawResult);
            foreach (KeyValuePair<string, object> pair in UserProfile)
            {
                print(pair.Key + ": " + pair.Value);//All User Data Show
            }
        }
    }
    /// <summary>
    /// Same retry pattern as UserData, for a query of up to 100 friends with their name and id.
    /// </summary>
    void FriendData(IResult result)
    {
        if (result == null)
        {
            print("Null Response");
            return;
        }

        if (!string.IsNullOrEmpty(result.Error))
        {
            print("Error - Check log for details");
            print("Error Response:\n" + result.Error);
            FB.API("/me?fields=friends.limit(100).fields(name,id)", HttpMethod.GET, FriendData);
        }
        else
        {
            FriendList = result.ResultDictionary;
            print("Result: " + result.RawResult);
            foreach (KeyValuePair<string, object> pair in FriendList)
            {
                print(pair.Key + ": " + pair.Value);//All User Data Show
            }
        }
    }

    void OnGUI()
    {
        
    }
    #endregion

    #region[Google][X不知道要不要用]

    #region[Android]
    /// <summary>
    /// Holds the Google email taken from the Android plugin's result in OnConnected.
    /// </summary>
    string userName = string.Empty;
    /// <summary>
    /// Google login on Android: the plugin class is called with this GameObject's name and the
    /// callback method name, so the result reaches OnConnected by name. Renaming the GameObject or
    /// the method breaks that link.
    /// </summary>
    public void GoogleLoginClick()
    {
        ToolFunction.LoadingPaw_Open();
        // 最外層是執行環境。
        print("進入AndroidGoogle登入環節");
        using (AndroidJavaClass testClass = new AndroidJavaClass("com.OBLEVIA.ChefBear.UnityGoogleLogin"))
        {
            testClass.CallStatic("Login", gameObject.name, "OnConnected");
        }
        // The overlay closes right after the plugin call returns, so it is not shown while the
        // Google sign-in runs.
        ToolFunction.LoadingPaw_Close();
    }

    // 以下三個 function 名稱一定要照抄，有依賴。
    // 被登入成功的 function 用這個 Signature。
    public void OnConnected(string name)
    {
        print("OnConnected");
        // Despite its name, the parameter carries the plugin's JSON, deserialized into
        // LoginUserData.
        LoginUserData data = JsonConvert.DeserializeObject<LoginUserData>(name);
        print("data.Email = " + data.Email);
        print("data.IDToken received = " + !string.IsNullOrEmpty(data.IDToken));

        //登入 Bear 端
        userName = data.Email;
        // Only the ID token goes to the server; the email is kept locally in userName.
        StartCoroutine(MemberGoogleLogin(data.IDToken));
    }
    #endregion

    #region[IOS]
    /// <summary>
    /// Starts Google sign-in through the iOS helper that Awake started.
    /// </summary>
    public void ClickSignin()
    {
        GoogleSignIOS.Login();
        UnityEngine.Debug.Log("Start google sign in");
    }

    public void ClickLogout()
    {
        GoogleSignIOS.Logout();
        UnityEngine.Debug.Log("Start google sign out");
    }

    /// <summary>
    /// iOS counterpart of OnConnected: same JSON shape and same server coroutine, but the email is
    /// not stored.
    /// </summary>
    public void GoogleLoginIOSCallBack(string value)
    {
        UnityEngine.Debug.Log("CallBack value received");
        LoginUserData data = JsonConvert.DeserializeObject<LoginUserData>(value);
        UnityEngine.Debug.Log("data.IDToken received = " + !string.IsNullOrEmpty(data.IDToken));

        StartCoroutine(MemberGoogleLogin(data.IDToken));
        UnityEngine.Debug.Log("Start google sign in");
    }
    #endregion
    /// <summary>
    /// Mirrors MemberFacebookLogin with the Google request types, sending the ID token as
    /// providerToken and saving LoginType Google with that token. Binding uses the blocking POST;
    /// login yields on POSTAsync.
    /// </summary>
    IEnumerator MemberGoogleLogin(string IDToken)
    {
        if (BindAccount)
        {

            TempAccountBindGoogleRequest tempAccountBindGoogleRequest = new TempAccountBindGoogleRequest();
            tempAccountBindGoogleRequest.TempAccountMemberID = new Guid(UnitySingleton<PlayerData>.Instance.MemberID);
            tempAccountBindGoogleRequest.providerToken = IDToken;
            TempAccountBindGoogleResponse tempAccountBindFacebookResponse = BearClient.POST<TempAccountBindGoogleRequest, TempAccountBindGoogleResponse>(tempAccountBindGoogleRequest);

            // A null bind response shows nothing; a failed one shows the same already-bound alert
            // as the Facebook route.
            if (tempAccountBindFacebookResponse != null && tempAccountBindFacebookResponse.IsSuccess)
            {
                if (tempAccountBindFacebookResponse.IsRegistered == 1 && tempAccountBindFacebookResponse.IsRegistered != null)
                {
                    UnitySingleton<PlayerData>.Instance.MemberID = tempAccountBindFacebookResponse.MemberID;
                    UnitySingleton<PlayerData>.Instance.Nickname = tempAccountBindFacebookResponse.Nickname;
                    UnitySingleton<PlayerData>.Instance.HashTag = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)tempAccountBindFacebookResponse.HashTag;
                    LocalBearClientLoginData localBearClientLoginData = LocalBearClient.Read(new LocalBearClientLoginData());
                    localBearClientLoginData = new LocalBearClientLoginData();
                    localBearClientLoginData.LoginType = (int)Login.LoginType.Google; //登入類型
                    localBearClientLoginData.Token = IDToken; //登入資料
                    bool isWrite = LocalBearClient.Write(localBearClientLoginData);

                    if (isWrite)
                    {
                        Loading.NextScene = "MainMenu";
                        SceneManager.LoadScene("Loading");
                    }
                }
            }
            else if (tempAccountBindFacebookResponse != null && !tempAccountBindFacebookResponse.IsSuccess)
            {
                //跳出錯誤訊息說該Google 已有角色資料
                HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Alert", "TM_ExistsThirdpartyAccount", "TM_OK", null);
            }

        }
        else
        {
            GoogleLoginRequest googleLoginRequest = new GoogleLoginRequest();
            googleLoginRequest.providerToken = IDToken;
            IEnumerator<GoogleLoginResponse> result = BearClient.POSTAsync<GoogleLoginRequest, GoogleLoginResponse>(googleLoginRequest);

            yield return result;
            GoogleLoginResponse googleLoginResponse = result.Current;
            // Same three-way outcome as the Facebook route: registered goes to the main menu,
            // failure shows the failed text, and a successful unregistered login saves the token
            // and opens the naming panel.
            if (googleLoginResponse.IsRegistered == 1 && googleLoginResponse.IsRegistered != null)
            {
                UnitySingleton<PlayerData>.Instance.MemberID = googleLoginResponse.MemberID;
                UnitySingleton<PlayerData>.Instance.Nickname = googleLoginResponse.Nickname;
                UnitySingleton<PlayerData>.Instance.HashTag = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)googleLoginResponse.HashTag;
                LocalBearClientLoginData localBearClientLoginData = LocalBearClient.Read(new LocalBearClientLoginData());
                localBearClientLoginData = new LocalBearClientLoginData();
                localBearClientLoginData.LoginType = (int)Login.LoginType.Google; //登入類型
                localBearClientLoginData.Token = IDToken; //登入資料
                bool isWrite = LocalBearClient.Write(localBearClientLoginData);
                if (isWrite)
                {
                    Loading.NextScene = "MainMenu";
                    SceneManager.LoadScene("Loading");
                }
            }
            else if (!googleLoginResponse.IsSuccess)
            {
                characterChooseController.TurnOnLoginFailedText();
            }
            else
            {
                LocalBearClientLoginData localBearClientLoginData = LocalBearClient.Read(new LocalBearClientLoginData());
                localBearClientLoginData = new LocalBearClientLoginData();
                localBearClientLoginData.LoginType = (int)Login.LoginType.Google; //登入類型
                localBearClientLoginData.Token = IDToken; //登入資料
                bool isWrite = LocalBearClient.Write(localBearClientLoginData);
                if (isWrite)
                {
                    characterChooseController.TurnOffLoginPanel();
                    characterChooseController.TurnOnNamePanel();
                }
            }
        }
        // Closes the overlay for both branches, after any scene load has been requested.
        ToolFunction.LoadingPaw_Close();
    }
    #endregion

    #region[外部連出函式]

    /// <summary>
    /// 設置成綁定模式
    /// </summary>
    /// <param name="isBind"> false 就是一般 true是綁定</param>
    public void SetBindAccount(bool isBind)
    {
        // The flag is read when a login coroutine starts, so it must be set before FacebookLogin,
        // GoogleLoginClick or ClickSignin is triggered to bind rather than log in.
        BindAccount = isBind;
    }

    /// <summary>
    /// Sends a blocking logout request and does not inspect the response. It reads the saved record
    /// before deleting it, because FB.LogOut is called only when LoginType is 2. It then clears
    /// local login and player-prefs data and returns to ChooseCharacter through the Loading scene.
    /// </summary>
    public void AccountLogout()
    {
        LogoutRequest logoutRequest = new LogoutRequest();

        LogoutResponse logoutResponse = BearClient.POST<LogoutRequest, LogoutResponse>(logoutRequest);
        LocalBearClientLoginData localBearClientLoginData = LocalBearClient.Read(new LocalBearClientLoginData());

        if (localBearClientLoginData != null)
        {
            switch (localBearClientLoginData.LoginType)
            {
                case 1:
                    break;
                case 2:
                    FB.LogOut();
                    break;
                case 3:
                    break;
            }
        }
        BindAccount = false;
        // Deleting the login record means the next CheckAccountLoginStatus finds no record and
        // replays nothing.
        LocalBearClient.Delete(new LocalBearClientLoginData());
        LocalBearClient.Delete(new LocalBearClientPlayerPrefs());

        // Clears every PlayerPrefs key, not only the keys this controller writes.
        PlayerPrefs.DeleteAll();

        Loading.NextScene = "ChooseCharacter";
        SceneManager.LoadScene("Loading");
    }

    /// <summary>
    /// 自動登入取得角色資料後的場景轉換函式
    /// </summary>
    public void GoToMainScene()
    {
        // Same Loading-scene hand-off as after a successful login, for the case where the
        // character data was already fetched by automatic login.
        Loading.NextScene = "MainMenu";
        SceneManager.LoadScene("Loading");
    }
    #endregion

}
