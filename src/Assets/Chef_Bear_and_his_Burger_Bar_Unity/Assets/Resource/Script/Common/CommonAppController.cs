/*
 * Survives scene loads, counts online seconds and reports them to the server, and re-authenticates
 * whenever the app regains focus. Update starts a one-second AddSec coroutine whenever a player
 * MemberID is set and none is pending. AddSec bumps the counter, and once the counter reaches
 * timeMax, SaveOnlineTime posts the count and resets it. OnApplicationFocus(true) runs
 * ResumeConnect, which replays the stored login and sends the player through the Loading scene to
 * UpdateAsset when a Google or Facebook login fails.
 */
using Assets.Resource.Common.Script.DataAccess.BearClient;
using Assets.Resource.Common.Script.DataAccess.LocalBearClient;
using CodeStage.AntiCheat.ObscuredTypes;
using Facebook.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
/// <summary>
/// #遊戲一開始的管理
/// </summary>
public class CommonAppController : MonoBehaviour
{
    //計算線上秒數
    public int time;
    /// <summary>
    /// Keeps a second AddSec from starting while one is waiting. Update sets it, and AddSec clears
    /// it after its second has passed.
    /// </summary>
    bool timeLocker;
    public int timeMax = 60;//多久呼叫一次

    void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);
    }

    void Update()
    {
        //連線中&不會被鎖秒數>>開始計時
        if(timeLocker == false && string.IsNullOrEmpty(UnitySingleton<PlayerData>.Instance.MemberID) == false)
        {
            StartCoroutine(AddSec());
            timeLocker = true;
        }
    }

    //關閉時暫停遊戲，此遊戲為連網層面不暫停
    //切換視窗時重新登入更新金幣等資訊
    //不正常==當手機螢幕為on時為false
    protected IEnumerator OnApplicationFocus(bool isFocus)
    {
        if (isFocus == true)
        {
            StartCoroutine(ResumeConnect());
        }
        yield return null;
    }
    //切換遊戲視窗的時候
    //手機 on/off 時
    protected IEnumerator OnApplicationPause(bool isPause)
    {
        yield return null;
    }
    /// <summary>
    /// 每一秒加1
    /// </summary>
    /// <returns></returns>
    private IEnumerator AddSec()
    {
        yield return new WaitForSeconds(1);
        time++;
        timeLocker = false;

        //時間超過就執行一次
        if (time >= timeMax)
        {
            // Starts a save on each tick while time is at or above timeMax and SaveOnlineTime has
            // not yet reset it. With timeMax 60, the 60th tick sends AddTime = 60.
            StartCoroutine(SaveOnlineTime());
        }
    }
    /// <summary>
    /// 儲存線上時間
    /// </summary>
    /// <returns></returns>
    IEnumerator SaveOnlineTime()
    {
        print("SaveOnlineTime");

        var Request = new AddPlayerAccumulateOnlineTimeRequest();
        // The count is taken here. time is reset to 0 only after the request step, whatever the
        // server replied.
        Request.AddTime = time;

        yield return BearClient.POSTAsync<AddPlayerAccumulateOnlineTimeRequest, AddPlayerAccumulateOnlineTimeResponse>(Request);

        //加完後歸零
        time = 0;
    }

    //====================Login&Logout======================
    //*******重新連線獲取Token*******
    //***Hint_避免可以修改本機時間介面的bug來跑分***
    /// <summary>
    /// 重新連線
    /// </summary>
    /// <returns></returns>
    IEnumerator ResumeConnect()
    {
        // This overlay is closed at the end on every path, including when no login data is stored.
        ToolFunction.LoadingPaw_Open(); //創建連線畫面

        print("ResumeConnect");
        //檢查有無註冊過
        var localBearClientLoginData = LocalBearClient.Read<LocalBearClientDataModel.LocalBearClientLoginData>(new LocalBearClientDataModel.LocalBearClientLoginData());
        //未註冊過，就略過此步驟
        if (localBearClientLoginData == null)
        {
            yield return null;
        }
        else
        {
            // 1 replays a Google login with the stored token, 2 a Facebook login with the stored
            // token, and 3 a temporary-account login with the stored email and password. Any other
            // value sends nothing.
            switch (localBearClientLoginData.LoginType)
            {
                //進行Google登入
                case 1:
                    var googleLoginRequest = new GoogleLoginRequest();
                    googleLoginRequest.providerToken = localBearClientLoginData.Token; ;

                    var googleResultEnumerator = BearClient.POSTAsync<GoogleLoginRequest, GoogleLoginResponse>(googleLoginRequest);
                    // Yielding the enumerator steps it, which runs the blocking POST. Current then
                    // holds the response, or null if the request threw or returned an empty body.
                    yield return googleResultEnumerator;

                    //回送連線網頁&登入失敗(Token錯誤)
                    GoogleLoginResponse GoogleResult = googleResultEnumerator.Current;
                    if (GoogleResult == null || GoogleResult.IsSuccess == false)
                    {
                        ToolFunction.LoadingPaw_Close();
                        ReturnStartScene();
                    }
                    break;

                //進行FaceBook登入
                case 2:
                    var facebookLoginRequest = new FacebookLoginRequest();
                    facebookLoginRequest.accessToken = localBearClientLoginData.Token;

                    var facebookResultEnumerator = BearClient.POSTAsync<FacebookLoginRequest, FacebookLoginResponse>(facebookLoginRequest);
                    yield return facebookResultEnumerator;

                    //回送連線網頁&登入失敗(Token錯誤)
                    FacebookLoginResponse FBResult = facebookResultEnumerator.Current;
                    if (FBResult == null || FBResult.IsSuccess == false)
                    {
                        ToolFunction.LoadingPaw_Close();
                        ReturnStartScene();
                    }
                    break;

                //進行TempAccount登入
                case 3:
                    ToolFunction.LoadingPaw_Open(); //創建連線畫面
                    var tempAccountLoginRequest = new TempAccountLoginRequest();
                    tempAccountLoginRequest.Email = localBearClientLoginData.Email;
                    tempAccountLoginRequest.Pwd = localBearClientLoginData.Pwd;

                    // Calls the blocking POST directly. Unlike cases 1 and 2, a failed result here
                    // does not lead back to the start scene.
                    var TempResult = BearClient.POST<TempAccountLoginRequest, TempAccountLoginResponse>(tempAccountLoginRequest);
                    ToolFunction.LoadingPaw_Close();
                    break;
            }
        }
        ToolFunction.LoadingPaw_Close();
    }

    private void ReturnStartScene()
    {
        ToolFunction.LoadingPaw_Close();

        // The target scene name is stored first, and only then is the Loading scene loaded.
        Loading.NextScene = "UpdateAsset";
        SceneManager.LoadScene("Loading");
    }
}
