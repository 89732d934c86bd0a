/*
 * Runs one serving plate on a restaurant table. The plate takes dragged food, stacks up to five
 * servings of one recipe, commits them to the server when the mode changes, counts down to a
 * server-given sell-out time and then waits to be collected. While food is dragged,
 * Get_FoodTips_Event enlarges the plate when a drop would be accepted. On release,
 * Get_FoodTipsOver_Event uses CheckRange and CheckOtherPlate to decide whether to store the food
 * and move to stage 1. Get_ChangeModle then turns stage 1 into a server update plus the StartTimer
 * coroutine, which moves through stage 3 to stage 2, and Get_FoodMoney resets the plate to stage
 * 0. Awake must run before any handler, because the handlers read PlateInfo and the flags that the
 * UIStage setter keeps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;
using Assets.Resource.Common.Script.DataAccess.BearClient;

public class MyRestaurantInnerFoodPlate : MonoBehaviour
{
    #region -----Enum-----
    #endregion

    #region -----Class-----
    /// <summary>
    /// Inspector-assigned callbacks; Init_BtnOnClickEvent wires them to the food and money buttons.
    /// </summary>
    [Serializable]
    public class CustomUnityAEvent {
        public UnityEvent PlateFoodCreate;
        public UnityEvent PlateMoneyGet;
    }

    /// <summary>
    /// Plate state sent to the server. Get_FoodMoney keeps TableID across resets, and a null
    /// RecipeID marks the plate as empty for CheckOtherPlate.
    /// </summary>
    public class PlateData {
        public int TableID;
        public string RecipeID;
        public int Qty;
    }
    #endregion

    #region -----Variable-----
    // 隱藏參數
    #region -----Private-----

    #region -----SerializeField-----
    [SerializeField]
    private int _UIStage; //[0.空、1.放置中、2.等待回收、3.計時中]
    /// <summary>
    /// When true, both drag handlers return at once. Stages 2 and 3 set it, as does the fifth
    /// serving placed on the plate; stage 0 clears it.
    /// </summary>
    [SerializeField]
    private bool IsLock; // 鎖定不可上菜
    /// <summary>
    /// Chooses between the empty-plate and the stacking branch in both drag handlers.
    /// </summary>
    [SerializeField]
    private bool IsUse; // 有放置資料
    #endregion

    #endregion

    #region -----Public-----
    public PlateData PlateInfo;
    [Header("2D Obj")]
    public SpriteRenderer PlateFood; //盤中菜色
    [Header("UI")]
    public Button PlateFoodBtn; //食物放置Btn
    public GameObject PlateAdd;//添加圖標
    public Image PlateTimeMain;//計時器主畫面
    /// <summary>
    /// Found lazily in the UIStage setter as the first child of PlateTimeMain.
    /// </summary>
    private TextMeshProUGUI PlateTime;// 剩餘時間(秒)
    public Button PlateMoneyBtn;//收取鈔票Btn
    private TextMeshProUGUI PlateMoney;// 收取鈔票
    public TextMeshProUGUI PlateNumText;// 數量
    /// <summary>
    /// Backing field for Qty; after each increment the handlers copy it into PlateInfo.Qty so the
    /// server update sees the same count.
    /// </summary>
    private int _Qty;

    [Header("Function")]
    public CustomUnityAEvent customUnityEvent;
    /// <summary>
    /// Filled by Serve_SellOutTime; StartTimer counts down to it.
    /// </summary>
    public DateTime SellOutTime;
    private TimeSpan TimeFormat;
    /// <summary>
    /// Last mode received; Get_FoodMoney uses it to decide whether to show the food button after a
    /// reset.
    /// </summary>
    private SwitchModle ModleInfo;// 暫存模式資訊
    #endregion

    // 外部呼叫參數
    #region -----Get、Set-----
    public int UIStage {
        get {
            return this._UIStage;
        }
        // The text children are looked up here because Awake sets stage 0 before anything else
        // runs, so PlateTimeMain and PlateMoneyBtn each need a TextMeshProUGUI as their first
        // child. Out-of-range values are clamped, so 5 becomes stage 3 and -1 becomes stage 0.
        set {
            if (PlateTime == null) {
                PlateTime = PlateTimeMain.transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>();
            }

            if (PlateMoney == null) {
                PlateMoney = PlateMoneyBtn.transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>();
            }

            this._UIStage = value;
            this._UIStage = Mathf.Clamp(this._UIStage, 0, 3);
            switch (this._UIStage) {
                // Assigning Qty = 0 writes "X0", and the empty-string assignment below then blanks
                // the count.
                case 0: // 空
                    this.IsLock = false;
                    this.IsUse = false;
                    this.Qty = 0;
                    this.PlateFood.sprite = null;
                    this.PlateFoodBtn.interactable = true;
                    this.PlateAdd.SetActive(true);
                    this.PlateTimeMain.gameObject.SetActive(false);
                    this.PlateMoneyBtn.gameObject.SetActive(false);
                    this.PlateNumText.gameObject.SetActive(true);
                    this.PlateNumText.text = string.Empty;
                    this.transform.localScale = new Vector3(0.8f, 1f, 1f);
                    break;
                // IsLock and the button's interactable state are left as they are, so a lock set
                // by the fifth serving survives this stage.
                case 1: // 放置中 - 等待倒數窗口
                    this.IsUse = true;
                    this.PlateAdd.SetActive(true);
                    this.PlateTimeMain.gameObject.SetActive(false);
                    this.PlateNumText.gameObject.SetActive(true);
                    this.transform.localScale = new Vector3(0.8f, 1f, 1f);
                    break;
                // Shows the collect button with localized text; pressing it fires PlateMoneyGet.
                case 2: // 等待回收
                    this.IsLock = true;
                    this.IsUse = true;
                    this.PlateFoodBtn.interactable = false;
                    this.PlateAdd.SetActive(false);
                    this.PlateTimeMain.gameObject.SetActive(false);
                    this.PlateMoneyBtn.gameObject.SetActive(true);
                    this.PlateNumText.gameObject.SetActive(true);
                    this.PlateMoney.text = GameData.GameTextList["TM_Sort"].Text;
                    this.transform.localScale = new Vector3(0.8f, 1f, 1f);
                    break;
                // IsUse is not changed, so the plate keeps its recipe data while the countdown
                // runs.
                case 3: // 倒數中
                    this.IsLock = true;
                    this.PlateFoodBtn.interactable = false;
                    this.PlateAdd.SetActive(false);
                    this.PlateTimeMain.gameObject.SetActive(true);
                    this.PlateMoneyBtn.gameObject.SetActive(false);
                    this.PlateNumText.gameObject.SetActive(true);
                    this.transform.localScale = new Vector3(0.8f, 1f, 1f);
                    break;
            }
        }
    }

    /// <summary>
    /// The value is stored even when the text is missing; otherwise it is shown with a prefix, for
    /// example 3 appears as "X3".
    /// </summary>
    public int Qty {
        get {
            return this._Qty;
        }
        set {
            this._Qty = value;
            if (this.PlateNumText == null) {
                Debug.LogWarning(">>> 沒有引用PlateNumText");
                return;
            }
            this.PlateNumText.text = "X" + this._Qty;
        }
    }
    #endregion
    #endregion

    #region -----Unity-----
    /// <summary>
    /// Creates PlateInfo and ModleInfo before the stage-0 setter and the handlers touch them.
    /// </summary>
    public void Awake() {
        this.PlateInfo = new PlateData();
        this.ModleInfo = new SwitchModle();
        this.UIStage = 0;
    }

    public void Start() {
        this.Init_BtnOnClickEvent();
    }
    #endregion

    #region -----Custom-----
    /// <summary>
    /// 按鈕監聽設置
    /// </summary>
    public void Init_BtnOnClickEvent() {
        // A listener is added only when its event is not null. The food button ignores clicks once
        // PlateInfo.Qty reaches 5.
        if (this.customUnityEvent.PlateFoodCreate != null) {
            this.PlateFoodBtn.onClick.AddListener(() => {
                if (this.PlateInfo.Qty < 5) {
                    this.customUnityEvent.PlateFoodCreate.Invoke();
                }
                else {
                    Debug.Log(">>> 已達上限");
                }
            });
        }

        if (this.customUnityEvent.PlateMoneyGet != null) {
            this.PlateMoneyBtn.onClick.AddListener(() => {
                this.customUnityEvent.PlateMoneyGet.Invoke();
            });
        }
    }

    /// <summary>
    /// 偵測上菜位置是否處於功能區
    /// </summary>
    /// <param name="FoodPos">上菜座標</param>
    /// <returns></returns>
    private bool CheckRange(Vector3 FoodPos) {
        // Accepts positions within 0.3 horizontally (inclusive) and strictly between 0.3 below and
        // 1 above the plate. For example, with the plate at (1, 2), food at (1.2, 2.5) gives 0.2 ≤
        // 0.3 and 1.7 < 2.5 < 3.0, so the result is true; food at y 1.6 gives false.
        float Btn_X = FoodPos.x;
        float Plate_X = Mathf.Abs(Btn_X - this.transform.position.x);
        float Btn_Y = FoodPos.y;
        // Debug.DrawLine only draws in the Unity editor's Scene view.
        Debug.DrawLine(this.transform.position, FoodPos, Color.green);
        if (Plate_X <= 0.3f) {
            if (Btn_Y > this.transform.position.y - 0.3) {
                if (Btn_Y < this.transform.position.y + 1f) {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 檢查是否放置在相同餐盤
    /// </summary>
    /// <param name="e"></param>
    /// <returns></returns>
    private bool CheckOtherPlate(ServeModel_Data_EventArgs e) {
        // Skips the FoodPlate entry whose index equals this plate's TableID, as well as empty
        // plates. The first other plate holding the same recipe name shows the warning and returns
        // true.
        int Lenth = MyRestaurantInnerManager.instance.FoodPlate.Length;
        for (int i = 0; i < Lenth; i++) {
            if (i == this.PlateInfo.TableID) { continue; }
            if (MyRestaurantInnerManager.instance.FoodPlate[i].PlateInfo.RecipeID == null) { continue; }
            if (MyRestaurantInnerManager.instance.FoodPlate[i].PlateInfo.RecipeID.Equals(e.FoodSprite.name)) {
                HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Alert", "TM_PlateWarning", null, null);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 打印TextMeshProUGUI 的時間狀態
    /// </summary>
    /// <param name="time"></param>
    /// <param name="show"></param>
    public void ShowTime(DateTime time, TextMeshProUGUI show) {
        if (show == null) {
            Debug.Log(">>> 參數沒有設置TextMeshProUGUI");
            return;
        }

        // Remaining time is taken from SellOutTime minus now, using only the hour, minute and
        // second parts. For example, 1 day 2 h 3 min 4 s shows as "02:03:04".
        this.TimeFormat = this.SellOutTime.Subtract(DateTime.Now);
        string LastTime = string.Format("{0:00}:{1:00}:{2:00}", TimeFormat.Hours, TimeFormat.Minutes, TimeFormat.Seconds);
        show.text = LastTime;
    }

    /// <summary>
    /// 計時器
    /// </summary>
    public IEnumerator StartTimer() {
        // The sell-out time is fetched before stage 3 is entered. If it is already past, the loop
        // never runs and the plate goes straight to stage 2.
        this.Serve_SellOutTime();
        this.UIStage = 3;
        while (this.SellOutTime.CompareTo(DateTime.Now) > 0) {
            this.ShowTime(this.SellOutTime, this.PlateTime);
            // Redraws the countdown once per frame until SellOutTime passes.
            yield return new WaitForEndOfFrame();
        }

        this.UIStage = 2;
        Debug.Log(">>> 該道菜色效果時間已過，請重新上菜");
    }

    /// <summary>
    /// 回收
    /// </summary>
    public void Get_FoodMoney() {
        // Keeps only TableID, so RecipeID becomes null and Qty 0, which makes the plate count as
        // empty for other plates.
        this.PlateInfo = new PlateData { TableID = this.PlateInfo.TableID };
        Debug.Log(">>> 初始化PlateInfo 資訊");
        this.UIStage = 0;
        this.PlateFoodBtn.gameObject.SetActive(this.ModleInfo.IsFoodModle);
    }
    #endregion

    #region -----Event-----
    /// <summary>
    /// 切換模式訂閱事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void Get_ChangeModle(object sender, SwitchModle e) {
        // In stage 1 the pending food is committed: the sprite goes from half to full opacity, the
        // data is posted, and the timer starts. In stages 2 and 3 only the mode is stored.
        this.ModleInfo = e;//取得狀態
        switch (this.UIStage) {
            case 1: // 放置食物階段
                this.PlateFoodBtn.gameObject.SetActive(true);
                this.UIStage = 3;
                this.PlateFood.color = Color.white;
                this.Update_FoodPlateData();
                Debug.Log(">>> 資料更新至後台");
                this.StartCoroutine(this.StartTimer());
                break;
            case 0:  // 空盤階段 
                this.PlateFoodBtn.gameObject.SetActive(e.IsFoodModle);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 獲取上菜提示訂閱事件[Down]
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void Get_FoodTips_Event(object sender, ServeModel_Data_EventArgs e) {
        // PlateAdd stays hidden while dragging. A y scale of 1.2 highlights the plate when
        // releasing there would be accepted.
        if (this.IsLock == true) { return; }
        this.PlateAdd.SetActive(false);
        if (this.IsUse == false) { // 沒有資料
            if (this.CheckRange(e.FoodPos)) {
                this.transform.localScale = new Vector3(0.8f, 1.2f, 1f);
            }
            else {
                this.transform.localScale = new Vector3(0.8f, 1f, 1f);
            }
        }
        else {
            if (this.CheckRange(e.FoodPos)) {
                // A plate that already holds food accepts only the same recipe while it has fewer
                // than 5 servings.
                if((this.PlateInfo.RecipeID.Equals(e.FoodSprite.name)) && (this.PlateInfo.Qty < 5)) {
                    this.transform.localScale = new Vector3(0.8f, 1.2f, 1f);
                }
                else {
                    this.transform.localScale = new Vector3(0.8f, 1f, 1f);
                }
            }
            else {
                this.transform.localScale = new Vector3(0.8f, 1f, 1f);
            }
        }
    }

    /// <summary>
    /// 獲取上菜提示訂閱事件[Up]
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void Get_FoodTipsOver_Event(object sender, ServeModel_Data_EventArgs e) {
        if (this.IsLock == true) { return; }
        if (this.IsUse == false) { // 沒有資料
            if (this.CheckRange(e.FoodPos)) { // 放置中
                // A recipe already on another plate aborts before any state changes.
                if (this.CheckOtherPlate(e)) { // 與相同Plate相撞回推
                    return;
                }

                // Stage 1 is set before the sprite is assigned. The half-transparent colour marks
                // food that is not yet sent to the server.
                this.UIStage = 1;
                Debug.Log(">>> 資料暫存階段");
                this.PlateFood.sprite = e.FoodSprite;
                this.PlateFood.color = new Color(1f, 1f, 1f, 0.5f);
                this.PlateInfo.RecipeID = e.FoodSprite.name;
                this.Qty += 1;
                this.PlateInfo.Qty = this.Qty;

                if (MyRestaurantInnerManager.instance != null) {
                    // Clears the kitchen's busy flag once the food has been taken.
                    MyRestaurantInnerManager.instance.kitchen.IsUse = false;
                }

                // Destroys the dragged food object, so the plate keeps only its sprite and
                // PlateInfo.
                Destroy(e.ServeCtrl.food.gameObject);
            }
            else {
                // Reassigning the current stage re-runs the setter, which restores scale 1 and the
                // stage's visibility. Any other stage falls back to empty.
                if (this.UIStage == 1 || this.UIStage == 3) {
                    this.UIStage = this.UIStage;
                }
                else {
                    this.UIStage = 0;
                }
            }
        }
        else { // 有資料
            if (this.CheckRange(e.FoodPos)) {
                if (this.PlateInfo.RecipeID.Equals(e.FoodSprite.name) && (this.Qty < 5)) {
                    // A duplicate recipe elsewhere is rejected, and unless the plate is counting
                    // down it is redrawn as stage 1.
                    if (this.CheckOtherPlate(e)) { // 與相同Plate相撞回推
                        if (this.UIStage != 3) {
                            this.UIStage = 1;
                        }
                        return;
                    }

                    // The check runs before the increment, so a fourth serving becoming the fifth
                    // locks the plate against further drops until it is reset.
                    if (this.Qty.Equals(4)) {
                        this.IsLock = true;
                        this.UIStage = 1;
                    }
                    else {
                        this.UIStage = 1;
                    }
                    this.Qty += 1;
                    this.PlateInfo.Qty = this.Qty;
                    if (MyRestaurantInnerManager.instance != null) {
                        MyRestaurantInnerManager.instance.kitchen.IsUse = false;
                    }

                    Destroy(e.ServeCtrl.food.gameObject);

                }
                else {
                    if (this.UIStage == 1 || this.UIStage == 3) {
                        this.UIStage = this.UIStage;
                    }
                    else {
                        this.UIStage = 0;
                    }
                }
            }
            else {
                if (this.UIStage == 1 || this.UIStage == 3) {
                    this.UIStage = this.UIStage;
                }
                else {
                    this.UIStage = 0;
                }
            }
        }
    }
    #endregion

    #region -----API-----
    /// <summary>
    /// 上菜更新服務器資料
    /// </summary>
    public void Update_FoodPlateData() {
        // Sends one-element lists for this table only, then passes the returned RevenuePerMin to
        // the manager's income display.
        AddFoodToRestaurantTableRequest AddBaseData = new AddFoodToRestaurantTableRequest();
        AddBaseData.TableIDList = new List<int>();
        AddBaseData.RecipeIDList = new List<string>();
        AddBaseData.QtyList = new List<int>();

        AddBaseData.TableIDList.Add(this.PlateInfo.TableID);
        AddBaseData.RecipeIDList.Add(this.PlateInfo.RecipeID);
        AddBaseData.QtyList.Add(this.PlateInfo.Qty);

        AddFoodToRestaurantTableResponse Data = BearClient.POST<AddFoodToRestaurantTableRequest, AddFoodToRestaurantTableResponse>(AddBaseData);
        MyRestaurantInnerManager.instance.Show_IncomeInfo(Data.RevenuePerMin);
    }

    /// <summary>
    /// 取得服務器資料[完售時間]
    /// </summary>
    public void Serve_SellOutTime() {
        // The request carries no table ID, so the response list is searched for this table. If
        // several entries match, the last one wins; if none matches, SellOutTime keeps its
        // previous value.
        GetRestaurantTableFoodRequest BaseData = new GetRestaurantTableFoodRequest();
        GetRestaurantTableFoodResponse Data = BearClient.POST<GetRestaurantTableFoodRequest, GetRestaurantTableFoodResponse>(BaseData);

        for (int i = 0; i < Data.RestaurantTableFoodList.Count; i++) {
            var JSON = Data.RestaurantTableFoodList[i];//盤子
            if (JSON.TableID.Equals(this.PlateInfo.TableID)) {
                this.SellOutTime = Data.RestaurantTableFoodList[i].SellOutTime;
            }
        }
    }
    #endregion
}

/// <summary>
/// Event arguments for a mode switch. IsFoodModle decides whether empty and reset plates show their
/// food button.
/// </summary>
public class SwitchModle : EventArgs {
    /// <summary>
    /// 開啟關閉-食物上菜功能。
    /// </summary>
    public bool IsFoodModle;

    public SwitchModle(){}
}
