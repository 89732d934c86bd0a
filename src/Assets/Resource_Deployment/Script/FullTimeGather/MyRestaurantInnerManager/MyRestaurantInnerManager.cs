/*
 * Runs the inside of the restaurant scene. Awake registers the singleton, starts in cooking mode,
 * fires the furniture-setup event and then collects every Furniture in the scene. Start slides the
 * kitchen out, subscribes the role manager and each plate to ChangeModle, restores plate contents
 * from the server and spawns the assistant. One shared SwitchModle object holds the mode;
 * FoodModle updates it and broadcasts it to those subscribers. A plate opens the recipe menu
 * through Call_FoodMenu, and Close_FoodMenu then checks the choice and calls Create_Food, which
 * spawns the dish at the kitchen and sets kitchen.IsUse to block further cooking, toggles and
 * cashier moves.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;
using System.Linq;
using System;
using Stores;
using Assets.Resource.Common.Script.DataAccess.BearClient;

//開啟某道菜餚內容的事件類別
public class MyRestaurantInnerManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other scripts can reach this scene's manager; a second manager would
    /// overwrite it.
    /// </summary>
    public static MyRestaurantInnerManager instance;
    //------  EditInspector  ------//
    [Header("UI物件")]
    public UIObj UiObj;
    [Header("裝潢物件")]
    public RestaurantObj restaurantObj;
    [Header("傢俱物件的目標層")]
    public LayoutPos targetLayout;
    [Header("料理台")]
    public Kitchen_MRI kitchen;
    public AudioClip BGM;
    [Header("餐盤")]
    public MyRestaurantInnerFoodPlate[] FoodPlate;
    bool FoodEffect;
    //------------------------------------------//

    public Furniture[] AllFurniture;
    public UIManager_Event UiEvent;
    /// <summary>
    /// One object, shared with every ChangeModle subscriber. IsFoodModle true is kitchen mode with
    /// the store off; false is store-open mode, as set by the toggles and by the restore in
    /// Check_RestaurantTableFood.
    /// </summary>
    SwitchModle ModleData;
    public event EventHandler<SwitchModle> ChangeModle;
    public UnityEvent Init_Furniture; //初始化放傢俱的事件

    /// <summary>
    /// Set by Call_FoodMenu and read by Close_FoodMenu, so the menu must be opened through
    /// Call_FoodMenu before it is closed with a choice.
    /// </summary>
    int CurrentCallTableID; //記錄當前呼叫的盤子ID,因為叫陣列的角標會是0-n

    /// <summary>
    /// Create_Food sets IsUse to true, and this class never sets it back to false. Create_Pos is
    /// the parent of the spawned dish, FoodStep_Btn is handed to the dish's step watcher, and
    /// Kitchen_Main is the object Call_Cashier slides.
    /// </summary>
    [Serializable] public class Kitchen_MRI
    {
        public bool IsUse;
        public GameObject Create_Pos;
        public FoodStepButton FoodStep_Btn;
        public GameObject Kitchen_Main;
    }


    //所有UI物件
    [Serializable] public class UIObj
    {
        public GameObject UI_BG;
        public GameObject UI_FoodMenu;
        public RecipeNotepadController UI_FoodMenuCs; 
        public TextMeshProUGUI UI_Income;
        public Toggle StoreOpen;
        public Toggle StoreOff;
    }

    //所有裝潢物件
    [Serializable] public class RestaurantObj
    {
        public SpriteRenderer  Floor;
        public Image Cashier;

    }

    //所有放置的位置
    [Serializable] public class LayoutPos
    {
        public SpriteLayoutTools ChairGroups;
    }

    [Serializable] public class UIManager_Event
    {
        public UnityEvent  GoBack;
    }

    //------------   Instance   -------------//
    #region ◆【1.Instance 實體化】
    private void Awake()
    {
        CookingManager.KitchenNum = 0; //初始化放置的耶物件
        //------------  instance       ------------//
        instance = this;
        // ModleData is created here rather than in Start, so it exists before Start calls
        // FoodModle.
        ModleData = new SwitchModle();
        ModleData.IsFoodModle = true;
        //建立傢俱
        if (Init_Furniture != null)
            Init_Furniture.Invoke();
        //找出所有傢俱
        AllFurniture = FindObjectsOfType<Furniture>();

         //播放背景環境音
        SoundPlayer.PlayBGM(BGM);
    }

    /// <summary>
    /// Init_ChangeModle_Event must run before Check_RestaurantTableFood, because that method calls
    /// FoodModle, and the mode change only reaches handlers that are already subscribed.
    /// </summary>
    void Start()
    {
        //------------  Func ------------// 
        //叫出電子單機
        Call_Cashier(true);
        //初始化修改UI模式的事件系統
        Init_ChangeModle_Event();
        //監查有沒有餐點
        Check_RestaurantTableFood();
        //生成服務生+位置
        Create_Assistant();
    }
    #endregion


    #region ◆【2.Init初始化 】
    /// <summary>
    /// Relies on RoleManager_MRI.instance already being set. Each plate's TableID becomes its array
    /// index. Calling this again adds every handler a second time, so each would receive every
    /// change twice.
    /// </summary>
    public void Init_ChangeModle_Event()
    {
        //修改角色Controll的UI模式事件
        ChangeModle += RoleManager_MRI.instance.Get_ChangeModle;

        for (int i = 0; i < FoodPlate.Length; i++)
        {
            //修改餐盤Controll的UI模式事件
            ChangeModle += FoodPlate[i].Get_ChangeModle;
            FoodPlate[i].PlateInfo.TableID = i;
        }
    }
    #endregion

    #region ◆【3.檢查有沒有食物在檯面上】
    /// <summary>
    /// Each server entry's TableID indexes FoodPlate directly, so it must lie between 0 and
    /// FoodPlate.Length - 1. Unexpired dishes fill their plate and start its timer; expired ones
    /// fill the plate without a timer. The method then picks the store mode and reads the revenue
    /// per minute.
    /// </summary>
    public void Check_RestaurantTableFood()
    {
        var Data = new GetRestaurantTableFoodRequest();
        var Response = Assets.Resource.Common.Script.DataAccess.BearClient.BearClient.POST<GetRestaurantTableFoodRequest, GetRestaurantTableFoodResponse>(Data);
        if (Response.IsSuccess)
        {
            int Num = Response.RestaurantTableFoodList.Count; //總資料的數量
            // Starts as a single false entry, so an empty list still runs the mode loop below
            // once, which selects kitchen mode and turns StoreOff on.
            bool[] allplate = {false};

            if (Num > 0)
                allplate = new bool[Num];

            for (int i = 0; i < Num; i++)
            {
                var temp = Response.RestaurantTableFoodList[i];
                // A SellOutTime exactly equal to now matches neither branch, so that plate is left
                // untouched and its flag stays false.
                if (temp.SellOutTime.CompareTo(DateTime.Now) > 0)
                {
                    //尚未結束 大於現在時間
                    allplate[i] = true;
                    var MenuID = Response.RestaurantTableFoodList[i].RecipeID;
                    var TableID = Response.RestaurantTableFoodList[i].TableID;
                    FoodPlate[TableID].PlateInfo.RecipeID = MenuID;
                    FoodPlate[TableID].PlateInfo.Qty = Response.RestaurantTableFoodList[i].Qty;
                    FoodPlate[TableID].Qty = Response.RestaurantTableFoodList[i].Qty;
                    FoodPlate[TableID].PlateFood.sprite = ResourcesLoadingManager.Instance().LoadingDynaGameObject<Sprite>(GameConfig.FoofSpriteResource, MenuID);
                    StartCoroutine(FoodPlate[TableID].StartTimer());
                }
                else if (Response.RestaurantTableFoodList[i].SellOutTime.CompareTo(DateTime.Now) < 0)
                {
                    //該結束了卻沒領 小於現在時間
                    allplate[i] = false;
                    var MenuID = Response.RestaurantTableFoodList[i].RecipeID;
                    var TableID = Response.RestaurantTableFoodList[i].TableID;
                    FoodPlate[TableID].PlateInfo.RecipeID = MenuID;
                    FoodPlate[TableID].PlateInfo.Qty = Response.RestaurantTableFoodList[i].Qty;
                    FoodPlate[TableID].Qty = Response.RestaurantTableFoodList[i].Qty;
                    FoodPlate[TableID].PlateFood.sprite = ResourcesLoadingManager.Instance().LoadingDynaGameObject<Sprite>(GameConfig.FoofSpriteResource, MenuID);
                    // The plate gets its recipe, quantity and sprite but no timer; stage 2 is set
                    // instead.
                    FoodPlate[TableID].UIStage = 2;
                }
            }

            //預設是開啟營業
            foreach (bool IsTime in allplate)
            {
                if (IsTime)
                {
                    FoodModle(!IsTime);
                    UiObj.StoreOpen.isOn = true;
                    break;
                }
                else
                {
                    FoodModle(!IsTime);
                    UiObj.StoreOff.isOn = true;
                }
            }

            {
                // The request is sent empty; only RevenuePerMin is read from the reply.
                var Data_1 = new AddFoodToRestaurantTableRequest();
                var Response_1 = Assets.Resource.Common.Script.DataAccess.BearClient.BearClient.POST<AddFoodToRestaurantTableRequest, AddFoodToRestaurantTableResponse>(Data_1);
                if (Response_1.IsSuccess)
                {
                    Show_IncomeInfo(Response_1.RevenuePerMin);
                }
                else
                {
                    Debug.LogWarning(">>> 拿取[ AddFoodToRestaurantTable ]失敗");
                }    
            }
        }
        else
        {
            // On failure, no mode is chosen, so ModleData keeps IsFoodModle true from Awake.
            HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Alert", "TM_Reconnect");
            return;
        }
    }
    #endregion
    
    //顯示每分鐘收益
    public void Show_IncomeInfo(float Money)
    {
        
        // A zero or negative amount keeps the previous text and only logs. For example, 12.5
        // becomes "<size=+15>$ 12.5/</size> min.".
        if (UiObj.UI_Income != null && Money > 0)
        {
            UiObj.UI_Income.text ="<size=+15>$ " + Money.ToString() + "/</size> min.";
        }
        else{
            Debug.LogWarning(">>> 沒有引用顯示收益的文字元件 or 伺服器端收益為0");
        }
    }

    /// <summary>
    /// Loads the prefab named after the player's active assistant ID and spawns it at the fixed
    /// world position (0, 3.6, 0).
    /// </summary>
    public void Create_Assistant()
    {
        //生成出服務生
        string PlayerAssistantID = UnitySingleton<PlayerData>.Instance.Data_Assistant.ActiveAssistant.AssistantID;
        string AssistantPath = "MyRestaurant/Prefab/Assistant/SimpleAssistant_" + PlayerAssistantID;
        Vector3 pos = new Vector3(0f,3.6f,0f);
        GameObject Assistant = Instantiate(Resources.Load<GameObject>(AssistantPath), pos, Quaternion.identity);
        AssistantControl tempcs = Assistant.GetComponent<AssistantControl>();

    }

    /// <summary>
    /// Loads the chair prefab once, creates ChairCount copies under ChairGroups, then lays out the
    /// group. With a count of 0, the layout still runs on whatever children the group already has.
    /// </summary>
    public void Create_Chair()
    {
        //--------   生成餐廳的椅子   --------//
        int num = UnitySingleton<MyRestaurantDataLoader>.Instance.InnerRestaurantData.ChairCount;
        string ChairName = UnitySingleton<MyRestaurantDataLoader>.Instance.InnerRestaurantData.ChairType;
        string ChairPath = "MyRestaurant Inner/Prefab/Chair/" + ChairName;

        GameObject Chair = Resources.Load<GameObject>(ChairPath);

        for (int i = 0; i < num; i++)
        {
            GameObject CreateChair = Instantiate(Chair);
            //放置位置
            CreateChair.transform.SetParent(targetLayout.ChairGroups.transform);
        }
        // Called once, after all chairs are parented, so the layout sees the full set.
        targetLayout.ChairGroups.Inti_AutoLayout();
    }

    public void Create_Floor()
    {
        //生成地板
        string FloorName = UnitySingleton<MyRestaurantDataLoader>.Instance.InnerRestaurantData.FloorType;
        string FloorPath = "MyRestaurant Inner/Sprite/Floor/" + FloorName;
        // If no sprite exists at that path, Resources.Load returns null and the floor sprite is
        // cleared.
        restaurantObj.Floor.sprite = Resources.Load<Sprite>(FloorPath);
    }
    public void Create_Cashier()
    {
        //生成收銀台
        string CashierName = UnitySingleton<MyRestaurantDataLoader>.Instance.InnerRestaurantData.CashierType;
        // The name is used as both the folder and the file; for example, "Wood" gives
        // "MyRestaurant Inner/Sprite/Cashier/Wood/Wood".
        string CashierPath = "MyRestaurant Inner/Sprite/Cashier/" + CashierName +"/" + CashierName;
        restaurantObj.Cashier.sprite = Resources.Load<Sprite>(CashierPath);
    }


    //叫出收銀機,並————如果是true則開啟營業
    public void Call_Cashier(bool temp)
    {
        if (kitchen.IsUse)
        {
            HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Alert", "TM_KitchenIsUse");
            return;
        }


        if (!temp){
            var Data = new CheckRestaurantRevenueRequest();
            var Response = Assets.Resource.Common.Script.DataAccess.BearClient.BearClient.POST<CheckRestaurantRevenueRequest, CheckRestaurantRevenueResponse>(Data);

            // The coin sound, the money effect and the account refresh run whenever the check
            // succeeds, whatever the receive call returns.
            if (Response.IsSuccess){
                var Data_1 = new ReceiveRestaurantRevenueRequest();
                var Response_1 = Assets.Resource.Common.Script.DataAccess.BearClient.BearClient.POST<ReceiveRestaurantRevenueRequest, ReceiveRestaurantRevenueResponse>(Data_1);
                var Tools = GetComponent<ButtonTools>();
                //播放金幣聲音
                Tools.PlayCashSound();
                //生成金幣更新特效
                Tools.Get_MoneyEffect(UIManager.instance.UiInfo.Money.transform);
                UIManager.instance.UpdatePlayerAccount();//更新UIM類別的玩家資訊
            }
            //向上走出
            Item.MoveItem(this, kitchen.Kitchen_Main, new Vector3(0, 0, 0), () => { });
        }
        else{
            //向上走出
            Item.MoveItem(this, kitchen.Kitchen_Main, new Vector3(5.8f, 0, 0), () => { });
        }
         
    }
    #region <Toggle 事件 藉此切換不同模式>
    //Toggle事件模式
    public void Toggle_For_OpenStore()
    {
        //如果模式不是料理模式則不作用
        if (!ModleData.IsFoodModle)
            return;

        if (kitchen.IsUse)
        {
            HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Alert", "TM_KitchenIsUse");
            return;
        }

        //重置角色椅子的使用狀態
        int Stage5ChairCount = RoleManager_MRI.instance.RolePath_Stage_Chair.Count;
        for (int i = 0; i < Stage5ChairCount ; i++)
        { 
            RoleManager_MRI.instance.RolePath_Stage_Chair[i].IsUse = false;
        }

        if(!kitchen.IsUse && UiObj.StoreOpen.isOn)
            FoodModle(false);
    }

    /// <summary>
    /// A busy kitchen shows the hint even when kitchen mode is already active. Otherwise the mode
    /// switches back only from store mode while StoreOff is on.
    /// </summary>
    public void Toggle_For_Kitchen()
    {
        if (kitchen.IsUse)
        {
            HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Alert", "TM_KitchenIsUse");
            return;
        }

        if (!kitchen.IsUse && UiObj.StoreOff.isOn && !ModleData.IsFoodModle)
            FoodModle(true);
    }
    #endregion


    //呼喚料理模式的時候會叫用事件
    public void FoodModle(bool tempbool){

        ModleData.IsFoodModle = tempbool;

        if (ChangeModle != null)
            ChangeModle(this, ModleData);
    }

    #region 【料理菜單選單的處理】
    /// <summary>
    /// A plate that holds a recipe opens the notepad on that recipe. An empty plate instead passes
    /// every recipe already on the other plates. In both cases the menu then slides to the origin.
    /// </summary>
    public void Call_FoodMenu(int TableID)
    {
        CurrentCallTableID = TableID; //紀錄是哪個盤子呼叫目錄
        //先設置菜單,然後有料理ID就設置上去
        UiObj.UI_BG.SetActive(true);
      

        string SetFoodID = FoodPlate[TableID].PlateInfo.RecipeID;
        
        if (SetFoodID != null)
        {
            if (UiObj.UI_FoodMenuCs != null)
            {
                UiObj.UI_FoodMenuCs.InitRecipeNotepad(null,SetFoodID);
            }else{
                Debug.Log(">>> 沒有引用RecipeNotepadController");
            }
        }
        else
        {
            //抓出所有的料理目錄 以供料理人員用
            if (UiObj.UI_FoodMenuCs != null)
            {
                List<string> allfoodname = new List<string>();
                foreach(var temp in FoodPlate){
                    if(temp.PlateInfo.RecipeID != null){
                        allfoodname.Add(temp.PlateInfo.RecipeID);
                    }
                }

                UiObj.UI_FoodMenuCs.InitRecipeNotepad(allfoodname,null);
            }
        }

        
        Item.MoveItemUST(this, UiObj.UI_FoodMenu, Vector3.zero, () => { });

    }

    /// <summary>
    /// With nothing chosen, the menu slides to x 1080 and the background hides. Otherwise the
    /// method refreshes ingredients, takes the first chosen recipe, checks for duplicates and the
    /// quantity cap, then checks ingredients before cooking.
    /// </summary>
    public void Close_FoodMenu()
    {

       //沒有選擇料理的情況下直接關閉目錄
        if(RecipeNotepadController._CurrentRecipeIDList.Count <= 0){
            Item.MoveItem(this, UiObj.UI_FoodMenu, new Vector3(1080f, 0f, 0f), () => { UiObj.UI_BG.SetActive(false); });
            return;
        }


        //抓取最新的食材資料
        var ReqData = new GetIngredientDataRequest();
        var RspData = Assets.Resource.Common.Script.DataAccess.BearClient.BearClient.POST<GetIngredientDataRequest, GetIngredientDataResponse>(ReqData);
        // The cached ingredient list is replaced only on success; otherwise the previous list
        // stays.
        if (RspData != null && RspData.IsSuccess)
            UnitySingleton<PlayerData>.Instance.data_Ingredient = RspData.IngredientList;

        //料理想要的食材
        string TargetRecipeID = RecipeNotepadController._CurrentRecipeIDList[0];
        //查看有沒有重複[ 不行]
        for (int i = 0; i < FoodPlate.Length; i++)
        {
            if (FoodPlate[i].PlateInfo.RecipeID != null)
            {
                if (CurrentCallTableID != i && FoodPlate[i].PlateInfo.RecipeID.Equals(TargetRecipeID))
                {
                    HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Alert", "TM_PlateWarning");
                    return;
                }else if (FoodPlate[CurrentCallTableID].PlateInfo.Qty >= 5)
                {
                    //是否已經到達上限?
                    HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Alert", "TM_IsMax");
                    return;
                }
            }
        }

        //材料扣除
        if(Item.CheckIngredients(TargetRecipeID)){
             Create_Food(TargetRecipeID);
             Item.MoveItemUST(this, UiObj.UI_FoodMenu, new Vector3(1080f, 0f, 0f), () => { UiObj.UI_BG.SetActive(false); });
        }else{
             HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Alert", "TM_LoseIngredients");
        }
    }
    #endregion
    


    //創建料理方法 依照料理食材的字典
    public void Create_Food(string FoodID)
    {

        if (kitchen.IsUse)
        {
            HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Alert", "TM_KitchenIsUse");
            return;
        }


        List<string> foodlist = new List<string>();
        List<int> countlist = new List<int>();
        foreach(var tempfoodlist in GameData.MenuIngredientDictionary[FoodID].IngredientList){
            var allnum = foodlist.Where(c => c == tempfoodlist.IngredientID);
            if(allnum.Count() == 0){
                foodlist.Add(tempfoodlist.IngredientID);
                countlist.Add(tempfoodlist.Count);
            }
        }

        //要送出伺服端判斷食材
        {
            var DynReq = new SubPlayerIngredientsRequest();
            DynReq.DemandIngredientIDs = foodlist;
            DynReq.DemandQuantities = countlist;
            // The reply is not read; the dish is spawned whatever it says.
            var DynRsp = BearClient.POST<SubPlayerIngredientsRequest, SubPlayerEnergyResponse>(DynReq);  
        }

        //廚房特效
        kitchen.IsUse = true;

        GameObject FoodPrefab = ResourcesLoadingManager.Instance().LoadingDynaGameObject<GameObject>(GameConfig.FoodResource, FoodID);
        Sprite tempSprite = ResourcesLoadingManager.Instance().LoadingDynaGameObject<Sprite>(GameConfig.FoofSpriteResource, FoodID);
        // The loaded prefab reference is replaced by its instance, which is placed at Create_Pos
        // with zero local position and unit scale.
        FoodPrefab = Instantiate(FoodPrefab);
        FoodPrefab.transform.SetParent(kitchen.Create_Pos.transform);
        FoodPrefab.transform.localPosition = Vector3.zero;
        FoodPrefab.transform.localScale = Vector3.one;

        Food TempFood = FoodPrefab.GetComponent<Food>();
        TempFood.InitType = 1; //1 = RemoveOF   0 = Restaurant
        TempFood.Food_Sprite = tempSprite;
        TempFood.AddFoodStepStatusWatcher(kitchen.FoodStep_Btn);

    }
   
    //按鈕事件 回到上頁
    public void GoBack()
    {
        Action tempaction = () =>
        {
            if (UiEvent.GoBack != null)
                UiEvent.GoBack.Invoke();
        };

        //如果是料理模式要詢問
        if (ModleData.IsFoodModle)
        {
            HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Remind", "TM_ExitTips", "TM_OK", "TM_Cancel", tempaction);
        }
        else
        {
            tempaction();
        }

       
    }
}
