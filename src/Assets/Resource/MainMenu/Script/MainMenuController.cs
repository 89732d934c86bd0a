/*
 * Drives the main menu scene, where the sky, music, system icons, logo and road traffic follow the
 * focused country card. Awake hooks the MenuScroll event and resets to TW, and Start builds the
 * first state. After that, each scroll event swaps one card, shifts CountryIconNum, and through
 * SetCurrentMainMenuStatus passes that country's time zone, drive side and vehicle list to the
 * sky, sound and transportation controllers. Country records come from MainMenuData, which loads
 * Country.json once into a static dictionary keyed by CountryCategory. The static _CountryCategory
 * and _SkyTimeEnum make the current choice readable from other scripts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using Assets.Resource.MainMenu;
using Assets.Resource.Common.Script.DataAccess.LocalBearClient;
using Assets.Resource.Common.Script.DataAccess.LocalBearClientDataModel;
using Assets.Resource.Common.Script.DataAccess.BearClient;
using Stores;

/// <summary>
/// Order matters: CountryIconNum is cast to this enum, and the enum's int value indexes
/// LogoCountySpriteList and CountryItemObjList, so those lists follow TW, UK, TW_Winter, UK_Winter.
/// </summary>
public enum CountryCategory { TW, UK, TW_Winter, UK_Winter };

// 道路情況
public enum DriveDirection { RightDrive, LeftDrive };

// 時間分類
public enum SkyTimeCategory { EarlyMorning, Morning, Day, Noon, Afternoon, Nightfall, Night };
/// <summary>
/// Cast to int to index the SystemIcon sprite arrays, so each array needs its Morning, Noon and
/// Night sprites in that order.
/// </summary>
public enum DayTimeCategory { Morning, Noon, Night };

// 生成類型
public enum SpawnPos { Bottom, Top, Air };
public enum TargetDirection { Right, Left };

public class MainMenuController : MonoBehaviour
{ 
    /// <summary>
    /// Kept equal to the cast of CountryIconNum on start and on every country switch.
    /// </summary>
    public static CountryCategory _CountryCategory;

    [Header("[天空Controller]")]
    public SkyController SkyController;
    public static SkyTimeCategory _SkyTimeEnum;
    /// <summary>
    /// Written by GetCurrentBackGroundMusic and then read by ChangeSystemIconStatus, so the music
    /// must be chosen before the icons are set.
    /// </summary>
    DayTimeCategory dayTimeEnum;

    [Tooltip("當前的時間(HR)")]
    [Range(0, 23)]
    [SerializeField]
    int menuTime;

    [Header("[主選單物件]")]
    public GameObject MenuScrollObj;
    public GameObject CountryGroup;
    [Header("[當前的三個國家(場景中)]")]
    public List<GameObject> CountryItemList;
    [Header("[國家預製物]")]
    public List<GameObject> CountryItemObjList;
    int countryAmount;
    int countryIconNum;
    /// <summary>
    /// Replaced by the shared MainMenuData dictionary in InitializeMainMenu.
    /// </summary>
    Dictionary<CountryCategory, CountryDataModel> countryRecordDic = new Dictionary<CountryCategory, CountryDataModel>();

    [Header("[主選單按鈕]")]
    public GameObject MenuStore;
    public GameObject BtnMapObj;
    public GameObject ButtonfMyRestaurant;
    /// <summary>
    /// End point of the store button's bounce-in animation.
    /// </summary>
    Vector3 MenuStoreDestination = new Vector3(0f, -3.385417f, 0f);

    [Header("[交通工具Controller]")]
    public TransportationController TransportationController;
    Vector3 TransportationSpawnPos_L;
    Vector3 TransportationSpawnPos_R;
    [Header("[交通工具生成的位置]")]
    public Transform TransportationSpawnPos_Bottom_L;
    public Transform TransportationSpawnPos_Bottom_R;
    public Transform TransportationSpawnPos_M;
    public Transform TransportationSpawnPos_Top_L;
    public Transform TransportationSpawnPos_Top_R;
    public List<GameObject> TransportationAirPathList;
    public List<GameObject> TransportationObjList;
    public List<TransportationItem> TransportationObjStrList;
    public List<GameObject> TransportationAirObjList;

    // 汽車
    public List<GameObject> TransportationObjListTaiwan;
    public List<GameObject> TransportationObjListUK;
    public List<GameObject> TransportationObjListTaiwanWinter;
    public List<GameObject> TransportationObjListUKWinter;
    [Header("[道路圖(左、右駕)]")]
    public Image RoadImage;
    public Sprite[] RoadImageArray;

    public GameObject LogoBear;
    public GameObject LogoTips;
    public Image LogoCountry;
    public Sprite[] LogoCountySpriteList;
    public Text LogoCountryName;
    /// <summary>
    /// Kept so that a new logo countdown can stop the previous one.
    /// </summary>
    Coroutine CDTimerCoroutine;
    Action tempLogoAction;

    [Header("[系統圖示區]")]
    public SystemIconComponent SystemIcon;

    [Header("[聲音]")]
    public AudioClip MorningSoundBGM;
    public AudioClip DaySoundBGM;
    public AudioClip NightSoundBGM;
    AudioClip CurrentSoundBGM;
    public AudioClip[] Taipei_TipSoundList;
    public AudioClip[] London_TipSoundList;
    AudioClip CurrentTipSound;

    #region ===== Init Function Func =====
    [Serializable]
    public struct SystemIconComponent
    {
        public Image GiftImage;
        public Image FriendImage;
        public Image MailImage;
        public Image SettingImage;

        public Sprite[] GiftSpriteArray;
        public Sprite[] FriendSpriteArray;
        public Sprite[] MailSpriteArray;
        public Sprite[] SettingSpriteArray;
    }
    #endregion

    /// <summary>
    /// Static, so the player data fetches in Awake run only on the first Awake while the static
    /// field lives.
    /// </summary>
    public static bool _IsFirstLoadData = true;

    public float Duration = 1.5f;
    // Mutator
    public int MenuTime
    {
        get { return menuTime; }
        set
        {
            // Wraps by one step only: any value above 23 becomes 0 and any negative becomes 23,
            // e.g. 23 + 1 gives 0 and 0 - 1 gives 23.
            if (value > 23) value = 0;
            else if (value < 0) value = 23;
            menuTime = value;
        }
    }

    public int CountryIconNum {
        get { return countryIconNum; }
        set { countryIconNum = value; }
    }

    // 地面與交通工具設定
    bool isBottomGroundAllowed = true;
    bool isTopGroundAllowed = true;
    bool isAirAllowed = true;
    bool isTransportationAllowed = true;
    void Awake()
    {
        // 初始化封裝
        MenuScroll menuScroll = MenuScrollObj.GetComponent<MenuScroll>();
        // Every card swap and every pause on drag arrives through this handler.
        menuScroll.OnMenuCountryChange += OnMenuCountryChange;

        // 主選單初始化設定
        CountryIconNum = (int)CountryCategory.TW;
        _CountryCategory = (CountryCategory)CountryIconNum;
        countryAmount = CountryItemObjList.Count;
        LogoCountry.enabled = false;

        if (_IsFirstLoadData)
        {
            // Cleared before the fetches, so another Awake will not repeat them.
            _IsFirstLoadData = false;

            // VIP 更新
            PlayerData.Instance.GetVIPMealFun();

            PlayerData.Instance.GetTeaFun();

            // 取得 Achievement 條件資料
            PlayerData.Instance.GetPlayerAchievementConditionDataAsync(null);
        }

        // 手機待機時間設定
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void Start()
    {
        // Must run first: it fills countryRecordDic, which the music lookup below reads.
        InitializeMainMenu();
        TransportationController.StartTransportationController();
        // The country logo replaces the bear logo five seconds after start.
        Invoke("InitializeLogo", 5f);

        // 取得當前背景音樂
        GetCurrentBackGroundMusic(_CountryCategory, countryRecordDic[(CountryCategory)CountryIconNum].CountryUTCTimeDifference);
        // Uses the dayTimeEnum just set by the music call.
        ChangeSystemIconStatus(dayTimeEnum);
        // 新手導引

        GameObject.Find("TutorialSystem").GetComponent<TutorialSystem_Manager>().Teach();
    }


    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
        }
    }


    void InitializeMainMenu()
    {
        CountryItemList[1].GetComponent<MainMenuItem>().SetContentAnimationStart();
        SetMenuStoreStatus();
        // The sky starts with a fixed +8 hour offset; the country dictionary is only assigned
        // after this call.
        GetCurrentTime(8);
        countryRecordDic = MainMenuData._CountryDictionary;
        // Copies the list, so later edits to TransportationObjStrList do not touch the shared
        // country record.
        TransportationObjStrList = new List<TransportationItem>(countryRecordDic[(CountryCategory)CountryIconNum].SourceTransportationObjStrList.ToArray());
    }

    void InitializeLogo()
    {
        if (LogoBear.activeSelf) LogoBear.SetActive(false);
        if (!LogoCountry.enabled) LogoCountry.enabled = true;
        LogoCountry.sprite = GetCurrentCountryLogo(_CountryCategory);
        LogoCountryName.text = GetCurrentCountryName();

        // Stops an older countdown, so switching countries quickly cannot let an earlier timer
        // hide the newer logo early.
        if (CDTimerCoroutine != null) StopCoroutine(CDTimerCoroutine);
        // GetReverseBool returns false whatever it is given, so this action hides the logo when
        // the countdown ends.
        tempLogoAction = () => { (LogoCountry.enabled) = GetReverseBool(LogoCountry.enabled); };

        CDTimerCoroutine = StartCoroutine(CountdownTimer(5, tempLogoAction));
    }

    IEnumerator CountdownTimer(float waitTime, Action tempAction)
    {
        yield return new WaitForSeconds(waitTime);
        tempAction();
    }

    Sprite GetCurrentCountryLogo(CountryCategory country)
    {
        // Indexed by the enum's int value, so the array needs one sprite per category in enum
        // order.
        Sprite tempSprite = LogoCountySpriteList[(int)country];
        return tempSprite;
    }

    string GetCurrentCountryName()
    {
        // The shown name is the enum identifier itself, e.g. "UK_Winter".
        string tempStr = _CountryCategory.ToString();
        return tempStr;
    }

    bool GetReverseBool(bool oBool)
    {
        return oBool = false;
    }

    #region ===== 主選單內操作與切換Fuc =====
    void OnMenuCountryChange(object sender, MenuCountryChangeEventArgs e)
    {
        if (e.CanChange)
        {
            // 捲動方向為右時
            if (e.ScrollDirection == "Right")
            {
                Destroy(CountryItemList[0]); 
                CountryItemList.RemoveAt(0);            //刪除場上第一個預製物

                // Before the move the cards show the countries at CountryIconNum - 1,
                // CountryIconNum and CountryIconNum + 1. Dropping the first card and appending
                // CountryIconNum + 2 keeps the new focus in the middle; e.g. with 4 countries and
                // index 3, the new card is (3 + 2) % 4 = 1.
                int tempCountryNum = (CountryIconNum + 2) % countryAmount;
                GameObject tempCountryItem = Instantiate(CountryItemObjList[tempCountryNum], new Vector2(0, 0), Quaternion.identity) as GameObject;
                tempCountryItem.transform.SetParent(CountryGroup.transform, false);     //生成並加入場上最後一個
                CountryItemList.Add(tempCountryItem);

                // 紀錄 Index
                if ((CountryIconNum + 2) >= (countryAmount + 1))
                {
                    // The test equals CountryIconNum >= countryAmount - 1, so the index moves to
                    // (CountryIconNum + 1) mod countryAmount: with 4 countries, 3 wraps to 0.
                    CountryIconNum = 0;
                }
                else
                {
                    CountryIconNum += 1;
                }

            }

            // 捲動方向為左時
            else if (e.ScrollDirection == "Left")
            {
                int tempLast = CountryItemList.Count - 1;
                Destroy(CountryItemList[tempLast]);     
                CountryItemList.RemoveAt(tempLast);     //刪除場上最後一個預製物

                // Adds CountryIconNum - 2 modulo countryAmount at the front; e.g. with 4 countries
                // and index 0, the new card is (0 + 2) % 4 = 2.
                int tempCountryNum = (CountryIconNum + (countryAmount - 2)) % countryAmount;
                GameObject tempCountryItem = Instantiate(CountryItemObjList[tempCountryNum], new Vector2(0, 0), Quaternion.identity) as GameObject;
                tempCountryItem.transform.SetParent(CountryGroup.transform, false);
                // Moves the new card first in the layout, so the on-screen order matches
                // CountryItemList.
                tempCountryItem.transform.SetSiblingIndex(0);                           //生成並加入場上第一個
                CountryItemList.Insert(0, tempCountryItem);

                // 紀錄 Index
                if ((CountryIconNum - 2) < -1)
                {
                    // Reached only at index 0, which wraps to the last country; every other index
                    // steps down by one.
                    CountryIconNum = (countryAmount - 1);
                }
                else
                {
                    CountryIconNum -= 1;
                }
            }

            // 先讓場上所有預製物停止
            foreach (GameObject tempCountryItem in CountryItemList)
            {
                // All cards stop first, so only the middle card, restarted next, animates.
                tempCountryItem.GetComponent<MainMenuItem>().SetContentAnimationStop();
            }

            // 初始化場上第2個預製物
            CountryItemList[1].GetComponent<MainMenuItem>().SetContentAnimationStart();
            // Runs after CountryIconNum has moved, so every controller gets the new country.
            SetCurrentMainMenuStatus();
        }
        else
        { 
            // 操作暫停狀態
            if (LogoTips.activeSelf) LogoTips.SetActive(false);
            // While CanChange is false, the tips are hidden and every card's animation pauses;
            // SetCurrentMainMenuStatus shows the tips again after a switch.
            foreach (GameObject tempCountryItem in CountryItemList)
            {
                // 操作暫停狀態
                tempCountryItem.GetComponent<MainMenuItem>().SetContentAnimationPause();
            }
        }
    }

    void SetCurrentMainMenuStatus()
    {
        SetMenuStoreStatus();
        SkyController.PlayCloudAni();
        BtnMapObj.GetComponent<ButtonAction>().ChangeIconSprite(CountryIconNum);
        // _CountryCategory is updated here, before the music call that receives it.
        CountryCategory tempCountryCategory = (CountryCategory)CountryIconNum;
        _CountryCategory = tempCountryCategory;
        int currentTimeDifference = countryRecordDic[tempCountryCategory].CountryUTCTimeDifference;
        DriveDirection currentDriveDirection = countryRecordDic[tempCountryCategory].RoadDriveDirection;
        List<TransportationItem> tempSourceTransportaationDictionary = countryRecordDic[tempCountryCategory].SourceTransportationObjStrList;
        // 設定時間
        GetCurrentTime(currentTimeDifference);
        // 取得當前背景音樂
        GetCurrentBackGroundMusic(_CountryCategory, currentTimeDifference);

        // 設定交通工具
        TransportationController.ChangeRoadStatus(currentDriveDirection);
        TransportationController.ChangeTransportationCategory(tempSourceTransportaationDictionary);
        // Comes after the music call because that call sets dayTimeEnum.
        ChangeSystemIconStatus(dayTimeEnum);
        // Restarts the logo and its five-second countdown for the new country.
        InitializeLogo();
        LogoTips.SetActive(true);
    }

    void SetMenuStoreStatus()
    {
        // 商店按鈕進場動畫
        MenuStore.transform.position = new Vector3(0, -6.5f, 50);
        // Each call snaps the store button to (0, -6.5, 50) and bounces it to MenuStoreDestination
        // over Duration seconds.
        MenuStore.GetComponent<EasingFunc>().Init(MenuStoreDestination, Duration, EasingOption.Bounce);
        MenuStore.GetComponent<EasingFunc>().DoUpAction();
    }
    #endregion

    // 取得當前時區的時間，播放當前的背景音樂
    void GetCurrentBackGroundMusic(CountryCategory currentCountry, int currentTimeDifference)
    {
        // UTC + GMT
        int tempHour;
        DateTime utcDate;
        utcDate = DateTime.UtcNow;
        // The double modulo keeps negative offsets in 0 to 23: UTC hour 3 with offset -5 gives -2
        // % 24 = -2, then (-2 + 24) % 24 = 22.
        tempHour = ((utcDate.Hour + currentTimeDifference) % 24 + 24) % 24;

        // 該國家的語音
        AudioClip[] TipSoundList = Taipei_TipSoundList;

        switch (currentCountry)
        {
            // The winter variants reuse the summer voice lists; the Taipei list is the fallback.
            case CountryCategory.TW: TipSoundList = Taipei_TipSoundList; break;
            case CountryCategory.UK: TipSoundList = London_TipSoundList; break;
            case CountryCategory.TW_Winter: TipSoundList = Taipei_TipSoundList; break;
            case CountryCategory.UK_Winter: TipSoundList = London_TipSoundList; break;
        }

        // 當前時間
        if (tempHour >= 06 && tempHour < 11)
        {
            CurrentSoundBGM = MorningSoundBGM;
            // Each tip list needs at least three clips: index 0 for hours 6 to 10, index 1 for 11
            // to 19, and index 2 for 20 to 5.
            CurrentTipSound = TipSoundList[0];
            dayTimeEnum = DayTimeCategory.Morning;
        }

        else if (tempHour >= 11 && tempHour < 20)
        {
            CurrentSoundBGM = DaySoundBGM;
            CurrentTipSound = TipSoundList[1];
            dayTimeEnum = DayTimeCategory.Noon;
        }

        else if (tempHour >= 20 || tempHour < 06)
        {
            CurrentSoundBGM = NightSoundBGM;
            CurrentTipSound = TipSoundList[2];
            dayTimeEnum = DayTimeCategory.Night;
        }

        // Background music restarts only when the clip changes, so switching between countries in
        // the same time band keeps it playing; the tip voice plays on every call.
        if (SoundPlayer.BGM_Player_Source == null || SoundPlayer.BGM_Player_Source.clip != CurrentSoundBGM)
        {
            // 播放 BGM 與 介紹
            SoundPlayer.PlayBGM(CurrentSoundBGM);
        }
        SoundPlayer.PlaySound(CurrentTipSound);
    }

    // 設定天空物件
    void GetCurrentTime(int currentTimeDifference)
    {
        // UTC + GMT
        int currentHours;
        DateTime utcDate;
        utcDate = DateTime.UtcNow;
        // Same wrap as the music hour, e.g. UTC 7 with offset 8 gives 15.
        currentHours = ((utcDate.Hour + currentTimeDifference) % 24 + 24) % 24;

        // Seven bands cover all 24 hours; hour 15 from the example falls in Noon (15 to 16).
        if (currentHours >= 4 && currentHours < 6)
        {
            _SkyTimeEnum = SkyTimeCategory.EarlyMorning;
            
        }
        else if (currentHours >= 6 && currentHours < 9)
        {
            _SkyTimeEnum = SkyTimeCategory.Morning;
            
        }
        else if (currentHours >= 9 && currentHours < 15)
        {
            _SkyTimeEnum = SkyTimeCategory.Day;

        }
        else if (currentHours >= 15 && currentHours < 17)
        {
            _SkyTimeEnum = SkyTimeCategory.Noon;
            
        }
        else if (currentHours >= 17 && currentHours < 20)
        {
            _SkyTimeEnum = SkyTimeCategory.Afternoon;
            
        }
        else if (currentHours >= 20 && currentHours < 22)
        {
            _SkyTimeEnum = SkyTimeCategory.Nightfall;
            
        }
        else if (currentHours >= 22 || currentHours < 4)
        {
            _SkyTimeEnum = SkyTimeCategory.Night;
           
        }

        // Called after the static _SkyTimeEnum has been updated.
        SkyController.StartSkyController();
    }

    // 設定圖示
    void ChangeSystemIconStatus(DayTimeCategory dayTime)
    {
        // Each sprite array needs at least three entries, in Morning, Noon, Night order.
        SystemIcon.GiftImage.sprite = SystemIcon.GiftSpriteArray[(int)dayTime];
        SystemIcon.FriendImage.sprite = SystemIcon.FriendSpriteArray[(int)dayTime];
        SystemIcon.MailImage.sprite = SystemIcon.MailSpriteArray[(int)dayTime];
        SystemIcon.SettingImage.sprite = SystemIcon.SettingSpriteArray[(int)dayTime];
    }

    /// <summary>
    /// 天空調整MenuTime
    /// </summary>
    /// <param name="i"></param>
    public void ChangeSkyStatus(int i)
    {
        // The setter wraps first, e.g. MenuTime 23 with i = 1 becomes 0, and the sky then shows
        // the plain UTC hour.
        MenuTime += i;
        GetCurrentTime(MenuTime);
    }

    /// <summary>
    /// 檢查當前國家廚具狀態
    /// </summary>
    public void CheckCountryKitchenware()
    {
        var localBearClientPlayerPrefs = LocalBearClient.Read<LocalBearClientPlayerPrefs>(new LocalBearClientPlayerPrefs());

        if (localBearClientPlayerPrefs != null)
        {
            // Runs the kitchenware request at most once per country; the flag is stored in local
            // prefs.
            if (!localBearClientPlayerPrefs.CountryKitchenwareInitDic.ContainsKey(MainMenuController._CountryCategory))
            {
                var stageKitchenwareTypeList = new List<string>();
                // Gathers kitchenware types from the menu items of stage 1 only, whatever the
                // country.
                foreach (var stageFoodMenuItem in GameData.StagesDictionary[1].StageFoodMenuItemList)
                {
                    var kitchenwareList = GameData.MenuIngredientDictionary[stageFoodMenuItem.FoodMenuItemID].KitchenwareTypeList;
                    if (kitchenwareList != null)
                    {
                        foreach (var kitchenware in kitchenwareList)
                        {
                            // Keeps each type once, so the request lists distinct types.
                            if (!stageKitchenwareTypeList.Contains(kitchenware.Type))
                            {
                                stageKitchenwareTypeList.Add(kitchenware.Type);
                            }
                        }
                    }
                }


                var getKitchenwareDataRequest = new GetKitchenwareDataRequest();
                getKitchenwareDataRequest.TypeList = stageKitchenwareTypeList;
                // The response is returned directly by BearClient.POST and checked in the next
                // step.
                var getKitchenwareDataResponse = BearClient.POST<GetKitchenwareDataRequest, GetKitchenwareDataResponse>(getKitchenwareDataRequest);
                if (getKitchenwareDataResponse != null && getKitchenwareDataResponse.IsSuccess)
                {
                    // The country is marked only on success; a failed or null response writes
                    // nothing, so the next call tries again.
                    localBearClientPlayerPrefs.CountryKitchenwareInitDic.Add(MainMenuController._CountryCategory, true);
                    Assets.Resource.Common.Script.DataAccess.LocalBearClient.LocalBearClient.Write(localBearClientPlayerPrefs);
                }
                else
                {
                    UnityEngine.Debug.LogWarning("取得廚具資料失敗!!");
                }
            }
        }

    }

    #region ===== 交通工具生成設置 Func =====
    [Obsolete]

    void SettingTransportationPos()
    {
        bool isCanCreate = false;

        // 當前隨機生成件地面 或 空中
        int tempIndex = UnityEngine.Random.Range(0, 3);
        // Random.Range with int bounds excludes the maximum, so Bottom, Top and Air are picked
        // with equal chance.
        SpawnPos ranSpawnPos = (SpawnPos)tempIndex;

        // 允許交通工具生成
        if (isTransportationAllowed)
        {
            // 若 當地面沒有物件時  顯示為可生成
            switch (ranSpawnPos)
            {
                case SpawnPos.Bottom:

                    TransportationSpawnPos_L = TransportationSpawnPos_Bottom_L.position;
                    TransportationSpawnPos_R = TransportationSpawnPos_Bottom_R.position;
                    // The lane's flag drops whether or not it was free; it comes back only through
                    // OnFinish.
                    isCanCreate = isBottomGroundAllowed ? true : false;
                    isBottomGroundAllowed = false;
                    break;

                case SpawnPos.Top:

                    TransportationSpawnPos_L = TransportationSpawnPos_Top_L.position;
                    TransportationSpawnPos_R = TransportationSpawnPos_Top_R.position;
                    isCanCreate = isTopGroundAllowed ? true : false;
                    isTopGroundAllowed = false;
                    break;

                case SpawnPos.Air:

                    // The air lane uses fixed points 5 units left and right of the origin.
                    TransportationSpawnPos_L = new Vector3(-5f, 0, 0);
                    TransportationSpawnPos_R = new Vector3(5f, 0, 0);
                    isCanCreate = isAirAllowed ? true : false;
                    isAirAllowed = false;
                    break;
            }
        }

        // Nothing spawns if the picked lane was busy or isTransportationAllowed is false.
        if (isCanCreate) CreateTransportation(ranSpawnPos);
    }

    [Obsolete]

    void CreateTransportation(SpawnPos ranSpawnPos)
    {
        // 送入交通物件出生點
        if (ranSpawnPos == SpawnPos.Air)
        {
            // 起飛的機率
            int tempIndex = UnityEngine.Random.Range(0, 2);

            // Even odds between the plane path and the second air path.
            switch (tempIndex)
            {
                // 起飛產生飛機
                case 0:
                    // Blocks every new spawn until OnTakeOff raises the flag again.
                    isTransportationAllowed = false;

                    GameObject tempTransportationAirObj = TransportationAirObjList[0];

                    // 等待地面清空
                    StartCoroutine(WaitRoadClearance());
                    break;

                // 創建熱氣球(或其它)
                case 1:
                    // The caller has already cleared isAirAllowed, so this waits until OnFinish or
                    // OnHotAirBalloonFinish releases the air lane.
                    StartCoroutine(WaitAirClearance());
                    break;
            }
        }

        // 地面交通工具產生器
        else if (ranSpawnPos != SpawnPos.Air)
        {
            // 產生地板交通工具
            int tempIndex = UnityEngine.Random.Range(0, TransportationObjStrList.Count);
            // Loads a random prefab for the current country by name from Resources.
            GameObject tempTransportationObj = Resources.Load("MainMenu/Prefab/Transportation/" + TransportationObjStrList[tempIndex].TransportationItemStr) as GameObject;
            TransportationStatus tempTransportationStutus = new TransportationStatus();
            Vector3 tempSpawnPos = new Vector3();

            CountryCategory tempRoadCategory = (CountryCategory)CountryIconNum;
            // For RightDrive, Top spawns on the right and Bottom on the left; LeftDrive reverses
            // this, so the lanes run opposite ways.
            if (countryRecordDic[tempRoadCategory].RoadDriveDirection == DriveDirection.RightDrive)
            {
                tempSpawnPos = (ranSpawnPos == SpawnPos.Top) ? TransportationSpawnPos_R : TransportationSpawnPos_L;
            }
            else if (countryRecordDic[tempRoadCategory].RoadDriveDirection == DriveDirection.LeftDrive)
            {
                tempSpawnPos = (ranSpawnPos == SpawnPos.Bottom) ? TransportationSpawnPos_R : TransportationSpawnPos_L;
            }

            tempTransportationStutus.SpawnPos = ranSpawnPos;
            // The target is always the opposite side; TargetDir is Right when the vehicle spawns
            // on the right.
            tempTransportationStutus.TargetPos = (tempSpawnPos == TransportationSpawnPos_R) ? TransportationSpawnPos_L : TransportationSpawnPos_R;
            tempTransportationStutus.TargetDir = (tempSpawnPos == TransportationSpawnPos_R) ? TargetDirection.Right : TargetDirection.Left;
            // Random.value is between 0 and 1, so speed ranges from 0.6 to 3.6.
            tempTransportationStutus.MoveSpeed = (UnityEngine.Random.value + 0.2f) * 3.0f;

            // 交通工具類型、生成位置、交通工具狀態
            Transportation tempTransportationController = Transportation.Create(tempTransportationObj, tempSpawnPos, tempTransportationStutus);
            // OnFinish releases this vehicle's lane when it arrives.
            tempTransportationController.OnFinish += OnFinish;
        }
    }

    [Obsolete]

    void CreateTransportationAir()
    {
        // The plane always starts at the bottom-right ground spawn point.
        GameObject tempTransportationAirObj = Instantiate(TransportationAirObjList[0], TransportationSpawnPos_Bottom_R.position, Quaternion.identity) as GameObject;
        tempTransportationAirObj.GetComponent<TransportationAirplane>().OnFinish += OnFinish;
        tempTransportationAirObj.GetComponent<TransportationAirplane>().OnTakeOff += OnTakeOff;
    }

    [Obsolete]

    void CreateBonus()
    {

    }

    [Obsolete]

    IEnumerator WaitRoadClearance()
    {
        // 當有交物工具存在時,允許其飛行起飛
        while (!(isBottomGroundAllowed && isTopGroundAllowed)) { yield return null; }
        // Waits until both ground lanes are free, so the plane has the road to itself.
        CreateTransportationAir();
    }
    [Obsolete]

    IEnumerator WaitAirClearance()
    {
        while (isAirAllowed) { yield return null; }
        // Waits for the air lane to become free before calling CreateBonus.
        CreateBonus();
    }
    #endregion

    [Obsolete]
    #region ===== 初始化物件確認 Func =====
    // 道路情況
    void ChangeRoadStatus(DriveDirection driveDir)
    {
        // Index 0 of RoadImageArray is the right-drive road, and index 1 is the left-drive road.
        RoadImage.sprite = (driveDir == DriveDirection.RightDrive) ? RoadImageArray[0] : RoadImageArray[1];
    }

    // 交通工具類型
    [Obsolete]
    void ChangeTransportationCategory(List<TransportationItem> tempList)
    {
        TransportationObjStrList.Clear();
        // Takes a copy, so later changes to the caller's list do not reach the spawner.
        TransportationObjStrList = new List<TransportationItem>(tempList.ToArray());
    }

    [Obsolete]

    void OnFinish(Transportation transportation, SpawnPos spawnPos)
    {
        // Releases the lane the finished vehicle used, letting the spawner pick it again.
        switch (spawnPos)
        {
            case SpawnPos.Bottom:
                isBottomGroundAllowed = true;
                break;

            case SpawnPos.Top:
                isTopGroundAllowed = true;
                break;

            case SpawnPos.Air:
                isAirAllowed = true;
                break;
        }
    }

    [Obsolete]

    void OnFinish(TransportationAirplane transportation, SpawnPos spawnPos)
    {
        // Same lane release for planes.
        switch (spawnPos)
        {
            case SpawnPos.Bottom:
                isBottomGroundAllowed = true;
                break;

            case SpawnPos.Top:
                isTopGroundAllowed = true;
                break;

            case SpawnPos.Air:
                isAirAllowed = true;
                break;
        }
    }

    [Obsolete]

    void OnTakeOff(TransportationAirplane transportation, SpawnPos spawnPos)
    {
        // Lifts the spawn block set when the plane was chosen.
        if (!isTransportationAllowed) isTransportationAllowed = true;
    }

    [Obsolete]

    public void OnHotAirBalloonFinish(object sender, EventArgs e)
    {
        // The balloon's finish frees the air lane for the next air spawn.
        isAirAllowed = true;
    }
    #endregion
}

public class MainMenuData
{
    public static Dictionary<CountryCategory, CountryDataModel> _CountryDictionary;

    /// <summary>
    /// The static constructor runs on first access, so Country.json is read once and shared by
    /// every MainMenuController.
    /// </summary>
    static MainMenuData()
    {
        _CountryDictionary = new Dictionary<CountryCategory, CountryDataModel>();
        InitCountryDictionary();
    }

    static void InitCountryDictionary()
    {
        TextAsset tmpData = ResourcesLoadingManager.Instance().LoadingDynaGameObject<TextAsset>(GameConfig.GameDataResource, "Country.json");
        List<CountryDataModel> tmpMainMenuData = new List<CountryDataModel>();
        // Json.NET maps each entry onto CountryDataModel by property name.
        tmpMainMenuData = JsonConvert.DeserializeObject<List<CountryDataModel>>(tmpData.text);

        foreach (CountryDataModel tempCountryDataModel in tmpMainMenuData)
        {
            // Enum.Parse throws if CountryID is not a CountryCategory name, and Dictionary.Add
            // throws if two entries share one ID.
            _CountryDictionary.Add((CountryCategory)Enum.Parse(typeof(CountryCategory), tempCountryDataModel.CountryID), tempCountryDataModel);
        }
    }
}

public class MainMenuDataModel
{
    public MainMenuDataModel()
    {
    }
}

/// <summary>
/// One record per entry in Country.json; MainMenuController reads the time offset, drive side and
/// vehicle list from it.
/// </summary>
public class CountryDataModel
{
    public CountryDataModel()
    {
    }

    // 國家類型
    public string CountryID { get; set; }
    // 時區
    public int CountryUTCTimeDifference { get; set; }
    // 使用交通工具物件
    public List<TransportationItem> SourceTransportationObjStrList { get; set; }
    // 道路情況
    public DriveDirection RoadDriveDirection { get; set; }

    // 首頁的背景物件
    public string RepresentTransportationStr { get; set; }
    public List<StreetObjItem> StreetObjItemList { get; set; }
    public List<LandMarkItem> LandMarkItemList { get; set; }
    public List<HotAirBalloonItem> SourceHotAirBalloonObjStrList { get; set; }
}

public class Country
{
    public Country()
    {
    }

    // 這個國家類型
    public string CountryStr { get; set; }
    // 道路情況
    public DriveDirection RoadDriveDirection { get; set; }

    // 首頁的背景物件
    public string RepresentTransportationStr { get; set; }
    public List<StreetObjItem> StreetObjItemList { get; set; }
    public List<LandMarkItem> LandMarkItemList { get; set; }

}

public class StreetObjItem
{
    public StreetObjItem()
    {
    }

    public string CurrentStreetObjStr { get; set; }
    public string PreviousStreetObjStr { get; set; }
}

public class LandMarkItem
{
    public LandMarkItem()
    {
    }

    public string NextLandMarkStr { get; set; }
    public string CurrentLandMarkStr { get; set; }
    public string PreviousLandMarkStr { get; set; }
    public string PrePreviousLandMarkStr { get; set; }
}

public class TransportationItem
{
    public TransportationItem()
    {
    }

    /// <summary>
    /// Prefab name under MainMenu/Prefab/Transportation/ in Resources.
    /// </summary>
    public string TransportationItemStr { get; set; }
}

public class HotAirBalloonItem
{
    public HotAirBalloonItem()
    {
    }

    // 這個國家熱氣球類型
    public string HotAirBalloonItemStr { get; set; }
}
