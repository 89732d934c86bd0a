/*
 * Builds the stage-select map and handles entry into the cooking stage. On Awake it counts the
 * stages for the current region, fetches the player's stage progress through BearClient, and
 * spawns one LevelControl button per stage under LevelParent. Each button opens either the confirm
 * panel or a locked-level hint. SelectLevel stores the chosen stage in the static
 * PlayerSelectLevel and gates the OK button on energy. GoToNextScenes then chains an overflow
 * check, a price refresh and an ingredient tally, and either has the server deduct the ingredients
 * and loads the Loading scene, or hands the shortfall and its cost to BadBusiness. The same
 * component also drives the landmark popup, the volume sliders, the purchase panel and the
 * refrigerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Resource.Common.Script.DataAccess.BearClient;
using Assets.Resource.Parameter;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Assets.Resource.Common.Script;
using System.Linq;
using TMPro;

public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// Cache for the instance getter, filled on first access from the scene object named
    /// "LevelManager".
    /// </summary>
    static LevelManager _instance;
    /// <summary>
    /// 場景切換用參數
    /// </summary>
    public static ObscuredInt PlayerSelectLevel;

    /// <summary>
    /// 等級數 => 決定要顯示的總等級數
    /// </summary>
    [Header("[數值設定]")]
    public int _LevelNum;

    /// <summary>
    /// 關卡數據資料
    /// </summary>
    [Header("[數據存取]")]
    public List<LevelData> levelData = new List<LevelData>();
    public List<string> UIList = new List<string>();
    /// <summary>
    /// Receives the shortfall cost, the missing items and their UI rows when the player lacks
    /// ingredients for the chosen stage.
    /// </summary>
    public BadBusinessmanManager BadBusiness;
    /// <summary>
    /// Reset to true at the start of each price-refresh callback and cleared by any ingredient
    /// shortfall; it decides between entering the stage and showing the BadBusiness panel.
    /// </summary>
    bool CanEnterStage = true;

    #region >>>機制功能

    /// <summary>
    /// 機制功能>>> 切換：啟用伺服器的關卡按鈕設定 >>> 會依據現有伺服器的資料來切換Button的造型
    /// </summary>
    [Tooltip("啟用伺服器的關卡按鈕設定 優先級：高")]
    public bool ServerModel;

    /// <summary>
    /// 機制功能>>> 切換：啟用本地的自動Button樣式設計 >>> 不依照伺服器回傳值，而是用10組Button做切換
    /// </summary>
    [Tooltip("啟用本地的自動Button樣式設計 優先級：低")]
    public bool AutoStyle;

    #endregion

    #region >>>語言切換事件機制

    /// <summary>
    /// Raised just before the Loading scene is loaded, on both the normal entry path and the
    /// delayed BadBusiness path.
    /// </summary>
    public event EventHandler Level_Event;
    public event EventHandler ChangeLanguage_Event;
    #endregion

    #region >>>圖標切換事件機制
    /// <summary>
    /// Raised by ChangeIconType, with the shared iconType instance as its argument.
    /// </summary>
    public event EventHandler<IconMode> ChangeIcon_Event;
    /// <summary>
    /// Created in Start with FoodMod set to LandMark, and advanced by ChangeIconType.
    /// </summary>
    IconMode iconType;
    #endregion

    /// <summary>
    /// Returns null when no object named "LevelManager" exists. The cache stays empty in that case,
    /// so later calls search the scene again.
    /// </summary>
    public static LevelManager instance
    {
        get
        {
            if (_instance == null)
            {
                if (GameObject.Find("LevelManager"))
                {
                    _instance = GameObject.Find("LevelManager").GetComponent<LevelManager>();
                    return _instance;


                }
                else
                {
                    return null;


                }
            }
            else
            {
                return _instance;


            }
        }
    }

    #region >>>玩家關卡數據的讀取

    /// <summary>
    /// Every read sends a GetPlayerStageData POST. For TW it returns the Stage of the last progress
    /// record, or 0 when there are none; every other region returns 0.
    /// </summary>
    public static ObscuredInt PlayerLatestLevel
    {
        get
        {
            GetPlayerStageDataRequest Request = new GetPlayerStageDataRequest();

            CountryCategory countryCategory = MainMenuController._CountryCategory;

            switch (countryCategory)
            {
                case CountryCategory.TW:
                    Request.Region = "TW";
                    GetPlayerStageDataResponse Response = BearClient.POST<GetPlayerStageDataRequest, GetPlayerStageDataResponse>(Request);
                    PlayerStageData data = new PlayerStageData();
                    if (Response.PlayerStageDataList.Count.Equals(0))
                    {
                        return 0;
                    }
                    else
                    {
                        data = Response.PlayerStageDataList.Last();
                        return (ObscuredInt)data.Stage;
                    }
                case CountryCategory.UK:
                    return 0;

                default:
                    return 0;

            }
        }
    }


    #endregion

    /// <summary>
    /// True when UIManager's UIListLog holds at least one entry.
    /// </summary>
    public bool IsSelect
    {
        get
        {
            if (UIManager.instance.UIListLog.Count > 0)
            {

                return true;
            }
            else
            {

                return false;
            }
        }
    }

    #region >>>數據

    /// <summary>
    /// Inspector references shared by the map, the confirm panel, the energy display and the sound
    /// settings.
    /// </summary>
    [System.Serializable]
    public struct Component
    {
        /// <summary>
        /// 關卡按鈕要生成的圖層物件
        /// </summary>
        [Tooltip("關卡按鈕要生成的圖層物件")]
        public GameObject LevelParent;
        public LevelControl LevelBtn;
        public GameObject CoverPhoto;
        public GameObject InfoCheck;
        public Button BtnOk;
        public Button BtnNO;
        public Slider Slider_BGM;
        public Slider Slider_SE;

        public Image ImageEnergy;
        public TextMeshProUGUI TextBlackBoardEnergy;
        /// <summary>
        /// 購買面板
        /// </summary>
        [Tooltip("購買面板")]
        public GameObject PurchasePanel;
        public GameObject RefrigeratorObj;
        public AudioClip BtnSound;
        public AudioClip CookingBGMSound;

    }

    /// <summary>
    /// 元件設定
    /// </summary>
    [Header("[元件設定]")]
    public Component ManagerObj;

    [System.Serializable]
    public class UIInfo
    {
        public TextMeshProUGUI Money;
        public TextMeshProUGUI Gem;
        public TextMeshProUGUI En;


    }
    /// <summary>
    /// UI顯示區域的資源集合
    /// </summary>
    [Header("[玩家資訊顯示]")]
    public UIInfo UiInfo;

    /// <summary>
    /// 地標資訊欄位集合
    /// </summary>
    [System.Serializable]
    public class LandMarkInfo
    {
        public GameObject TourMask;
        public GameObject TouristGuide;
        public Image Sprite;
        public TextMeshProUGUI Name;
        public TextMeshProUGUI Content;
    }
    [Header("[導覽控制]")]
    public LandMarkInfo landMarkInfo;

    /// <summary>
    /// 關卡數據參數集合
    /// </summary>
    [System.Serializable]
    public class LevelData
    {
        /// <summary>
        /// Set only from server progress, for stages the player has records for and for the stage
        /// after a three-star last record. It feeds LevelControl.LevelPass.
        /// </summary>
        public bool LevelEnabled;
        public Level_Type LevelType;
        public GameObject LevelBtn;
        public int LevelSpType;
        public int LevelNum;
        public int LevelStar;
        public Vector3 LevelPos;
        /// <summary>
        /// Copied from the stage data; it decides whether a click opens the confirm panel
        /// (SelectLevel) or only shows LevelCloseTips.
        /// </summary>
        public bool Open;
    }

    /// <summary>
    /// Copies position, type and special type from the stage entry for LV; the caller fills in
    /// LevelStar and Open. An LV missing from StagesDictionary throws KeyNotFoundException.
    /// </summary>
    private LevelData SetLevelData(int LV)
    {
        LevelData Level = new LevelData();
        Level.LevelNum = LV;
        Level.LevelPos.x = GameData.StagesDictionary[LV].PositionX;
        Level.LevelPos.y = GameData.StagesDictionary[LV].PositionY;
        Level.LevelType = (Level_Type)GameData.StagesDictionary[LV].Type;
        Level.LevelSpType = GameData.StagesDictionary[LV].SpecialType;
        return Level;
    }

    public int LevelNum
    {
        get
        {
            return _LevelNum;
        }
        // Assigning rebuilds levelData from scratch, reapplies server progress and spawns a fresh
        // set of buttons, so each assignment adds another full set under LevelParent.
        set
        {

            _LevelNum = value;

            // Rotating style index for AutoStyle, cycling through 0 to 4.
            int index = 0;
            string CountryArea = string.Empty;

            GetPlayerStageDataRequest Request = new GetPlayerStageDataRequest();

            levelData = new List<LevelData>();


            //這個國家類別是提供給接下來建立生成選關按鈕使用

            CountryCategory countryCategory = MainMenuController._CountryCategory;
            // UK maps to area "EN" but request region "UK". Any other category leaves both
            // CountryArea and Request.Region unset.
            switch (countryCategory)
            {
                case CountryCategory.TW:
                    CountryArea = "TW";
                    Request.Region = "TW";
                    break;
                case CountryCategory.UK:
                    CountryArea = "EN";
                    Request.Region = "UK";
                    break;
            }

            //玩家當前的關卡狀態
            GetPlayerStageDataResponse Response = BearClient.POST<GetPlayerStageDataRequest, GetPlayerStageDataResponse>(Request);

            //建立關卡數據
            if (ServerModel)
            {
                // levelData follows the dictionary's enumeration order. The progress step below
                // indexes it by Stage - 1, which assumes the region's stages are enumerated in
                // stage order starting at stage 1.
                foreach (KeyValuePair<int, Stage> item in GameData.StagesDictionary)
                {
                    if (item.Value.Area.Equals(CountryArea))
                    {
                        LevelData Level = new LevelData();
                        Level.LevelNum = item.Value.LV;
                        Level.LevelStar = item.Value.Star;
                        Level.LevelPos.x = item.Value.PositionX;
                        Level.LevelPos.y = item.Value.PositionY;
                        Level.LevelType = (Level_Type)item.Value.Type;
                        Level.LevelSpType = item.Value.SpecialType;
                        Level.Open = item.Value.Open;
                        levelData.Add(Level);

                    }
                }
            }
            else
            {
                foreach (KeyValuePair<int, Stage> item in GameData.StagesDictionary)
                {
                    if (item.Value.Area.Equals(CountryArea))
                    {
                        LevelData Level = SetLevelData(item.Key);
                        Level.LevelStar = item.Value.Star;
                        Level.Open = item.Value.Open;
                        levelData.Add(Level);
                    }
                }
            }




            #region **** 關卡資料建置 ****
            // Progress is applied only in ServerModel; the star total of all records becomes
            // StarCollect and triggers the achievement check.
            if (ServerModel)
            {
                if (Response.PlayerStageDataList.Count != 0)
                {
                    int TmpStarNumber = 0;
                    foreach (var item in Response.PlayerStageDataList)
                    {
                        // Stage numbers are 1-based, so Stage 3 writes levelData[2].
                        int TmpStageNumber = item.Stage - 1;
                        this.levelData[TmpStageNumber].LevelStar = item.Star;
                        this.levelData[TmpStageNumber].LevelEnabled = true;

                        TmpStarNumber += item.Star;
                    }
                    UnitySingleton<PlayerData>.Instance.PlayerAchievementData.StarCollect = TmpStarNumber;
                    UnitySingleton<PlayerData>.Instance.GetAchievementFinish(UnitySingleton<PlayerData>.Instance.PlayerAchievementData, "StarCollect", false);


                    var selectedNo = Response.PlayerStageDataList.Last();

                    // Unlocks the next stage only when the latest record has at least three stars.
                    // Example: a last record of Stage 4 with 3 stars enables levelData[4], which
                    // is stage 5. The Stage < Count test keeps the last stage from indexing past
                    // the list.
                    if (selectedNo.Star >= 3 && selectedNo.Stage < this.levelData.Count)
                    {
                        this.levelData[selectedNo.Stage].LevelEnabled = true;
                    }

                }
                else
                {
                    // With no progress only the first stage is enabled; this needs at least one
                    // region stage in levelData.
                    this.levelData[0].LevelEnabled = true;
                }





            }
            #endregion


            for (int i = 0; i < this._LevelNum; i++)
            {
                //>>> 必須依照美術造型設定數量，目前最多兩格為一群組
                GameObject level = Instantiate(this.ManagerObj.LevelBtn.gameObject);
                // SetParent keeps the world transform by default, so the local scale is reset to 1
                // afterwards to undo any parent scaling.
                level.transform.SetParent(this.ManagerObj.LevelParent.transform);
                level.transform.localScale = new Vector3(1f, 1f, 1f);


                LevelControl tempSet = level.GetComponent<LevelControl>();
                Button LevelBtn = level.GetComponent<Button>();


                // In AutoStyle the stage number is renumbered from the loop index. An enabled
                // stage with no special type gets the rotating style, a special type only logs,
                // and anything else is set to 上鎖.
                if (AutoStyle)
                {
                    //這是本地模式的額外設定！
                    levelData[i].LevelNum = i + 1;
                    if (levelData[i].LevelEnabled && levelData[i].LevelSpType.Equals(0))
                    {
                        tempSet.LevelType = (Level_Type)index;
                    }
                    else if (!levelData[i].LevelSpType.Equals(0))
                    {
                        switch (levelData[i].LevelSpType)
                        {
                            case 1:
                                level.name = "LEVEL_特殊1";

                                //建構之後開放自行設計按鈕造型，並啟用：AutoStyle，關閉：ServerModel
                                Debug.Log(">>> 預留更換特殊造型的Button樣式1");

                                break;
                            case 2:
                                level.name = "LEVEL_特殊2";

                                //建構之後開放自行設計按鈕造型，並啟用：AutoStyle，關閉：ServerModel
                                Debug.Log(">>> 預留更換特殊造型的Button樣式2");

                                break;
                        }

                    }
                    else
                    {
                        tempSet.LevelType = Level_Type.上鎖;
                    }



                    // Trace: index 3 becomes 4, and index 4 becomes 0, so the styles repeat every
                    // five buttons.
                    if (index > 3)
                    {
                        index = 0;
                    }
                    else
                    {
                        index++;
                    }
                }
                else
                {
                    // Without AutoStyle, the button takes the type built from the stage data.
                    tempSet.LevelType = levelData[i].LevelType;

                }

                // The name, LevelBtn back-reference and the LevelControl fields must be set before
                // InitButton below reads them.
                level.name = "LEVEL_" + levelData[i].LevelNum.ToString();
                levelData[i].LevelBtn = tempSet.gameObject;
                tempSet.LevelPass = levelData[i].LevelEnabled;
                tempSet.LevelNum = levelData[i].LevelNum;
                tempSet.LevelPos = levelData[i].LevelPos;
                tempSet.LevelStar = levelData[i].LevelStar;

                // tempSet is declared inside the loop, so each lambda captures its own button's
                // LevelControl and passes that button's LevelNum.
                if (levelData[i].Open)
                {
                    LevelBtn.onClick.AddListener(() =>
                    {
                        SelectLevel(tempSet.LevelNum);


                    });
                }
                else
                {
                    LevelBtn.onClick.AddListener(() =>
                    {
                        LevelCloseTips();


                    });
                }






                tempSet.InitButton();

                // i is 0-based while the recorded Stage is 1-based, so the cover photo lands on
                // the button after the latest record. Example: latest Stage 2 marks i = 2, button
                // "LEVEL_3"; no progress marks the first button. PlayerLatestLevel is read again,
                // with a new request, on every iteration.
                if (i.Equals((int)PlayerLatestLevel))
                {
                    GetPlayerDataRequest PlayerRequest = new GetPlayerDataRequest();
                    GetPlayerDataResponse PlayerResponse = BearClient.POST<GetPlayerDataRequest, GetPlayerDataResponse>(PlayerRequest);



                    // The cover is parented to the button's PhotoSort and reset to zero position
                    // and unit scale in that parent.
                    GameObject temp = Instantiate(this.ManagerObj.CoverPhoto);
                    temp.transform.SetParent(tempSet.LevelObj.PhotoSort.transform);
                    temp.transform.localPosition = Vector3.zero;
                    temp.transform.localScale = new Vector3(1, 1, 1);
                    LevelCoverPhoto Cover = temp.GetComponent<LevelCoverPhoto>();
                    Cover.Change_BG_Type();



                    // The headshot URL from GetPlayerData is loaded into the cover image by a
                    // coroutine on this component.
                    if (PlayerResponse.Headshot != null)
                    {
                        StartCoroutine(ResourcesLoadingManager.Instance().LoadImageFromURL(Cover.CoverPhoto, PlayerResponse.Headshot));
                    }
                    else
                    {
                        Debug.Log(">>> 該玩家沒有設置頭像");
                    }



                }
            }
        }
    }


    #endregion

    /// <summary>
    /// Building the map in Awake means the buttons and levelData exist before any Start method
    /// runs.
    /// </summary>
    private void Awake()
    {
        InitMap();
    }

    /// <summary>
    /// 地圖生成初始化
    /// </summary>
    private void InitMap()
    {
        // Initial OK binding; SelectLevel clears and rebinds it every time a stage is chosen.
        ManagerObj.BtnOk.onClick.AddListener(() =>
        {
            GoToNextScenes("Cooking");
        });


        ManagerObj.BtnNO.onClick.AddListener(() =>
        {
            UIManager.instance.UI_Close(ManagerObj.InfoCheck);

        });



        int index = 0;
        string CountryArea = string.Empty;
        levelData = new List<LevelData>();



        CountryCategory countryCategory = MainMenuController._CountryCategory;
        switch (countryCategory)
        {
            case CountryCategory.TW:
                CountryArea = "TW";
                break;
            case CountryCategory.UK:
                CountryArea = "EN";
                break;
        }

        //算出現有的總關卡數量
        for (int i = 0; i < GameData.StagesDictionary.Count; i++)
        {
            int Lv = i + 1;
            Stage Data = GameData.StagesDictionary[Lv];

            if (Data.Area.Equals(CountryArea))
            {
                index++;
            }

        }
        _LevelNum = index;

        // Going through the property rather than the field runs the setter, which builds the data
        // and the buttons.
        LevelNum = _LevelNum;
    }



    void Start()
    {
        iconType = new IconMode();

        iconType.FoodMod = Icon_Type.LandMark;
    }

    /// <summary>
    /// 選關模式
    /// </summary>
    /// <param name="tempint"></param>
    public void SelectLevel(int tempint)
    {
        // Twelve energy is the threshold. Below it the OK button is greyed and loses
        // raycastTarget, so clicks no longer reach it.
        PlayerSelectLevel = tempint;

        if (UnitySingleton<PlayerData>.Instance.Player_Energy >= 12)
        {
            ManagerObj.BtnOk.image.color = new Color(1, 1, 1);
            ManagerObj.TextBlackBoardEnergy.color = new Color(0.73f, 0.86f, 0.2f);
            
            ManagerObj.ImageEnergy.color = new Color(1, 1, 0);

            ManagerObj.BtnOk.image.raycastTarget = true;
        }
        else
        {
            ManagerObj.BtnOk.image.color = new Color(0.5f, 0.5f, 0.5f);
            ManagerObj.TextBlackBoardEnergy.color = new Color(1, 0, 0);
            ManagerObj.ImageEnergy.color = new Color(1, 0, 0);
            ManagerObj.BtnOk.image.raycastTarget = false;
        }


        UIManager.instance.UI_Open(ManagerObj.InfoCheck);

        // Clearing first keeps repeated selections from stacking several GoToNextScenes calls on
        // one click.
        ManagerObj.BtnOk.onClick.RemoveAllListeners();
        ManagerObj.BtnOk.onClick.AddListener(() =>
        {
            GoToNextScenes("Cooking");
        });
    }

    /// <summary>
    /// 關卡尚未開啟時的提示
    /// </summary>
    public void LevelCloseTips()
    {
        // Shows a normal hint frame built from the TM_Hint, TM_HintLevelTips and TM_OK keys.
        HintFrame.InstantiateFrame(HintFrameType.Normal,
          "TM_Hint",
          "TM_HintLevelTips",
          "TM_OK",
          null);
    }

    /// <summary>
    /// Lets other components set the entry flag directly; the next price-refresh callback resets it
    /// to true.
    /// </summary>
    public void SetEnterStage(bool canEnter)
    {
        CanEnterStage = canEnter;
    }

    /// <summary>
    /// Runs as a chain of callbacks. CheckOverflow calls the first lambda, which stops on overflow.
    /// Otherwise it tallies the stage's ingredients, then requests a price refresh whose callback
    /// compares the tally with the inventory.
    /// </summary>
    public void GoToNextScenes(string tempString)
    {
        System.Action refreshIngredientFinish = () =>
        {


            if (UnitySingleton<PlayerData>.Instance.IngredientOverflow)
            {
                // 過載中
                HintFrame.InstantiateFrame(HintFrameType.Long,
                    "TM_Alert",
                     "TM_IngredientOverflow",
                     null,
                     null);
            }
            else
            {
                Loading.NextScene = tempString;


                // Parallel lists, where entry i of the count list is the total needed of entry i
                // of the name list.
                List<string> IngredientNeedList_Name = new List<string>();
                List<int> IngredientNeedList_Count = new List<int>();




                //合計食材使用
                foreach (StageFoodMenuItem item in GameData.StagesDictionary[PlayerSelectLevel].StageFoodMenuItemList)
                {
                    foreach (Ingredient ing in GameData.MenuIngredientDictionary[item.FoodMenuItemID].IngredientList)
                    {
                        // Merges repeats across menu items. Example: two dishes each needing 2 of
                        // one ingredient give one entry with count 4.
                        var TempNames = from c in IngredientNeedList_Name where c == ing.IngredientID select c;
                        if (TempNames.Count() == 0)
                        {
                            IngredientNeedList_Name.Add(ing.IngredientID);
                            IngredientNeedList_Count.Add(ing.Count);
                        }
                        else
                        {
                            IngredientNeedList_Count[IngredientNeedList_Name.IndexOf(ing.IngredientID)] += ing.Count;
                        }
                    }
                }

                System.Action refreshIngredientPriceFinish = () =>
                {
                    CanEnterStage = true;
                    BadBusiness.SetOriginCountZero();
                    BadBusiness.SetIngredientInfoClear();

                    List<string> ItemList = new List<string>();
                    List<int> ItemAmountList = new List<int>();

                    //食材提示用
                    for (int i = 0; i < IngredientNeedList_Name.Count; i++)
                    {
                        // False when the ingredient is missing or at zero quantity; when it is
                        // present and covers the need, the loop skips to the next ingredient.
                        bool IngredienceInventoryCheck = true;

                        if (UnitySingleton<PlayerData>.Instance.dic_Ingredient.ContainsKey(IngredientNeedList_Name[i]))
                        {
                            if (UnitySingleton<PlayerData>.Instance.dic_Ingredient[IngredientNeedList_Name[i]].Qty.Equals(0))
                            {
                                IngredienceInventoryCheck = false;
                                CanEnterStage = false;
                            }
                        }
                        else
                        {
                            IngredienceInventoryCheck = false;
                            CanEnterStage = false;
                        }

                        if (IngredienceInventoryCheck)
                        {
                            if (UnitySingleton<PlayerData>.Instance.dic_Ingredient[IngredientNeedList_Name[i]].Qty >= IngredientNeedList_Count[i])
                            {
                                continue;
                            }
                        }

                        // Reaching this point means the ingredient is short, so entry is blocked.
                        CanEnterStage = false;

                        int price;

                        int AmountNeed;

                        if (UnitySingleton<PlayerData>.Instance.dic_Ingredient.ContainsKey(IngredientNeedList_Name[i]))
                        {
                            if (UnitySingleton<PlayerData>.Instance.dic_Ingredient[IngredientNeedList_Name[i]].Qty.Equals(0))
                            {
                                AmountNeed = IngredientNeedList_Count[i];
                                ItemList.Add(IngredientNeedList_Name[i]);
                                ItemAmountList.Add(AmountNeed);

                                IngredientPriceData _ipd = UnitySingleton<PlayerData>.Instance.dic_IngredientPrice[IngredientNeedList_Name[i]];
                                price = _ipd.Price * AmountNeed;
                                if (AmountNeed > 0)
                                {
                                    BadBusiness.AddOriginCount(price);
                                }
                            }
                            else
                            {
                                // Only the gap is bought. Example: need 5 and hold 2, so
                                // AmountNeed is 3 and the price is 3 times the unit price.
                                AmountNeed = IngredientNeedList_Count[i] - UnitySingleton<PlayerData>.Instance.dic_Ingredient[IngredientNeedList_Name[i]].Qty;
                                ItemList.Add(IngredientNeedList_Name[i]);
                                ItemAmountList.Add(AmountNeed);
                                price = AmountNeed * UnitySingleton<PlayerData>.Instance.dic_IngredientPrice[IngredientNeedList_Name[i]].Price;
                                BadBusiness.AddOriginCount(price);
                            }
                        }
                        else
                        {
                            AmountNeed = IngredientNeedList_Count[i];
                            ItemList.Add(IngredientNeedList_Name[i]);
                            ItemAmountList.Add(AmountNeed);

                            // A missing or zero-stock ingredient needs the full count. Both
                            // branches read dic_IngredientPrice, so an ingredient without a price
                            // entry throws here.
                            IngredientPriceData _ipd = UnitySingleton<PlayerData>.Instance.dic_IngredientPrice[IngredientNeedList_Name[i]];
                            price = _ipd.Price * AmountNeed;
                            if (AmountNeed > 0)
                            {
                                BadBusiness.AddOriginCount(price);
                            }
                        }
                        if (AmountNeed > 0)
                        {
                            // The UI row receives the full required count and the unit price, not
                            // AmountNeed.
                            BadBusiness.SetIngredientInfo_UI(IngredientNeedList_Name[i], IngredientNeedList_Count[i], UnitySingleton<PlayerData>.Instance.dic_IngredientPrice[IngredientNeedList_Name[i]].Price);
                        }


                    }

                    BadBusiness.SetItemList(ItemList, ItemAmountList);

                    if (CanEnterStage)
                    {
                        // The server deducts the whole tally; on failure it shows the
                        // TM_EnergyNotEnough hint and leaves the scene unchanged.
                        SubPlayerIngredientsRequest Request = new SubPlayerIngredientsRequest();
                        Request.DemandIngredientIDs = IngredientNeedList_Name;
                        Request.DemandQuantities = IngredientNeedList_Count;

                        SubPlayerIngredientsResponse Response = BearClient.POST<SubPlayerIngredientsRequest, SubPlayerIngredientsResponse>(Request);
                        if (!Response.IsSuccess)
                        {
                            HintFrame.InstantiateFrame(HintFrameType.Normal,
                            "TM_Alert",
                             "TM_EnergyNotEnough",
                             null,
                             null);
                            return;
                        }


                        //現在改成檢視餘額是否足夠，再進行扣除動作，但扣除後的結果不一定會讓玩家進來，但如果扣除成功者，能夠讓玩家再次遊玩
                        UnitySingleton<PlayerData>.Instance.SetPlayerEnergy(12);

                        if (Level_Event != null)
                        {
                            Level_Event(this, EventArgs.Empty);
                        }
                        Loading.NextScene = tempString;
                        SoundPlayer.ButtonSFX();
                        SoundPlayer.PlayBGM(ManagerObj.CookingBGMSound);
                        SceneManager.LoadScene("Loading");
                    }
                    else
                    {
                        // Found by hierarchy path each time; activating it shows the shortfall
                        // prepared in BadBusiness.
                        GameObject temporary = GameObject.Find("LevelManager/Canvas_UI/Info_BadBusiness");
                        if (!temporary.activeInHierarchy)
                        {
                            temporary.SetActive(true);
                        }
                    }
                };

                // The price refresh is started first, and its callback does the inventory
                // comparison.
                UnitySingleton<PlayerData>.Instance.RefreshIngredientPriceDataAsync(refreshIngredientPriceFinish);
                UnitySingleton<PlayerData>.Instance.RefreshIngredientDataAsync();
            }

        };

        UnitySingleton<PlayerData>.Instance.CheckOverflow(refreshIngredientFinish);
    }

    /// <summary>
    /// Enters Cooking after 3.5 seconds through WaitGoToNextScene.
    /// </summary>
    public void TempGoNextForBadBusiness()
    {
        StartCoroutine(WaitGoToNextScene(3.5f, "Cooking"));
    }

    /// <summary>
    /// Unlike GoToNextScenes, this path has no ingredient check or server deduction, and it passes
    /// 6 to SetPlayerEnergy instead of 12.
    /// </summary>
    public IEnumerator WaitGoToNextScene(float time, string tempString)
    {
        yield return new WaitForSeconds(time);
        
        UnitySingleton<PlayerData>.Instance.SetPlayerEnergy(6);

        if (Level_Event != null)
        {
            Level_Event(this, EventArgs.Empty);
        }
        Loading.NextScene = tempString;
        SoundPlayer.ButtonSFX();
        SoundPlayer.PlayBGM(ManagerObj.CookingBGMSound);
        SceneManager.LoadScene("Loading");
    }


    /// <summary>
    /// Goes through the Loading scene with NextScene set to MainMenu.
    /// </summary>
    public void GoToMainMenu()
    {
        SoundPlayer.PlayBGM(ManagerObj.CookingBGMSound);
        Loading.NextScene = "MainMenu";
        SceneManager.LoadScene("Loading");
    }




    /// <summary>
    /// Advances FoodMod by one with no wrap-around here; listeners receive the same shared IconMode
    /// instance.
    /// </summary>
    public void ChangeIconType()
    {
        iconType.FoodMod++;

        if (ChangeIcon_Event != null)
        {
            ChangeIcon_Event(this, iconType);
        }
    }

    /// <summary>
    /// The category is set before InitAwake so the controller's initialisation sees it.
    /// </summary>
    public void OpenPurchasePanel(PurchaseCategory purchaseCategory)
    {
        UIManager.instance.UI_Open(ManagerObj.PurchasePanel);

        PurchaseController controller = ManagerObj.PurchasePanel.GetComponent<PurchaseController>();
        controller.Main.PurchaseCategory = purchaseCategory;
        controller.InitAwake();
    }

    /// <summary>
    /// Starts the guide at 0.1 scale and hands Item.MoveItem a target scale of 1 with an empty
    /// callback, then fills the sprite, name and content from the event data.
    /// </summary>
    public void Get_OpenInfo(object sender, Info_For_LandMark e)
    {
        UIManager.instance.UI_Open(landMarkInfo.TourMask);
        landMarkInfo.TouristGuide.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
        Action moveCallBack = () =>
        {

        };
        Item.MoveItem(this, landMarkInfo.TouristGuide, Vector3.zero, new Vector3(1f, 1f, 1f), 0.1f, 0f, moveCallBack);


        landMarkInfo.Sprite.sprite = e.Sprite;
        landMarkInfo.Name.text = e.Name;
        landMarkInfo.Content.text = e.Content;

    }

    #region BGM與SE的修改
    /// <summary>
    /// Copies the slider value straight into SoundPlayer.Volume.
    /// </summary>
    public void SetBGMVolumnValue()
    {
        SoundPlayer.Volume = ManagerObj.Slider_BGM.value;
    }

    /// <summary>
    /// Copies the slider value straight into SoundPlayer.VolumeSFX.
    /// </summary>
    public void SetSEVolumnValue()
    {
        SoundPlayer.VolumeSFX = ManagerObj.Slider_SE.value;
    }
    #endregion

    /// <summary>
    /// The panel opens only in the recipe refresh callback; the ingredient refresh is started
    /// without a callback.
    /// </summary>
    public void OpenRefrigerator(){
        System.Action showAirstorageFinish = ()=>{
            UIManager.instance.UI_Open(ManagerObj.RefrigeratorObj);
        };
        UnitySingleton<PlayerData>.Instance.RefreshIngredientDataAsync();
        UnitySingleton<PlayerData>.Instance.RefreshRecipeDataAsync( showAirstorageFinish);
    }

}
