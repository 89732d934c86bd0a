/*
 * Runs a vending-machine store screen: it fills one scrolling panel per item category with item
 * tiles, pages through them, and upgrades the selected recipe or kitchenware through a server
 * request. Awake picks the Recipe category and calls InitializeStore. Its ClearStore coroutine
 * destroys the existing tiles, waits one frame, then builds the current panel with
 * SetStoreItemData, shows that category's info object and fires the info animations. A panel is
 * built only while it has no children, so switching categories reuses tiles until the next
 * ClearStore. A purchase runs DecideTransaction on the selection held in the static _StoreItemData
 * and _ItemStoreObj, plays a falling copy of the tile, and ends in ShowPurchaseHistory, which
 * shows the result text and releases the isTransacting lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Resource.Common.Script.DataAccess;
using Assets.Resource.Common.Script.DataAccess.BearClient;
using Assets.Resource.Common.Script.DataAccess.AD_Log;
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

//商販機控制
public class StoreController : MonoBehaviour
{
    //是否在新手教學==================================
    public static bool isTutorial = true;
    //==============================================
    [Header("[資料結構]")]
    public List<RecipeItemDataModel>         ResultRecipe = new List<RecipeItemDataModel>();
    public List<ApplianceItemDataModel>      ResultAppliance = new List<ApplianceItemDataModel>();
    /// <summary>
    /// Source for the Decoration panel; SetStoreItemData adds a tile for each entry, three times
    /// over.
    /// </summary>
    public List<DecorationItemDataModel>     ResultDecoration = new List<DecorationItemDataModel>();
    /// <summary>
    /// Source for the Card panel, also repeated three times when the panel is built.
    /// </summary>
    public List<CardItemDataModel>           ResultCard = new List<CardItemDataModel>();
    /// <summary>
    /// Source for the VIPMeals panel; entry 0 is also the template the obsolete VIP buy and upgrade
    /// paths reuse, so it must not be empty when they run.
    /// </summary>
    public List<VIPMealsItemDataModel>       ResultVIPMeals = new List<VIPMealsItemDataModel>();
    
    /// <summary>
    /// Filled with sample entries by InitializeStore on every call, so the entries accumulate if
    /// the store is initialized more than once.
    /// </summary>
    [HideInInspector] public List<StoreItemDataModel> Result_Recipe      = new List<StoreItemDataModel>();
    [HideInInspector] public List<StoreItemDataModel> Result_Appliance   = new List<StoreItemDataModel>();
    [HideInInspector] public List<StoreItemDataModel> Result_Decoration  = new List<StoreItemDataModel>();
    [HideInInspector] public List<StoreItemDataModel> Result_Card        = new List<StoreItemDataModel>();
    [HideInInspector] public List<StoreItemDataModel> Result_VIPMeals    = new List<StoreItemDataModel>();

    //測試用==========================================
    public List<Sprite>                      TestSpriteList = new List<Sprite>();
    //==============================================

    [Header("[販賣機物件]")]
    public GameObject           StoreUICanvasObj;                              public UnityEngine.GameObject[]    ScrollPanelArray;       
    /// <summary>
    /// StoreUIPanel is switched on while a scroll or a purchase animation runs, and off when it
    /// ends.
    /// </summary>
    public GameObject           StoreVMGlassObj;                               public UnityEngine.GameObject       StoreUIPanel;              
    public GameObject           TransactionPanel;                             
    
    public RectTransform        BuyAreaPos;
    public Animator             TransactBtnAni;
    /// <summary>
    /// Every animator in VendingMachineInfoAni gets the same display trigger in
    /// InitializeInfoPanel.
    /// </summary>
    public Animator[]           VendingMachineInfoAni;                         public Animator                    VMGlassesAni;
    public Animator             VMFallingAreaAni;                              public Animator                    ScrollPanelGroupAni;
    
    /// <summary>
    /// isTransacting is the re-entry lock for DecideTransaction; it is set there and released by
    /// ShowPurchaseHistory or by the category cases that do nothing.
    /// </summary>
    bool                        infoPanelDisplay;  
    public int[]                ScrollPanelItemCountArray;
    public Transform            StoreVMCenterPos;
    bool                        isTransacting;
    
    [Header("[測試用按鍵]")]
    public KeyCode              KeyCode = KeyCode.W;

    [Header("[商品類Item]")]
    public GameObject           ItemStore;                                              public static GameObject            _ItemStoreObj;            
    /// <summary>
    /// ClearStore copies the inspector object into the static _ItemSelectObj, and both category
    /// switches and page changes hide it.
    /// </summary>
    public GameObject           ItemSelectObj;                                          public static GameObject            _ItemSelectObj;           
    public GameObject           ItemStoreEffect;
    
    [Header("[商品類ItemData]")]
    public static StoreItemDataModel            _StoreItemData;         
    
    [Header("[各類商品設定值]")]
    public ItemSettingDataModel ItemSettingData;
    
    [Header("[商品瀏覽切換]")]
    public GameObject           BtnPrevious;            public GameObject      BtnNext;
    /// <summary>
    /// Index into ScrollPanelArray for the panel now shown; it holds the same number as
    /// currentItemCategory.
    /// </summary>
    int                         currentItemType;
    /// <summary>
    /// Read from the panel's AdjustScrollPanel after it is built; paging compares
    /// currentPanelHeight against it.
    /// </summary>
    float                       totalPanelHeight;           
    /// <summary>
    /// Vertical offset of the shown panel, in steps of 1240; it is reset to 0 whenever a category
    /// is selected.
    /// </summary>
    float                       currentPanelHeight;     
    /// <summary>
    /// Kept so a new page move can stop the one still running before it starts.
    /// </summary>
    Coroutine                   scrollPanelMoveCoroutine;
    
    [Header("[商品資訊面板]")]
    public StoreInfoPanel       StoreInfoPanel;
    /// <summary>
    /// The info image is cleared to no sprite in ClearStore.
    /// </summary>
    public Image                VendingMachineInfoItemImage;                            StoreItemCategory   storeItemType;      
    public static               Sprite              _VendingMachineInfoItemSprite;
    public static class _VendingMachineInfoItemData
    {
        /// <summary>
        /// Despite its name, CreateItemEffect assigns this value to transform.position, so it is
        /// used as a world position for the start of the fall effect.
        /// </summary>
        public static Vector3   _ItemAnchoredPos;
    }

    /// <summary>
    /// ClearStore resets this flag to false.
    /// </summary>
    public static bool _UpdateInfo;

    [Header("[交易資訊面板]")]
    public TextMeshProUGUI      ResultInfoText;
    
    [Header("[提示資訊面板]")]
    public HintPanelComponent   HintPanel;                                              [Serializable] public struct HintPanelComponent {public GameObject[] PanelObjArray;}
    /// <summary>
    /// The enum value also indexes ScrollPanelArray, StoreInfoPanel.InfoObjArray and
    /// HintPanel.PanelObjArray, so those arrays must be ordered by StoreItemCategory.
    /// </summary>
    StoreItemCategory           currentItemCategory;

    public AD_Log Store_AD_Log;


    /// <summary>
    /// Maximum star level per category, filled with fixed values by InitItemSetting.
    /// </summary>
    [HideInInspector]
    public struct ItemSettingDataModel
    {
        public int RecipeMaxStarLV;
        public int KitchenwareMaxStarLV;
        public int DecorationMaxStarLV;
        public int CardMaxStarLV;
        public int PropMaxStarLV;
    }


    /// <summary>
    /// Starts on the Recipe category; the id passed on is 0.
    /// </summary>
    private void Awake()
    {
        currentItemCategory = StoreItemCategory.Recipe;
        int id = 0;
        InitializeStore(id);
    }

    /// <summary>
    /// Starts the clearing coroutine first, then fills the sample lists in the same frame. The
    /// panel build in the lambda runs a frame later, after the old tiles are actually gone.
    /// </summary>
    public void InitializeStore(int countryType)
    {
        //初始設定=============================
        System.Action action = () =>    
        {
            // Builds the current category's panel, makes its info object visible and triggers the
            // info animations, in that order.
            SetStoreItemData((int)currentItemCategory);
            StoreInfoPanel.InfoObjArray[(int)currentItemCategory].SetActive(true);
            InitializeInfoPanel();
        };        
        // ClearStore shows the loading indicator until the action has finished.
        StartCoroutine(ClearStore(action));  
        
        //測試 ================================
        Result_Recipe.Add(new StoreItemDataModel
        {
            ItemType = StoreItemCategory.Recipe,
            ItemName = "蚵仔煎",
            ItemSprite = TestSpriteList[0],
            DiamondPrice   = 100,
            MoneyPrice = 1000,
            StoreItemStatus = StoreItemStatus.NotOwned
        });

        // Sample recipe prices rise by 100 diamonds and 500 money per entry; the last three
        // entries repeat one item with sprite index 4, so TestSpriteList needs at least five
        // sprites.
        Result_Recipe.Add(new StoreItemDataModel
        {
            ItemType = StoreItemCategory.Recipe,
            ItemName = "珍珠奶茶",
            ItemSprite = TestSpriteList[1],
            DiamondPrice   = 200,
            MoneyPrice = 1500,
            StoreItemStatus = StoreItemStatus.CanBeUpgraded
        });

        Result_Recipe.Add(new StoreItemDataModel
        {
            ItemType = StoreItemCategory.Recipe,
            ItemName = "擔仔麵",
            ItemSprite = TestSpriteList[2],
            DiamondPrice   = 300,
            MoneyPrice = 2000,
            StoreItemStatus = StoreItemStatus.AlreadyOwned
        });
        
        Result_Recipe.Add(new StoreItemDataModel
        {
            ItemType = StoreItemCategory.Recipe,
            ItemName = "鳳梨酥",
            ItemSprite = TestSpriteList[3],
            DiamondPrice   = 400,
            MoneyPrice = 2500,
            StoreItemStatus = StoreItemStatus.CanBeUpgraded
        });

        Result_Recipe.Add(new StoreItemDataModel
        {
            ItemType = StoreItemCategory.Recipe,
            ItemName = "大腸包小腸",
            ItemSprite = TestSpriteList[4],
            DiamondPrice   = 500,
            MoneyPrice = 3000,
            StoreItemStatus = StoreItemStatus.CanBeUpgraded
        });

        Result_Recipe.Add(new StoreItemDataModel
        {
            ItemType = StoreItemCategory.Recipe,
            ItemName = "大腸包小腸",
            ItemSprite = TestSpriteList[4],
            DiamondPrice   = 500,
            MoneyPrice = 3000,
            StoreItemStatus = StoreItemStatus.CanBeUpgraded
        });

        Result_Recipe.Add(new StoreItemDataModel
        {
            ItemType = StoreItemCategory.Recipe,
            ItemName = "大腸包小腸",
            ItemSprite = TestSpriteList[4],
            DiamondPrice   = 500,
            MoneyPrice = 3000,
            StoreItemStatus = StoreItemStatus.CanBeUpgraded
        });

        // Kitchenware samples carry no name and use sprites 0 to 4 at the same price steps as the
        // recipes.
        Result_Appliance.Add(new StoreItemDataModel
        {
            ItemType = StoreItemCategory.Kitchenware,
            ItemSprite = TestSpriteList[0],
            DiamondPrice   = 100,
            MoneyPrice = 1000,
            StoreItemStatus = StoreItemStatus.CanBeUpgraded
        });
        
        Result_Appliance.Add(new StoreItemDataModel
        {
            ItemType = StoreItemCategory.Kitchenware,
            ItemSprite = TestSpriteList[1],
            DiamondPrice   = 200,
            MoneyPrice = 1500,
            StoreItemStatus = StoreItemStatus.CanBeUpgraded
        });
        
        Result_Appliance.Add(new StoreItemDataModel
        {
            ItemType = StoreItemCategory.Kitchenware,
            ItemSprite = TestSpriteList[2],
            DiamondPrice   = 300,
            MoneyPrice = 2000,
            StoreItemStatus = StoreItemStatus.CanBeUpgraded
        });
        
        Result_Appliance.Add(new StoreItemDataModel
        {
            ItemType = StoreItemCategory.Kitchenware,
            ItemSprite = TestSpriteList[3],
            DiamondPrice   = 400,
            MoneyPrice = 2500,
            StoreItemStatus = StoreItemStatus.CanBeUpgraded
        });

        Result_Appliance.Add(new StoreItemDataModel
        {
            ItemType = StoreItemCategory.Kitchenware,
            ItemSprite = TestSpriteList[4],
            DiamondPrice   = 500,
            MoneyPrice = 3000,
            StoreItemStatus = StoreItemStatus.CanBeUpgraded
        });

        // Decoration, card and VIP samples follow the same price pattern starting at 100 diamonds
        // and 1000 money.
        Result_Decoration.Add(new StoreItemDataModel
        {
            ItemType = StoreItemCategory.Decoration,
            ItemSprite = TestSpriteList[0],
            DiamondPrice   = 100,
            MoneyPrice = 1000,
            StoreItemStatus = StoreItemStatus.CanBeUpgraded
        });
        
        Result_Decoration.Add(new StoreItemDataModel
        {
            ItemType = StoreItemCategory.Decoration,
            ItemSprite = TestSpriteList[1],
            DiamondPrice   = 200,
            MoneyPrice = 1500,
            StoreItemStatus = StoreItemStatus.CanBeUpgraded
        });
        
        Result_Decoration.Add(new StoreItemDataModel
        {
            ItemType = StoreItemCategory.Decoration,
            ItemSprite = TestSpriteList[2],
            DiamondPrice   = 300,
            MoneyPrice = 2000,
            StoreItemStatus = StoreItemStatus.CanBeUpgraded
        });
        
        Result_Card.Add(new StoreItemDataModel
        {
            ItemType = StoreItemCategory.Card,
            ItemSprite = TestSpriteList[0],
            DiamondPrice   = 100,
            MoneyPrice = 1000,
            StoreItemStatus = StoreItemStatus.CanBeUpgraded
        });
        
        Result_Card.Add(new StoreItemDataModel
        {
            ItemType = StoreItemCategory.Card,
            ItemSprite = TestSpriteList[1],
            DiamondPrice   = 200,
            MoneyPrice = 1500,
            StoreItemStatus = StoreItemStatus.CanBeUpgraded
        });
        
        Result_Card.Add(new StoreItemDataModel
        {
            ItemType = StoreItemCategory.Card,
            ItemSprite = TestSpriteList[2],
            DiamondPrice   = 300,
            MoneyPrice = 2000,
            StoreItemStatus = StoreItemStatus.CanBeUpgraded
        });

        Result_Card.Add(new StoreItemDataModel
        {
            ItemType = StoreItemCategory.Card,
            ItemSprite = TestSpriteList[3],
            DiamondPrice   = 400,
            MoneyPrice = 2500,
            StoreItemStatus = StoreItemStatus.CanBeUpgraded
        });

        Result_VIPMeals.Add(new StoreItemDataModel
        {
            ItemType = StoreItemCategory.VIPMeals,
            ItemSprite = TestSpriteList[0],
            DiamondPrice   = 100,
            MoneyPrice = 1000,
            StoreItemStatus = StoreItemStatus.CanBeUpgraded
        });
        
        //=================================
    }

    private void InitItemSetting()
    {
        // Recipe and kitchenware allow four stars, decoration five, and card and prop zero.
        ItemSettingData.RecipeMaxStarLV = 4;
        ItemSettingData.KitchenwareMaxStarLV = 4;
        ItemSettingData.DecorationMaxStarLV = 5;
        ItemSettingData.CardMaxStarLV = 0;
        ItemSettingData.PropMaxStarLV = 0;
    }

    /// <summary>
    /// Resets the store to an empty state, waits one frame so the destroys take effect, then runs
    /// act between the loading indicator's open and close.
    /// </summary>
    IEnumerator ClearStore(Action act)
    {
        ToolFunction.LoadingPaw_Open();
        
        // Hides any result message left from an earlier purchase.
        TransactionPanel.SetActive(false);
        
        _UpdateInfo = false;
        VendingMachineInfoItemImage.sprite = null;
        _ItemSelectObj = ItemSelectObj;
        _ItemSelectObj.SetActive(false);
        // Dropping the selection makes DecideTransaction ignore presses until a tile is chosen
        // again.
        _StoreItemData = null;
        // Counting up by childCount while destroying works because Destroy is deferred to the end
        // of the frame, so no child moves or disappears during the loop.
        foreach (var panel in ScrollPanelArray)
        {
            for (int i = 0; i < panel.transform.childCount; i++)
            {
                GameObject item = panel.transform.GetChild(i).gameObject;
                Destroy(item);
            }
        }
        
        // Without this wait the children would still exist, and SetStoreItemData would see
        // childCount above 0 and skip rebuilding the panel.
        yield return null;
        act.Invoke();
        
        ToolFunction.LoadingPaw_Close();
    }

    void Start()
    {
    }

    /// <summary>
    /// Fires the display trigger on every info animator and turns on the ad log component.
    /// </summary>
    public void InitializeInfoPanel()
    {    
        foreach (var ani in VendingMachineInfoAni)
        {
            ani.SetTrigger("TriggerInfoDisplay");
        }

        Store_AD_Log.enabled = true;
    }

    /// <summary>
    /// Shows the panel for itemType, scrolled back to the top. It creates tiles only when the panel
    /// is empty, then reads the panel height and updates the page buttons.
    /// </summary>
    public void SetStoreItemData(int itemType) 
    {
        // Hides the selection marker, since the old selection belongs to the previous category.
        _ItemSelectObj.SetActive(false);

        currentItemType = itemType;
            
        //歸零商品欄
        RectTransform  currentPanelRectTransform = ScrollPanelArray[currentItemType].GetComponent<RectTransform>();
        // Puts the panel back at y 0 to match currentPanelHeight of 0, so paging starts from the
        // first page.
        currentPanelRectTransform.anchoredPosition = new Vector2(currentPanelRectTransform.anchoredPosition.x, 0f);
        currentPanelHeight = 0;
        
        currentItemCategory = (StoreItemCategory)itemType;
        // Clears _StoreItemData and blanks the info panel for the new category.
        ClearInfoPanel(currentItemCategory);
        
        // An existing panel keeps its tiles; only ClearStore makes it rebuild.
        if(ScrollPanelArray[itemType].transform.childCount==0)
        {
            switch (itemType)
            {
                case (int)StoreItemCategory.Recipe:
                    
                    // With no recipe data the method returns here, so totalPanelHeight and the
                    // page buttons are not updated.
                    if (UnitySingleton<PlayerData>.Instance.Data_Recipe == null)
                    {
                        return;
                    }
                    foreach (var recipeItem in UnitySingleton<PlayerData>.Instance.Data_Recipe)
                    {
                        GameObject storeItem = Instantiate(ItemStore, new Vector2(0, 0), Quaternion.identity);
                        storeItem.transform.SetParent(ScrollPanelArray[itemType].transform, false);
                        
                        StoreItem ts = storeItem.GetComponent<StoreItem>();
                        ts.SetItemStatus(recipeItem);
                    }

                    // Recalculates the panel's height after all recipe tiles are added.
                    ScrollPanelArray[itemType].GetComponent<AdjustScrollPanel>().SetPanelHeight();
                
                    break;
                
                // Kitchenware tiles come from the player's kitchenware data with no null check,
                // unlike the recipe case.
                case (int)StoreItemCategory.Kitchenware:
                    
                    foreach (var kitchenwareItem in UnitySingleton<PlayerData>.Instance.Data_Kitchenware)
                    {
                        GameObject storeItem = Instantiate(ItemStore, new Vector2(0, 0), Quaternion.identity);
                        storeItem.transform.SetParent(ScrollPanelArray[itemType].transform, false);
                        StoreItem ts = storeItem.GetComponent<StoreItem>();
                        ts.SetItemStatus(kitchenwareItem);
                    }
                
                    ScrollPanelArray[itemType].GetComponent<AdjustScrollPanel>().SetPanelHeight();

                    break;
                
                case (int)StoreItemCategory.Decoration:

                    // Adds the decoration list three times, recalculating the height after each
                    // pass; 3 entries give 9 tiles.
                    for (int i = 0; i < 3; i++)
                    {
                        foreach (var storeItem in ResultDecoration)
                        {
                            GameObject item = Instantiate(ItemStore, new Vector2(0, 0), Quaternion.identity);
                            item.transform.SetParent(ScrollPanelArray[itemType].transform, false);
                            item.GetComponent<StoreItem>().SetItemStatus(storeItem);
                        }
                        ScrollPanelArray[itemType].GetComponent<AdjustScrollPanel>().SetPanelHeight();
                    }

                    break;
                
                case (int)StoreItemCategory.Card:
                    
                    for (int i = 0; i < 3; i++)
                    {
                        foreach (var storeItem in ResultCard)
                        {
                            GameObject item = Instantiate(ItemStore, new Vector2(0, 0), Quaternion.identity);
                            item.transform.SetParent(ScrollPanelArray[itemType].transform, false);
                            item.GetComponent<StoreItem>().SetItemStatus(storeItem);
                        }
                        ScrollPanelArray[itemType].GetComponent<AdjustScrollPanel>().SetPanelHeight();
                    }

                    break;
                
                case (int)StoreItemCategory.VIPMeals:
                    // VIPMeals adds a single pass and passes false as the second argument of
                    // SetItemStatus.
                    for (int i = 0; i < 1; i++)
                    {
                        foreach (var storeItem in ResultVIPMeals)
                        {
                            GameObject item = Instantiate(ItemStore, new Vector2(0, 0), Quaternion.identity);
                            item.transform.SetParent(ScrollPanelArray[itemType].transform, false);
                            item.GetComponent<StoreItem>().SetItemStatus(storeItem,false);
                        }
                        ScrollPanelArray[itemType].GetComponent<AdjustScrollPanel>().SetPanelHeight();
                    }
                    break;
            }
        }
        
        // The height read here is the one that the paging in ChangeScrollValue and
        // CheckBrowseBtnStatus uses.
        totalPanelHeight = ScrollPanelArray[itemType].GetComponent<AdjustScrollPanel>().GetPanelHeight();
        CheckBrowseBtnStatus();
    }
    
    /// <summary>
    /// Clears the selection and sends empty recipe or kitchenware data to the info panel; the other
    /// categories only clear the selection.
    /// </summary>
    void ClearInfoPanel(StoreItemCategory storeItemCategory)
    {
        _StoreItemData = null;
        switch (storeItemCategory)
        {
            case StoreItemCategory.Recipe:
                StoreInfoPanel._Instance.SetInfoPanelStatus(default(RecipeData));
                break;
            case StoreItemCategory.Kitchenware:
                KitchenwareData aa = new KitchenwareData();
                StoreInfoPanel._Instance.SetInfoPanelStatus(aa);
                break;
            case StoreItemCategory.Decoration:
                break;
            case StoreItemCategory.Card:
                break;
            case StoreItemCategory.VIPMeals:
                break;
        }
    }

    /// <summary>
    /// True only when both balances are known and each one covers its price. For example, 150
    /// diamonds and 900 money against costs of 100 and 1000 gives false, because the money is
    /// short.
    /// </summary>
    private bool CheckPlayerCash(ObscuredInt itemPriceD, ObscuredInt itemPriceM)
    {
        // Refreshes the player's balances before they are compared.
        UnitySingleton<PlayerData>.Instance.GetPlayerInfo();

        if (UnitySingleton<PlayerData>.Instance.Player_Diamond!=null&&UnitySingleton<PlayerData>.Instance.Player_Diamond >= itemPriceD &&
            UnitySingleton<PlayerData>.Instance.Player_Money != null && UnitySingleton<PlayerData>.Instance.Player_Money >= itemPriceM)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Upgrades the selected recipe or kitchenware. It looks up the player's entry and checks the
    /// balance and the next level, then animates and posts the upgrade. The lock is released by
    /// ShowPurchaseHistory, reached through the fall effect's finish or through the message branch.
    /// </summary>
    public void DecideTransaction()
    {
        // Ignores presses while a transaction is running or nothing is selected.
        if (isTransacting || _StoreItemData==null)
        {
            return;
        }
        // Set before the switch, so every path has to reach a release of the lock.
        isTransacting = true;
        
        TransactBtnAni.SetTrigger("TriggerTransacting");

        switch (currentItemCategory)
        {
            case StoreItemCategory.Recipe:

                List<RecipeData> recipeListCopy = UnitySingleton<PlayerData>.Instance.Data_Recipe;
                // Recipes are matched by ItemID; with no match FirstOrDefault yields the default
                // value.
                RecipeData recipeData = recipeListCopy.Where(A => A.RecipeID == _StoreItemData.ItemID).ToList().FirstOrDefault();

                // An entry without a RecipeID does nothing further in this case.
                if (recipeData.RecipeID != null)
                {
                    ObscuredInt nextCostD = (ObscuredInt)recipeData.NextLVCostD;       //price Diamond
                    ObscuredInt nextCostM = (ObscuredInt)recipeData.NextLVCostM;       //price Money
                    ObscuredBool IsNextLV = (ObscuredBool)recipeData.IsHasNextLV;      //Is Has NextLv
                    
                    // Both the balance check and an available next level are required; on failure
                    // the else branch reports which condition stopped the upgrade.
                    if (CheckPlayerCash(nextCostD, nextCostM) && IsNextLV)
                    {
                        // The fall effect starts before the request, so it plays whether or not
                        // the server accepts the upgrade.
                        CreateItemEffect();

                        // BearClient.POST returns the response directly, so the result is applied
                        // in this same call.
                        UpgradeRecipeRequest req = new UpgradeRecipeRequest();
                        req.RecipeID = _StoreItemData.ItemID;

                        //執行升級&購買 HTTP POST
                        UpgradeRecipeResponse resData
                            = BearClient.POST<UpgradeRecipeRequest, UpgradeRecipeResponse>(req);

                        if (resData != null)
                        {
                            // Only a successful response changes balances, the tile and the
                            // achievement counter; otherwise the effect still finishes and shows
                            // the default result text.
                            if (resData.IsSuccess)
                            {  
                                UnitySingleton<PlayerData>.Instance.Player_Diamond = resData.Diamond;
                                UnitySingleton<PlayerData>.Instance.Player_Money = resData.Money;
                                // Redraws the selected tile with the upgraded recipe the server
                                // returned.
                                _ItemStoreObj.GetComponent<StoreItem>().SetItemStatus(resData.Recipe, true);
                                // Counts the level-up, then asks PlayerData to check the
                                // RecipeLVUpTimes achievement.
                                UnitySingleton<PlayerData>.Instance.PlayerAchievementData.RecipeLVUpTimes += 1;
                                UnitySingleton<PlayerData>.Instance.GetAchievementFinish(UnitySingleton<PlayerData>.Instance.PlayerAchievementData,"RecipeLVUpTimes",false);
                            }
                        }
                    }
                    else
                    {
                        // A missing next level takes priority over a short balance when choosing
                        // the message.
                        if (!IsNextLV)
                        {
                            StartCoroutine(ShowPurchaseHistory("TM_IsMax"));
                        }
                        else
                        {
                            StartCoroutine(ShowPurchaseHistory("TM_CashNotEnough"));
                        }
                    }
                    
                }
                break;
            
            case StoreItemCategory.Kitchenware:

                List<KitchenwareData> addKitchenwaressCopy = UnitySingleton<PlayerData>.Instance.Data_Kitchenware;
                // Kitchenware is matched by ItemConfigID against ConfigKitchenwareID, not by
                // ItemID.
                KitchenwareData kitchenwareData = addKitchenwaressCopy.Where(A => A.ConfigKitchenwareID == _StoreItemData.ItemConfigID).ToList().FirstOrDefault();

                // A match is required here too; an entry whose Type is null leaves this case
                // without any action.
                if (kitchenwareData.Type != null)
                {
                    ObscuredInt nextCostD = (ObscuredInt)kitchenwareData.NextLVCostD; //price Diamond
                    ObscuredInt nextCostM = (ObscuredInt)kitchenwareData.NextLVCostM; //price Money
                    ObscuredBool IsNextLV = (ObscuredBool)kitchenwareData.IsHasNextLV;//is has next lv

                    if (CheckPlayerCash(nextCostD, nextCostM) && IsNextLV)
                    {
                        CreateItemEffect();

                        UpgradeKitchenwareRequest req = new UpgradeKitchenwareRequest();
                        req.ConfigKitchenwareID = _StoreItemData.ItemConfigID;
                        //執行升級&購買 HTTP POST
                        UpgradeKitchenwareResponse resData
                            = BearClient.POST<UpgradeKitchenwareRequest, UpgradeKitchenwareResponse>(req);
                            
                        if (resData != null)
                        {
                            if (resData.IsSuccess)
                            {
                                UnitySingleton<PlayerData>.Instance.Player_Diamond = resData.Diamond;
                                UnitySingleton<PlayerData>.Instance.Player_Money = resData.Money;
                                // Redraws the selected tile with the kitchenware the server
                                // returned, then counts the level-up for its achievement.
                                _ItemStoreObj.GetComponent<StoreItem>().SetItemStatus(resData.Kitchenware, true);
                                UnitySingleton<PlayerData>.Instance.PlayerAchievementData.KitchenwareLVUpTimes += 1;
                                UnitySingleton<PlayerData>.Instance.GetAchievementFinish(UnitySingleton<PlayerData>.Instance.PlayerAchievementData,"KitchenwareLVUpTimes",false);
                            }
                        }
                    }
                    else
                    {
                        if (!IsNextLV)
                        {
                            StartCoroutine(ShowPurchaseHistory("TM_IsMax"));
                        }
                        else
                        {
                            StartCoroutine(ShowPurchaseHistory("TM_CashNotEnough"));
                        }
                    }
                    
                }
                break;
            
            case StoreItemCategory.Decoration:
                // Decoration, Card and VIPMeals have no transaction, so the lock is released at
                // once.
                isTransacting = false;
                break;
            
            case StoreItemCategory.Card:
                isTransacting = false;
                break;
            
            case StoreItemCategory.VIPMeals:
                isTransacting = false;
                break;
        }
    }

    /// <summary>
    /// Clones the selected tile as a falling item on the machine glass, aimed at the buy area, and
    /// starts the glass falling animation. OnItemFallFinish continues the purchase flow.
    /// </summary>
    void CreateItemEffect()
    {
        Vector2 targetAnchoredPosition = new Vector2(BuyAreaPos.anchoredPosition.x, BuyAreaPos.anchoredPosition.y);

        // Clones the selected tile, so _ItemStoreObj must be set before a purchase.
        GameObject itemEffect = Instantiate(_ItemStoreObj, Vector3.zero, Quaternion.identity);
        itemEffect.AddComponent<StoreItemEffect>();
        StoreItemEffect storeItemEffect = itemEffect.GetComponent<StoreItemEffect>();
        // Subscribing before parenting means the finish callback is in place before the effect
        // starts moving.
        storeItemEffect.OnFinish += OnItemFallFinish;
        storeItemEffect.TargetAnchoredPosition = targetAnchoredPosition;
        
        // Parenting with false keeps local values; the next line then sets the world position
        // directly.
        itemEffect.transform.SetParent(StoreVMGlassObj.transform, false);
        itemEffect.transform.position = _VendingMachineInfoItemData._ItemAnchoredPos;

        // StoreUIPanel stays on until ShowPurchaseHistory turns it off.
        StoreUIPanel.SetActive(true);
        
        VMGlassesAni.SetBool("isFalling", true);
    }

    /// <summary>
    /// Stops the glass animation, shows the default purchase result, plays the falling-area
    /// animation and refreshes the account display when a UIManager exists.
    /// </summary>
    void OnItemFallFinish()
    {
        VMGlassesAni.SetBool("isFalling", false);
        StartCoroutine(ShowPurchaseHistory());
        VMFallingAreaAni.SetTrigger("TriggerStart");
        
        if (UIManager.instance != null)
        {
            UIManager.instance.UpdatePlayerAccount();
        }
    }

    /// <summary>
    /// After a 0.5 second wait, shows the result panel with the text stored under textID, then
    /// hides StoreUIPanel, releases isTransacting and returns the button to idle.
    /// </summary>
    IEnumerator ShowPurchaseHistory(string textID="TM_PurchaseResult")
    {
        //等待0.5秒
        yield return new WaitForSeconds(0.5f);//等待動畫播放
        TransactionPanel.SetActive(true);
          // The textID key must exist in GameData.GameTextList for the lookup to succeed.
          ResultInfoText.text = GameData.GameTextList[textID].Text;
        StoreUIPanel.SetActive(false);
        isTransacting = false;
        TransactBtnAni.SetTrigger("TriggerIdle");
    }
    
    /// <summary>
    /// Closes the store through UIManager, then deactivates this object.
    /// </summary>
    public void ExitStore()
    {
        CloseStore();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Opens the hint panel for the current category when its slot holds one.
    /// </summary>
    public void ShowHintPanel()
    {
        if (HintPanel.PanelObjArray[(int)currentItemCategory] != null)
        {
            HintPanel.PanelObjArray[(int)currentItemCategory].SetActive(true);
        }
    }
    
    /// <summary>
    /// With down true, the canvas starts 65 units above the machine center and bounces down to it
    /// over 1.5 seconds. With false, it bounces back up to 65 above.
    /// </summary>
    public void SetCanvasStoreUIStatus(bool down)
    {
        if (down)
        {
            StoreUICanvasObj.transform.position = StoreVMCenterPos.position + new Vector3(0, 65, 0);
            StoreUICanvasObj.GetComponent<EasingFunc>().Init(StoreVMCenterPos.position, 1.5f, EasingOption.Bounce);
            StoreUICanvasObj.GetComponent<EasingFunc>().DoDown();
        }

        else if (!down)
        {
            StoreUICanvasObj.GetComponent<EasingFunc>().Init(StoreVMCenterPos.position + new Vector3(0, 65, 0), 1.5f, EasingOption.Bounce);
            StoreUICanvasObj.GetComponent<EasingFunc>().DoUpAction();
        }
    }
    
    /// <summary>
    /// Moves the shown panel by one 1240-unit page. With a total of 3000, next works from 0 and
    /// from 1240 because both are below 1750, and stops at 2480. Previous goes back from 2480 to
    /// 1240 to 0, because both are above 1235.
    /// </summary>
    public void ChangeScrollValue(bool isNext)
    {
        // StoreUIPanel is turned off again when MoveToTargetPos reaches its target.
        StoreUIPanel.SetActive(true);
        _ItemSelectObj.SetActive(false);
        
        RectTransform  currentPanelRectTransform = ScrollPanelArray[currentItemType].GetComponent<RectTransform>();
        Vector2 targetPos;
        
        //current > total-1250 不顯示下一頁按鈕
        if (isNext && currentPanelHeight < totalPanelHeight -1250)
        {
            // Each next page raises the offset by 1240; the anchored y follows it, so content
            // moves up.
            currentPanelHeight += 1240;
            targetPos = new Vector2(currentPanelRectTransform.anchoredPosition.x, currentPanelHeight);

            // Stopping the running move first keeps two coroutines from driving the same panel.
            if (scrollPanelMoveCoroutine != null)
            {
                StopCoroutine(scrollPanelMoveCoroutine);
                scrollPanelMoveCoroutine = StartCoroutine(MoveToTargetPos(currentPanelRectTransform, targetPos));
            }
            else
            {
                scrollPanelMoveCoroutine = StartCoroutine(MoveToTargetPos(currentPanelRectTransform, targetPos));
            }
        }

        //current < 1235 不顯示上一頁按鈕
        else if (!isNext && currentPanelHeight > 1235)
        {
            // Each previous page lowers the offset by 1240 toward 0.
            currentPanelHeight -= 1240;
            targetPos = new Vector2(currentPanelRectTransform.anchoredPosition.x, currentPanelHeight);
            
            if (scrollPanelMoveCoroutine != null)
            {
                StopCoroutine(scrollPanelMoveCoroutine);
                scrollPanelMoveCoroutine = StartCoroutine(MoveToTargetPos(currentPanelRectTransform, targetPos));
            }
            else
            {
                scrollPanelMoveCoroutine = StartCoroutine(MoveToTargetPos(currentPanelRectTransform, targetPos));
            }
        }
            
        // Updates the buttons whether or not the panel moved.
        CheckBrowseBtnStatus();
    }
    
    /// <summary>
    /// Slides the panel at 1500 units per second until it reaches the target exactly; a 1240 page
    /// takes about 0.83 seconds.
    /// </summary>
    IEnumerator MoveToTargetPos(RectTransform panelRect, Vector2 targetPos)
    {
        while (panelRect.anchoredPosition != targetPos)
        {
            // MoveTowards never overshoots and lands exactly on the target, so the inequality
            // check ends the loop.
            panelRect.anchoredPosition = Vector2.MoveTowards(panelRect.anchoredPosition, targetPos, Time.deltaTime * 1500);
            yield return null;
        }
        StoreUIPanel.SetActive(false);
    }

    /// <summary>
    /// Shows both page buttons, then hides previous on the first page and next on the last, using
    /// the same thresholds as ChangeScrollValue.
    /// </summary>
    private void CheckBrowseBtnStatus()
    {   
        BtnPrevious.SetActive(true);
        BtnNext.SetActive(true);
        
        RectTransform  currentPanelRectTransform = ScrollPanelArray[currentItemType].GetComponent<RectTransform>();
        //顯示上一頁按鈕 (第二頁以後顯示)
        if (currentPanelHeight < 1235)
        {        
            // Offsets below 1235 mean the first page at 0, where there is nothing before it.
            BtnPrevious.SetActive(false);
        }
        //顯示下一頁按鈕  ( 不是最後一頁 & 總商品數大於初始可顯示數量 )
        if ((currentPanelHeight >= totalPanelHeight - 1250))
        {
            // With a total of 3000, next is hidden once the offset reaches 1750 or more, which is
            // 2480 after two pages.
            BtnNext.SetActive(false);
        }
    }

    /// <summary>
    /// Selects the first tile of the current panel, when it has one, through that tile's own send
    /// and select methods.
    /// </summary>
    [System.Obsolete]
    void DefaultSetting()
    {
        int itemType = (int)currentItemCategory;
        
        if (ScrollPanelArray[itemType].transform.childCount > 0)
        {
            StoreItem tItem = ScrollPanelArray[itemType].transform.GetChild(0).GetComponent<StoreItem>();
            tItem.SendItemToController(tItem.gameObject);
            tItem.GetSelectStatus();
            tItem.SendItemData();
        }
    }

    /// <summary>
    /// Reopening the store only replays the info animations and re-enables the ad log; the panels
    /// are not rebuilt.
    /// </summary>
    public void OpenStore()
    {
        InitializeInfoPanel();
    }

    public void CloseStore()
    {
        UIManager.instance.UI_Close(this.gameObject);
    }
    
    [System.Obsolete]
    public void DecideUpgrade()
    {
    }
    
    [System.Obsolete]
    public void DecideBuy()
    {
    }
    
    /// <summary>
    /// Only VIPMeals does anything: it upgrades the meal through PlayerData, then redraws item from
    /// entry 0 of ResultVIPMeals with the current VIP level and amount.
    /// </summary>
    [System.Obsolete]
    public void UpgradeStoreItem(GameObject item, StoreItemDataModel info)
    {
        switch (info.ItemType)
        {
            case StoreItemCategory.Recipe:
                break;

            case StoreItemCategory.Kitchenware:
                break;

            case StoreItemCategory.Decoration:

                break;
            case StoreItemCategory.Card:

                break;

            case StoreItemCategory.VIPMeals:
                UnitySingleton<PlayerData>.Instance.UpgradeVIPMealFun(2);
                VIPMealsItemDataModel tempVIPItem = new VIPMealsItemDataModel();

                //先抓到VIP大餐的原始數值(此處只需要icon圖，故不給予修改)
                tempVIPItem = ResultVIPMeals[0];
                //數值修改
                tempVIPItem.StarLV = (int)UnitySingleton<PlayerData>.Instance.VIPData.VIP_LV;
                // VIP_LV and VIP_Amount are cast to int before they are written to the entry.
                tempVIPItem.ItemAmount = (int)UnitySingleton<PlayerData>.Instance.VIPData.VIP_Amount;

                item.GetComponent<StoreItem>().SetItemStatus(tempVIPItem, true);
                break;
        }
    }

    /// <summary>
    /// Only VIPMeals does anything: it buys one meal through PlayerData, then redraws item the same
    /// way as the upgrade path.
    /// </summary>
    [System.Obsolete]
    public void BuyStoreItem(GameObject item, StoreItemDataModel info)
    {
        switch (info.ItemType)
        {
            case StoreItemCategory.Recipe:
                break;

            case StoreItemCategory.Kitchenware:
                break;

            case StoreItemCategory.Decoration:

                break;
            case StoreItemCategory.Card:

                break;

            case StoreItemCategory.VIPMeals:
                UnitySingleton<PlayerData>.Instance.BuyVIPMealFun(1);

                VIPMealsItemDataModel tempVIPItem = new VIPMealsItemDataModel();
                //先抓到VIP大餐的原始數值(此處只需要icon圖，故不給予修改)
                tempVIPItem = ResultVIPMeals[0];
                //數值修改
                tempVIPItem.StarLV = (int)UnitySingleton<PlayerData>.Instance.VIPData.VIP_LV;
                tempVIPItem.ItemAmount = (int)UnitySingleton<PlayerData>.Instance.VIPData.VIP_Amount;

                // Passing true here, like the upgrade path, sends the refreshed VIP values to the
                // tile.
                item.GetComponent<StoreItem>().SetItemStatus(tempVIPItem, true);
                break;
        }
    }
}
