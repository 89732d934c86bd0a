/*
 * Drives the restaurant decoration shop. The player picks items for outdoor decoration slots, the
 * outdoor wall material, and the indoor cashier, floor and seats. Each pick is previewed at once
 * in the scene. Owned items come out of a local bag list. Catalogue items become previews marked
 * with Index -1. After every change, CheckNeedBuy rebuilds the shopping cart from all Index -1
 * entries and recomputes TotalPrice, the coupon and the ad discount. ConfirmDecorate or CheckOut
 * then posts Seat, Floor, Cashier and CloneCallerRestaurant to the server through
 * SetRestaurantAsync. Afterwards, CloneDataFromLoader resets every working copy from
 * MyRestaurantDataLoader, so unbought previews are dropped.
 */
using Assets.Resource.Common.Script.DataAccess.BearClient;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MyRestaurantShopList : MonoBehaviour {

    #region
    /// <summary>
    /// Working copies of the three indoor pieces. They are set from the loader by
    /// CloneDataFromLoader and ResetInnerRestaurant, and are replaced by the indoor panels. An
    /// Index of -1 marks a previewed piece that CheckNeedBuy must put in the cart.
    /// </summary>
    private DecorationData Seat;                                                //桌椅
    private DecorationData Floor;                                               //地板
    private DecorationData Cashier;                                             //櫥櫃
    #endregion
    [Header("所需物件")]
    [SerializeField] public PanelItems Items;
    [Header("購物車")]
    [SerializeField] public ShoppingCartStruct ShoppingCart;
    /// <summary>
    /// Scene references filled in the Inspector. SetChairLayOut indexes Chairs up to 6, so that
    /// array needs at least seven entries. SetInnerOutterUIImage reads SwitchInnerOutter[0] and
    /// [1], so that array needs at least two.
    /// </summary>
    [Serializable]
    public struct PanelItems
    {
        public GameObject CurrentPrefab;                                                            //生成格
        public GameObject BagPrefab;                                                                //購買格
        public GameObject SellPrefab;                                                               //出售格
        public GameObject ButtonReturn;                                                             //返回
        public GameObject ItemCollection;                                                           //[裝飾升級物件]碰撞載具
        public GameObject UI_DecoCollection;
        public GameObject InnerParent;                                                              //室內
        public GameObject OutterParent;                                                             //戶外
        public GameObject FloorMateria;                                                             //地板
        public GameObject DecorationPanel;                                                          //戶外購物選單   
        public Button ButtonMateria;                                                                //木質材質按鈕      
        public Image UI_SwitchInnerOutterIMG;
        public Image CashierImage;                                                                  //櫥櫃換膚
        public Image FloorFrameImage;                                                               //地板換膚
        public Sprite[] SwitchInnerOutter;                                                          //換圖為室內外圖示
        public Image[] ChairSprites;                                                                //椅子貼圖們
        public GameObject[] Chairs;                                                                 //椅子物件們                                 
    }
    /// <summary>
    /// Cart UI references. The HaveCoupon setter toggles every CouponObjs entry together. The
    /// Times_WatchAD setter and CheckNeedBuy write DiscountText, TotalPriceText and ItemCountText.
    /// </summary>
    [Serializable]
    public struct ShoppingCartStruct
    {
        public GameObject Obj;                                                              //購物車整體物件
        public GameObject BuyItemPrefab;                                                    //購物車子物件
        public GameObject ItemCollection;                                                   //購物車子物件容器
        public GameObject[] CouponObjs;                                                     //coupon物件
        public Button ShoppingButton;                                                       //購物車按鈕
        public Button PayButton;                                                            //購物車付款
        public TextMeshProUGUI CopponCount;                                                 //coupon數量
        public TextMeshProUGUI TotalPriceText;                                              //總合價格
        public TextMeshProUGUI ItemCountText;                                               //購物車內物件數量
        public TextMeshProUGUI DiscountText;                                                //折扣數量文字
    }
    #region Member Data
    /// <summary>
    /// Bag of owned but unplaced outdoor items, one entry per copy. Equipping removes an entry, and
    /// replacing an owned item adds it back. RefreshDicItemCount turns this list into per-ID
    /// counts.
    /// </summary>
    public List<DecorationData> MyDecorationDataClone = new List<DecorationData>();         //本地用戶擁有的所有物件資料(複製版)
    public List<DecorationData> MyInnerDecorationDataClone = new List<DecorationData>();    //本地用戶擁有的所有Inner物件資料(複製版)
    /// <summary>
    /// Only position items from Dic_PositionItem are added here by CheckNeedBuy. The wall, cashier,
    /// seat and floor rows are counted and priced but not listed.
    /// </summary>
    public List<DecorationData> ShoppingCartList = new List<DecorationData>();              //本地用戶購物車商品清單
    //本地用戶商品清單字典 key:itemName value:itemCount
    public Dictionary<string, int> Dic_ItemNum = new Dictionary<string, int>();           
    //本地用戶當前商品清單字典 key:itemName value:itemCount
    public Dictionary<string, int> Dic_Filter = new Dictionary<string, int>();
    //計算購物車商品數量用
    private int itemCount;
    /// <summary>
    /// itemCount from the previous CheckNeedBuy run. The panel actions compare it with the new
    /// itemCount to decide whether to pulse the cart button.
    /// </summary>
    private int lastItemCount;
    //呼叫中的裝飾位置
    private DecorationSpace CallerDecorationSpace;
    //當前餐廳Index
    public int CurrentRestaurantIndex;
    //呼叫中的餐廳資料
    public RestaurantData CloneCallerRestaurant;
    //當前裝飾格
    private DecorationPanelItem CurrentItem;
    /// <summary>
    /// Setting this also rewrites the cart texts. A value of 1 applies a 5% discount, truncated by
    /// the int cast. A value of 0 removes the discount. Other values only store the number.
    /// </summary>
    private int Times_WatchAD
    {
        get
        {
            return times_WatchAD;
        }
        set
        {
            times_WatchAD = value;
            switch (times_WatchAD)
            {
                case 1:
                    // Example: TotalPrice 5010 gives 5010 × 0.05 = 250.5, cast to 250, and the
                    // shown total is 4760.
                    TotalDiscount = (int)(TotalPrice * 0.05f);
                    ShoppingCart.DiscountText.text = TotalDiscount + string.Empty;
                    ShoppingCart.TotalPriceText.text = (TotalPrice - TotalDiscount) + string.Empty;
                    break;
                case 0:
                    TotalDiscount = 0;
                    ShoppingCart.DiscountText.text = "0";
                    ShoppingCart.TotalPriceText.text = TotalPrice + string.Empty;
                    break;
                default:
                    break;
            }        
        }
    }                                                                         
    /// <summary>
    /// Setting this shows or hides all coupon objects to match the new value. The getter just
    /// returns the stored flag.
    /// </summary>
    private bool HaveCoupon
    {
        get
        {
            return haveCoupon;
        }
        set
        {
            haveCoupon = value;
            if (!haveCoupon)
            {
                foreach (GameObject obj in ShoppingCart.CouponObjs)
                {
                    obj.SetActive(false);
                }
            }
            else
            {
                foreach (GameObject obj in ShoppingCart.CouponObjs)
                {
                    obj.SetActive(true);
                }
            }
        }
    }
    //[東西狀態]判斷是否有更換過裝飾物件
    private bool IsInner, HasChangeDecoration;

    private int times_WatchAD;                                                              //廣告次數
    private int TotalDiscount;                                                              //折扣金額   
    private bool haveCoupon;
    /// <summary>
    /// Sum of Price over every Index -1 entry. It is reset and rebuilt from zero on each
    /// CheckNeedBuy call.
    /// </summary>
    private int TotalPrice;
    #endregion 
    /// <summary>
    /// Runs the two setters so the coupon objects start hidden and the cart texts start at a zero
    /// discount and the current TotalPrice.
    /// </summary>
    public void Start()                                                                     //初始化
    {
        HaveCoupon = false;
        Times_WatchAD = 0;
    }
    /// <summary>
    /// 卸載裝飾物件
    /// </summary>
    public void UnLoadItem()
    {
        // Works on CallerDecorationSpace, which only ShowScrollPanel assigns, so a panel must have
        // been shown first. The panel is rebuilt before the image is cleared, so CurrentItem is
        // the freshly built current cell and not the one that was clicked.
        CallerDecorationSpace.RemoveDecoration();
        ShowScrollPanel(CallerDecorationSpace, false);
        CurrentItem.SetImage(null);
    }
    /// <summary>
    /// 使用裝飾物件
    /// </summary>
    /// <param name="name"></param>
    public void EquipItem(string name)
    {
        // Takes one copy of the item out of the bag, places it on the calling space, rebuilds the
        // panel without re-cloning the restaurant, and shows the item in the current cell.
        DecorationData data = GetItemFromBag_ID(name);
        CallerDecorationSpace.WearOn(data);
        ShowScrollPanel(CallerDecorationSpace,false);
        CurrentItem.SetImage(data.DecorationID);
    }
    /// <summary>
    /// 試穿裝飾物件
    /// </summary>
    /// <param name="itemName"></param>
    public void TryOn(string itemName)
    {
        // Builds a preview entry from the full catalogue. When several catalogue entries share the
        // ID, the last one's Price, Type and Slot win. When none match, those fields keep their
        // defaults. Index -1 marks the entry as unbought so CheckNeedBuy lists it.
        DecorationData clonedData = new DecorationData();
        clonedData.DecorationID = itemName;
        var filteredData = UnitySingleton<MyRestaurantDataLoader>.Instance.AllDecorationList.Where(c => c.DecorationID == itemName);
        foreach (var item in filteredData)
        {
            clonedData.Price = item.Price;
            clonedData.Type = item.Type;
            clonedData.Slot = item.Slot;
        }
        clonedData.Index = -1;
        CallerDecorationSpace.TryOn(clonedData);
        ShowScrollPanel(CallerDecorationSpace, false);
        CurrentItem.SetImage(itemName);
    }
    //更新物件數量字典
    public void RefreshDicItemCount()
    {
        // Counts copies per DecorationID in the outdoor bag. For example, a bag holding A, A, B
        // gives {A:2, B:1}. RefreshDicInnerItemCount writes the same dictionary, so whichever ran
        // last decides what the panels read.
        Dic_ItemNum.Clear();
        foreach (var item in MyDecorationDataClone)
        {
            if (Dic_ItemNum.ContainsKey(item.DecorationID))
            {
                Dic_ItemNum[item.DecorationID]++;
            }
            else
            {
                Dic_ItemNum.Add(item.DecorationID, 1);
            }
        }
    }
    //更新Inner物件數量字典
    public void RefreshDicInnerItemCount()
    {
        // Same counting as RefreshDicItemCount but over the indoor bag. It replaces the outdoor
        // counts in the shared Dic_ItemNum.
        Dic_ItemNum.Clear();
        foreach (var item in MyInnerDecorationDataClone)
        {
            if (Dic_ItemNum.ContainsKey(item.DecorationID))
            {
                Dic_ItemNum[item.DecorationID]++;
            }
            else
            {
                Dic_ItemNum.Add(item.DecorationID, 1);
            }
        }
    }
    //複製使用者的餐廳裝潢資料
    public void CloneDataFromLoader()
    {
        // The loader sorts its data first, and the callback then copies the bag lists and the
        // three indoor pieces. ResetInnerRestaurant repeats these assignments and also refreshes
        // the indoor visuals. Outdoor counts are rebuilt last.
        UnitySingleton<MyRestaurantDataLoader>.Instance.SortData(() =>
        {
            MyDecorationDataClone = UnitySingleton<MyRestaurantDataLoader>.Instance.UnusedDecorationList;
            MyInnerDecorationDataClone = UnitySingleton<MyRestaurantDataLoader>.Instance.UnusedInnerDecorationList;
            Seat = UnitySingleton<MyRestaurantDataLoader>.Instance.Seat;
            Floor = UnitySingleton<MyRestaurantDataLoader>.Instance.FloorMaterial;
            Cashier = UnitySingleton<MyRestaurantDataLoader>.Instance.CashMachine;
            ResetInnerRestaurant();
            RefreshDicItemCount();
        });
    }
    //切換ScrollPanel Parent
    public void SetScrollParent(bool isInner)
    {
        if (!isInner)
        {
            // Moves this object's parent under the indoor or outdoor container. Passing false
            // keeps its local layout instead of its world position. Both branches then empty the
            // item panel.
            transform.parent.SetParent(Items.OutterParent.transform, false);
            ClearPanel();
        }
        else
        {
            transform.parent.SetParent(Items.InnerParent.transform, false);
            ClearPanel();
        }
    }
    /// <summary>
    /// 生成購物車並且判斷購物項目數量
    /// </summary>
    /// <returns></returns>
    public bool CheckNeedBuy()
    {
        //紀錄上一次生成後的購物列表數
        lastItemCount = itemCount;
        // Rebuilds the whole cart from scratch each time, in this order: wall material, cashier,
        // seat, floor, then position items. Each Index -1 entry adds one row, one to itemCount and
        // its Price to TotalPrice. Returns true when at least one row exists.
        itemCount = 0;
        //先行刪除子物件 
        for (int i = 0; i < ShoppingCart.ItemCollection.transform.childCount; i++)
        {
            // Destroy takes effect at the end of the frame, so childCount does not shrink during
            // this loop and every old row is visited.
            Destroy(ShoppingCart.ItemCollection.transform.GetChild(i).gameObject);
        }
        //清除現購物清單
        ShoppingCartList.Clear();
        //清除購物價格
        TotalPrice = 0;
        // Without a restaurant clone nothing can be priced. The cart has already been emptied and
        // zeroed by this point.
        if (CloneCallerRestaurant == null)
            return false;
        //判斷Wall Material內部
        if (CloneCallerRestaurant.WallMaterial.Index == -1)
        {
            // The wall material is a preview when its Index is -1, as set by the buy action in
            // ShowScrollPanel_Materia.
            itemCount++;
            GameObject tempItem = Instantiate(ShoppingCart.BuyItemPrefab, Vector2.zero, Quaternion.identity);
            tempItem.transform.SetParent(ShoppingCart.ItemCollection.transform, false);
            tempItem.GetComponent<MyRestaurantShopItem>().Init(CloneCallerRestaurant.WallMaterial.DecorationID,
                    CloneCallerRestaurant.WallMaterial.Price);
            // Trashing the wall row restores the loader's saved wall material for
            // CurrentRestaurantIndex, both in the clone and in the scene, then rebuilds the cart.
            tempItem.GetComponent<MyRestaurantShopItem>().TrashBTN.onClick.AddListener(() => {
                CloneCallerRestaurant.WallMaterial = UnitySingleton<MyRestaurantDataLoader>.Instance.
                GetRestaurantData_Index(CurrentRestaurantIndex).WallMaterial;
                Camera.main.GetComponent<MyRestaurantController>().GetCurrentRestaurant().
                    SetMateria(UnitySingleton<MyRestaurantDataLoader>.Instance.
                    GetRestaurantData_Index(CurrentRestaurantIndex).WallMaterial);
                CheckNeedBuy();
                Destroy(tempItem);
            });
            TotalPrice += CloneCallerRestaurant.WallMaterial.Price;
        }
        //判斷Cashier內部
        if (Cashier.Index == -1)
        {
            itemCount++;
            GameObject tempItem = Instantiate(ShoppingCart.BuyItemPrefab, Vector2.zero, Quaternion.identity);
            tempItem.transform.SetParent(ShoppingCart.ItemCollection.transform, false);
            // The row label takes the first eight characters of the cashier ID, so the ID must be
            // at least eight characters long or Substring throws.
            tempItem.GetComponent<MyRestaurantShopItem>().Init("Inner/" + Cashier.DecorationID.Substring(0, 8),
                    Cashier.Price);
            // The part after the first underscore must parse as an integer. For example, an ID
            // "X_4" gives 4, which is shown as "$:4".
            int lastDigitCount = Convert.ToInt32(Cashier.DecorationID.Split('_')[1]);
            tempItem.GetComponent<MyRestaurantShopItem>().SetNumText("$:" + lastDigitCount, true);
            tempItem.GetComponent<MyRestaurantShopItem>().TrashBTN.onClick.AddListener(() => {
                Cashier = UnitySingleton<MyRestaurantDataLoader>.Instance.CashMachine;
                string cashierName = Cashier.DecorationID.Split('_')[0];
                Items.CashierImage.sprite = Resources.Load<Sprite>("MyRestaurant Inner/Sprite/Cashier/" + cashierName + "/" + cashierName);
                CheckNeedBuy();
                Destroy(tempItem);
            });
            TotalPrice += Cashier.Price;
        }
        //判斷Seat內部
        if (Seat.Index == -1)
        {
            itemCount++;
            GameObject tempItem = Instantiate(ShoppingCart.BuyItemPrefab, Vector2.zero, Quaternion.identity);
            tempItem.transform.SetParent(ShoppingCart.ItemCollection.transform, false);
            // The seat ID is split into a sprite name and an integer. For example, "X_3" gives the
            // name "X" and the chair count 3, which SetChairLayOut later uses.
            string[] condition = Seat.DecorationID.Split('_');
            string spriteName = condition[0];
            int count = Convert.ToInt32(condition[1]);
            tempItem.GetComponent<MyRestaurantShopItem>().Init(spriteName,
                    Seat.Price);
            // Trashing the seat restores the loader's seat and redraws the chairs from its ID
            // before rebuilding the cart.
            tempItem.GetComponent<MyRestaurantShopItem>().TrashBTN.onClick.AddListener(() => {
                Seat = UnitySingleton<MyRestaurantDataLoader>.Instance.Seat;
                string spriteName1 = Seat.DecorationID.Split('_')[0];
                int count1 = Convert.ToInt32(Seat.DecorationID.Split('_')[1]);
                SetChairLayOut(spriteName1, count1);
                CheckNeedBuy();
                Destroy(tempItem);
            });
            TotalPrice += Seat.Price;
        }
        //判斷Floor內部
        if (Floor.Index == -1)
        {
            itemCount++;
            GameObject tempItem = Instantiate(ShoppingCart.BuyItemPrefab, Vector2.zero, Quaternion.identity);
            tempItem.transform.SetParent(ShoppingCart.ItemCollection.transform, false);
            tempItem.GetComponent<MyRestaurantShopItem>().Init(Floor.DecorationID,
                    Floor.Price);
            // Trashing the floor restores the loader's floor sprites. The row is destroyed before
            // the cart is rebuilt; CheckNeedBuy would destroy it anyway.
            tempItem.GetComponent<MyRestaurantShopItem>().TrashBTN.onClick.AddListener(() => {
                Floor = UnitySingleton<MyRestaurantDataLoader>.Instance.FloorMaterial;
                SetFloor(Floor.DecorationID);
                Destroy(tempItem);
                CheckNeedBuy();
            });
            TotalPrice += Floor.Price;
        }
        //判斷其他物件內部
        if (CloneCallerRestaurant.Dic_PositionItem.Count != 0)//判斷目前位置上是否有物件->有判斷是否有緩存
            foreach (KeyValuePair<int, DecorationData> item in CloneCallerRestaurant.Dic_PositionItem)//遍歷所有Dic內物件                       
                if (item.Value.Index == -1)//該格物件是否為緩存
                {
                    // Each listener captures its own item, so the trash button later removes the
                    // right key from both the scene and Dic_PositionItem. The removal happens on
                    // click, not during this enumeration.
                    itemCount++; ShoppingCartList.Add(item.Value);
                    GameObject tempItem = Instantiate(ShoppingCart.BuyItemPrefab, Vector2.zero, Quaternion.identity);
                    tempItem.transform.SetParent(ShoppingCart.ItemCollection.transform, false);
                    tempItem.GetComponent<MyRestaurantShopItem>().Init(item.Value.DecorationID,
                        item.Value.Price);
                    tempItem.GetComponent<MyRestaurantShopItem>().TrashBTN.onClick.AddListener(() => {
                        Camera.main.GetComponent<MyRestaurantController>().GetCurrentRestaurant().DeleteObjOnTry(item.Key);
                        CloneCallerRestaurant.Dic_PositionItem.Remove(item.Key);
                        Destroy(tempItem);
                        CheckNeedBuy();
                    });
                    TotalPrice += item.Value.Price;
                }
        // Every rebuild clears any applied ad discount, and then decides afresh whether a coupon
        // is offered for the new TotalPrice.
        Times_WatchAD = 0;
        CountCoupon();
        ShoppingCart.ItemCountText.text = itemCount.ToString();
        ShoppingCart.TotalPriceText.text= (TotalPrice-TotalDiscount) + string.Empty;
        // An empty cart hides both the cart window and its button. Callers rely on the return
        // value to show or hide the button themselves.
        if (itemCount <= 0)
        {
            ShoppingCart.Obj.SetActive(false);
            ShoppingCart.ShoppingButton.gameObject.SetActive(false);
            return false;
        }
        else
        {
            return true;
        }
    }
    /// <summary>
    /// 設定付款按鈕是否可用
    /// </summary>
    public void SetPayButton()
    {
        // Clears the item panel, refreshes player info, then enables paying only when Player_Money
        // is present and covers the discounted total. For example, TotalPrice 6000 with a 300
        // discount needs at least 5700.
        ClearPanel();
        UnitySingleton<PlayerData>.Instance.GetPlayerInfo();
        if (UnitySingleton<PlayerData>.Instance.Player_Money != null&&
            UnitySingleton<PlayerData>.Instance.Player_Money >= TotalPrice - TotalDiscount)
        {
            ShoppingCart.PayButton.interactable = true;
        }
        else
        {
            ShoppingCart.PayButton.interactable = false;
        }
    }
    /// <summary>
    /// 室內室外裝潢切換 切換本地列表
    /// </summary>
    public void SwitchInnerOutter()
    {
        // Toggles IsInner. The outdoor shop panel is shown only outdoors, and the canvas position
        // changes between 0 and 10.
        if (IsInner)
        {
            IsInner = false;
            SetScrollParent(IsInner);
            SetInnerOutterUIImage(IsInner);
            Items.DecorationPanel.SetActive(true);
            Camera.main.GetComponent<MyRestaurantController>().ChangeCanvasPos(0);
        }
        else
        {
            IsInner = true;
            SetScrollParent(IsInner);
            SetInnerOutterUIImage(IsInner);
            Items.DecorationPanel.SetActive(false);
            Camera.main.GetComponent<MyRestaurantController>().ChangeCanvasPos(10);
        }
    }
    /// <summary>
    /// 回到室外
    /// </summary>
    public void BackToOutter()
    {
        // Forces the outdoor view. Unlike SwitchInnerOutter, it leaves DecorationPanel's active
        // state unchanged.
        IsInner = false;
        SetScrollParent(IsInner);
        SetInnerOutterUIImage(IsInner);
        Camera.main.GetComponent<MyRestaurantController>().ChangeCanvasPos(0); ;
    }
    public void SetCouponHint()
    {
        // Opens a normal hint frame with the given key strings.
        HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Hint", "TM_CouponTeach");
    }
    public void UseCoupon()
    {
        // Consumes the coupon. Setting Times_WatchAD to 1 applies the 5% discount to the cart
        // texts, and SetPayButton then checks the player's money against the lower total.
        HaveCoupon = false;
        Times_WatchAD = 1;
        SetPayButton();
    }
    public void CountCoupon()
    {
        // A coupon is offered only when TotalPrice is at least 5000. For example, 4999 hides the
        // coupon objects and 5000 shows them.
        if (TotalPrice >= 5000)
        {
            HaveCoupon = true;
        }
        else
        {
            HaveCoupon = false;
        }
    }
    //開啟購物車
    public void OpenShoppingCart()
    {
        //重置優惠券
        HaveCoupon = false;
        //重置廣告次數
        Times_WatchAD = 0;
        // CheckNeedBuy may hide the cart when it is empty, but the window is activated here
        // regardless.
        CheckNeedBuy();
        CountCoupon();
        ShoppingCart.Obj.SetActive(true);
    }
    #region Update Datas
    //[Check Out for Intel]
    public void CheckOut()
    {
        // Runs after a successful save and the loader's re-sort. It reloads the working copies,
        // returns to show mode, rebuilds the cart (which will be empty, since the copies now come
        // from the loader) and hides the cart window.
        System.Action callback = () => {
            CloneDataFromLoader();
            itemCount = 0;
            Camera.main.GetComponent<MyRestaurantController>().UI_ReturnShowMode();
            CheckNeedBuy();
            HasChangeDecoration = false;
            ShoppingCart.Obj.SetActive(false);
        };
        // On a failed save, the loader is sorted again. The restaurant's pending positions are
        // cleared and replaced by the loader's stored restaurant, both in the scene and in
        // CloneCallerRestaurant, before the cart is rebuilt and closed.
        System.Action fail = () =>
        {
            System.Action callback_Fail = () =>
            {
                var main = Camera.main.GetComponent<MyRestaurantController>();
                CloneCallerRestaurant.Dic_PositionItem.Clear();
                var saveClone = new RestaurantData();
                saveClone = UnitySingleton<MyRestaurantDataLoader>.Instance.GetRestaurantData_Index(CloneCallerRestaurant.Index);
                CloneDataFromLoader();
                main.RefreshRestaurant(saveClone);
                CloneCallerRestaurant = saveClone;
                CloneCallerRestaurant.Dic_PositionItem = saveClone.Dic_PositionItem;
                main.UI_ReturnShowMode();
                CheckNeedBuy();
                itemCount = 0;
                HasChangeDecoration = false;
                ShoppingCart.Obj.SetActive(false);
            };
            UnitySingleton<MyRestaurantDataLoader>.Instance.SortData(() => { callback_Fail(); });
        };
        // CheckOut passes no post-request action, only the success and failure handlers.
        SetRestaurantDataAsync(null, callback, fail);
    }
    //[Check Out for Intel] decorate
    public void ConfirmDecorate()
    {
        // With nothing changed and the restaurant in Show state, no request is sent. The working
        // copies are reloaded, the cart rows are removed, and the view returns to show mode.
        if(!HasChangeDecoration && 
            Camera.main.
            GetComponent<MyRestaurantController>().
            RestaurantItems.RestaurantObj.GetComponent<Restaurant>().State == RestaurantState.Show)
        {
            CloneDataFromLoader();
            for (int i = 0; i < ShoppingCart.ItemCollection.transform.childCount; i++)
            {
                Destroy(ShoppingCart.ItemCollection.transform.GetChild(i).gameObject);
            }
            itemCount = 0;
            Camera.main.GetComponent<MyRestaurantController>().UI_ReturnShowMode();
            return;
        }

        // Used as the post-request action when saving with nothing left to buy. It runs after the
        // request whatever its outcome.
        System.Action callback = () => {
            Camera.main.GetComponent<MyRestaurantController>().UI_ReturnShowMode();

            CloneDataFromLoader();
            CheckNeedBuy();
            itemCount = 0;
            HasChangeDecoration = false;
        };
        // Handed to the hint frame. It re-sorts the loader data, then replaces the scene and
        // CloneCallerRestaurant with the loader's stored restaurant, so unbought previews are
        // dropped and the cart button is hidden.
        System.Action success = () =>
        {
            System.Action callback_Success = ()=>
            {
                var main = Camera.main.GetComponent<MyRestaurantController>();
                var saveClone = new RestaurantData();
                saveClone = UnitySingleton<MyRestaurantDataLoader>.Instance.GetRestaurantData_Index(CloneCallerRestaurant.Index);
                main.RefreshRestaurant(saveClone);
                CloneCallerRestaurant = saveClone;
                CloneDataFromLoader();
                main.UI_ReturnShowMode();
                HasChangeDecoration = false;
                for (int i = 0; i < ShoppingCart.ItemCollection.transform.childCount; i++)
                {
                    Destroy(ShoppingCart.ItemCollection.transform.GetChild(i).gameObject);
                }
                itemCount = 0;
                ShoppingCart.ShoppingButton.gameObject.SetActive(false);
            };

            UnitySingleton<MyRestaurantDataLoader>.Instance.SortData(()=> { callback_Success(); });         
        };
                // CheckNeedBuy rebuilds the cart before the decision, so itemCount and TotalPrice
                // are current. Unbought items lead to the quit-decorating hint instead of a save.
                if (CheckNeedBuy())
                {
                    HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Hint", "TM_QuitDecorate",
                        "TM_Yes", "TM_No",
                        success);
                }
                else
                {
                // With no restaurant clone there is nothing to save, so only the view mode
                // changes.
                if (CloneCallerRestaurant == null)
                    Camera.main.GetComponent<MyRestaurantController>().UI_ReturnShowMode();
                else
                    SetRestaurantDataAsync(callback,null,null);
            }
    }    
    
    public void SetRestaurantDataAsync(Action act,Action success,Action fail)
    {
        // Runs SetRestaurantAsync as a coroutine on this component, so the request stops if the
        // component is disabled or destroyed.
        StartCoroutine(SetRestaurantAsync(act, success,fail));
    }
    /// <summary>
    /// 更新用戶餐廳裝潢資料
    /// </summary>
    /// <returns></returns>
    public IEnumerator SetRestaurantAsync(Action act, Action success, Action fail)
    {
        // The request carries the three indoor working copies, the restaurant clone and the
        // current ad count. Previews with Index -1 are sent together with owned items.
        SetRestaurantDecorationRequest webRequest = new SetRestaurantDecorationRequest();
        webRequest.Seat = Seat;
        webRequest.Floor = Floor;
        webRequest.CashRegister = Cashier;
        webRequest.ModifyRestaurant = CloneCallerRestaurant;
        webRequest.WatchTimes = Times_WatchAD;
        IEnumerator<SetRestaurantDecorationResponse> response = BearClient.POSTAsync<SetRestaurantDecorationRequest, SetRestaurantDecorationResponse>(webRequest);
        ToolFunction.LoadingPaw_Open();
        // Yielding the nested enumerator lets Unity run the POST to completion before
        // response.Current is read.
        yield return response;
        ToolFunction.LoadingPaw_Close();
        // On success, achievements are increased by the itemCount and Times_WatchAD current at
        // this moment. The success handler runs only after the loader re-sort and the account
        // refresh.
        if (response.Current.IsSuccess)
        {
            Action callback = () =>
            {
                UIManager.instance.UpdatePlayerAccount();
                CloneDataFromLoader();
                if (success != null)
                    success();
            };
            HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Hint", "TM_DecorateSuccess");
            Debug.Log("OK");
            UnitySingleton<PlayerData>.Instance.PlayerAchievementData.DecorationBuyTimes += itemCount;
            UnitySingleton<PlayerData>.Instance.GetAchievementFinish(UnitySingleton<PlayerData>.Instance.PlayerAchievementData, "DecorationBuyTimes", false);
            UnitySingleton<PlayerData>.Instance.PlayerAchievementData.ADWatchedTimesRepeat += Times_WatchAD;
            UnitySingleton<PlayerData>.Instance.GetAchievementFinish(UnitySingleton<PlayerData>.Instance.PlayerAchievementData, "ADWatchedTimesRepeat", true);
            UnitySingleton<MyRestaurantDataLoader>.Instance.SortData(callback);
            Camera.main.GetComponent<MyRestaurantController>().ChangeCanvasPos(0);          
        }
        else
        {
            // On failure, the working copies are reloaded from the loader before the caller's fail
            // handler runs.
            Action failCall = () =>
            {
                CloneDataFromLoader();
                if (fail != null)
                    fail();
            };
            HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Hint", "TM_DecorateFail");
            Debug.Log("Fail");
            UnitySingleton<MyRestaurantDataLoader>.Instance.SortData(failCall);
            Camera.main.GetComponent<MyRestaurantController>().ChangeCanvasPos(0);
        }

        //清除緩迭預覽大廳物件
        foreach (DecorationSpace space in Camera.main.GetComponent<MyRestaurantController>().RestaurantItems.RestaurantObj.GetComponent<Restaurant>().DecorationSpaceList)
        {
            // Clears every try-on preview on the current restaurant's spaces whatever the outcome,
            // so a rebuilt panel shows placed items instead of previews.
            if (space.DecorationDataOnTry != null)
                space.DecorationDataOnTry = null;
        }
        ShoppingCart.ItemCountText.text = string.Empty;

        // act is invoked directly here, not through SortData. It therefore does not wait for the
        // callbacks given to SortData unless SortData runs them synchronously.
        if (act != null)
            act();
    }
    #endregion 
    #region Decorate_Item
    //篩選出所需商品ID字典：WindowType
    public void DicFilter_SpaceType(int type)
    {
        // Replaces Dic_Filter with per-ID counts for one slot from the outdoor bag. Panels use
        // only its keys; quantities come from Dic_ItemNum.
        Dic_Filter = new Dictionary<string, int>();
        foreach (var item in Filter_DecorationData_SpaceType(type))
        {
            if (Dic_Filter.ContainsKey(item.DecorationID))
            {
                Dic_Filter[item.DecorationID]++;
            }
            else
            {
                Dic_Filter.Add(item.DecorationID, 1);
            }
        }
    }
    //篩選出所需商品ID字典：Inner
    public void DicFilter_SpaceType_Inner(int type)
    {
        // Same as DicFilter_SpaceType but reads the indoor bag.
        Dic_Filter = new Dictionary<string, int>();
        foreach (var item in Filter_InnerDecorationData_SpaceType(type))
        {
            if (Dic_Filter.ContainsKey(item.DecorationID))
            {
                Dic_Filter[item.DecorationID]++;
            }
            else
            {
                Dic_Filter.Add(item.DecorationID, 1);
            }
        }
    }

    //即取即丟「已穿戴物件」
    public DecorationData GetItemFromBag_ID(string name)
    {
        // Takes the last bag entry with this ID and removes it from the bag. Indexing [0] throws
        // ArgumentOutOfRangeException when the bag holds no entry with that ID.
        DecorationData tempData = Filter_DecorationData_ID(name)[0];
        MyDecorationDataClone.Remove(tempData);
        return tempData;
    }
    //即取即丟「已穿戴物件」 Inner
    public DecorationData GetItemFromInnerBag_ID(string name)
    {
        // Indoor counterpart of GetItemFromBag_ID, with the same behaviour on a missing ID.
        DecorationData tempData = Filter_InnerDecorationData_ID(name)[0];
        MyInnerDecorationDataClone.Remove(tempData);
        return tempData;
    }
    //輸出「裝潢物件」
    public void ShowScrollPanel(DecorationSpace CurrentSpace, bool reclone)
    {        
        // Builds the item panel for one outdoor space. First comes the space's current item, then
        // one bag cell per owned ID in the slot, then one sell cell per catalogue item in the
        // slot. Owned counts are refreshed first so the bag cells read current numbers.
        Items.ButtonReturn.SetActive(true);
        RefreshDicItemCount();

        if (reclone)
        {
            // With reclone set, the space's restaurant becomes CloneCallerRestaurant and
            // CurrentRestaurantIndex follows it. Later trash actions use that index to restore the
            // loader's wall material.
            RestaurantData tempRestaurantData = new RestaurantData();
            tempRestaurantData = CurrentSpace.CurrentRestaurant;
            CloneCallerRestaurant = tempRestaurantData;
            CurrentRestaurantIndex = CloneCallerRestaurant.Index;
            Debug.Log("當前餐廳INDEX為" + CurrentRestaurantIndex);
        }

        // Old cells are removed at the end of the frame, which also lets a clicked cell's listener
        // finish after it has triggered a rebuild.
        for (int i = 0; i < Items.ItemCollection.transform.childCount; i++)
        {
            Destroy(Items.ItemCollection.transform.GetChild(i).gameObject);
        }
        CallerDecorationSpace = CurrentSpace;

        // CurrentItem keeps this cell so UnLoadItem, EquipItem and TryOn can update its image
        // after they rebuild the panel.
        GameObject targetItem_Current = Instantiate(Items.CurrentPrefab, Vector2.zero, Quaternion.identity);
        targetItem_Current.transform.SetParent(Items.ItemCollection.transform, false);
        DecorationPanelItem targetDecorationPanelItem_Current = targetItem_Current.GetComponent<DecorationPanelItem>();
        CurrentItem = targetDecorationPanelItem_Current;
        // A try-on preview takes precedence over the item placed on the space. Without either, the
        // cell is shown empty.
        if (CurrentSpace.DecorationDataOnTry != null)
        {//判斷是否有在試穿
            targetDecorationPanelItem_Current.SetImage(CurrentSpace.DecorationDataOnTry.DecorationID);
        }
        else if (CurrentSpace.DecorationDataOnSpace != null)
        {//判斷是否有在裝飾位置上
            targetDecorationPanelItem_Current.SetImage(CurrentSpace.DecorationDataOnSpace.DecorationID);
        }
        else
        {
            targetDecorationPanelItem_Current.SetImage(null);
        }
        //輸出「已穿戴物件」
        Action act_Unload = () =>
        {
            // Each panel action follows the same pattern: change the scene, mark
            // HasChangeDecoration, rebuild the cart, and show the cart button only if something is
            // left to buy. The button animates only when the row count grew, for example from 2 to
            // 3 but not from 3 to 3.
            UnLoadItem();
            HasChangeDecoration = true;
            if (CheckNeedBuy())
            {
                ShoppingCart.ShoppingButton.gameObject.SetActive(true);
                if (lastItemCount < itemCount)
                    ShoppingCart.ShoppingButton.gameObject.GetComponent<Animator>().SetTrigger("Trigger");
            }
            else
            {
                ShoppingCart.ShoppingButton.gameObject.SetActive(false);              
            }
        };
        targetDecorationPanelItem_Current.ButtonUnassign.onClick.AddListener(() =>
        {
            act_Unload();
        });
        targetDecorationPanelItem_Current.ButtonImage.onClick.AddListener(() =>
        {
            act_Unload();
        });

        // Dic_Filter keys come from the bag sorted by DecorationID, and each needs a matching
        // Dic_ItemNum entry. Both come from the same bag because RefreshDicItemCount ran above.
        DicFilter_SpaceType(CurrentSpace.DecorateSetType);
        //輸出「已購買物件」
        foreach (KeyValuePair<string, int> pair in Dic_Filter)
        {
            GameObject targetItem = Instantiate(Items.BagPrefab, Vector2.zero, Quaternion.identity);
            targetItem.transform.SetParent(Items.ItemCollection.transform, false);
            DecorationPanelItem targetDecorationPanelItem = targetItem.GetComponent<DecorationPanelItem>();
            targetDecorationPanelItem.SetImage(pair.Key);
            targetDecorationPanelItem.SetNum(Dic_ItemNum[pair.Key]);
            Action act_Wear = () =>
            {
                // The captured pair.Key identifies which ID to take from the bag when the cell is
                // clicked.
                EquipItem(pair.Key);
                HasChangeDecoration = true;
                if (CheckNeedBuy())
                {
                    ShoppingCart.ShoppingButton.gameObject.SetActive(true);
                    if (lastItemCount < itemCount)
                        ShoppingCart.ShoppingButton.gameObject.GetComponent<Animator>().SetTrigger("Trigger");
                }
                else
                {
                    ShoppingCart.ShoppingButton.gameObject.SetActive(false);
                }
            };
            targetDecorationPanelItem.ButtonUnassign.onClick.AddListener(() =>
            {
                act_Wear();
            });
            targetDecorationPanelItem.ButtonImage.onClick.AddListener(() =>
            {
                act_Wear();
            });
        }
        // Every catalogue item in this space's slot is offered for sale, including items the
        // player already owns.
        foreach (DecorationData item in UnitySingleton<MyRestaurantDataLoader>.Instance.AllDecorationList)
        {
            if (item.Slot == CurrentSpace.DecorateSetType)
            {
                GameObject targetItem = Instantiate(Items.SellPrefab, Vector2.zero, Quaternion.identity);
                targetItem.transform.SetParent(Items.ItemCollection.transform, false);
                DecorationPanelItem targetDecorationPanelItem = targetItem.GetComponent<DecorationPanelItem>();

                targetDecorationPanelItem.SetImage(item.DecorationID);
                targetDecorationPanelItem.SetPrice(item.Price);
                Action act_Buy = () =>
                {
                    // Buying from this panel only previews the item. Payment happens later through
                    // the cart.
                    TryOn(item.DecorationID);
                    HasChangeDecoration = true;
                    if (CheckNeedBuy())
                    {
                        ShoppingCart.ShoppingButton.gameObject.SetActive(true);
                        if (lastItemCount < itemCount)
                            ShoppingCart.ShoppingButton.gameObject.GetComponent<Animator>().SetTrigger("Trigger");
                    }
                    else
                    {
                        ShoppingCart.ShoppingButton.gameObject.SetActive(false);
                    }
                };
                targetDecorationPanelItem.ButtonUnassign.onClick.AddListener(() =>
                {
                    act_Buy.Invoke();
                });
                targetDecorationPanelItem.ButtonImage.onClick.AddListener(() =>
                {
                    act_Buy.Invoke();
                });
            }
        }   
    }

    public void ShowScrollPanel(DecorationSpace CurrentSpace)
    {
        // Rebuilds the panel and also adopts the space's restaurant as CloneCallerRestaurant.
        ShowScrollPanel(CurrentSpace, true);
    }

    #endregion
    #region Decorate Item To Dic

    //清除指定Dic位置裝飾物件
    public void DataMove_RemoveDic(DecorationSpace space)
    { 
        // Returns the item on this space to the outdoor bag and frees the position, then refilters
        // the slot. A missing key only logs a warning.
        if (CloneCallerRestaurant.Dic_PositionItem.ContainsKey(space.SpaceIndex))
        {
            MyDecorationDataClone.Add(CloneCallerRestaurant.Dic_PositionItem[space.SpaceIndex]);
            Debug.Log("背包內有"+ MyDecorationDataClone.Count + "樣物品");
            CloneCallerRestaurant.Dic_PositionItem.Remove(space.SpaceIndex);
            Debug.Log("A卸載Key，目前是否存在Key值" + CloneCallerRestaurant.Dic_PositionItem.ContainsKey(space.SpaceIndex));
        }
        else
        {
            Debug.LogWarning("Clone字典內無此值");           
        }
        DicFilter_SpaceType(space.DecorateSetType);
    }
    //設定指定Dic位置裝飾物件
    public void DataMove_AddToDic(DecorationSpace space, DecorationData item)
    {
        // Places item on the space and takes it out of the bag. An item already on the space is
        // handled according to whether it is owned.
        if (CloneCallerRestaurant.Dic_PositionItem.ContainsKey(space.SpaceIndex))
        {
            // An unbought preview (Index -1) is dropped, not returned to the bag, because the
            // player never owned it.
            if (CloneCallerRestaurant.Dic_PositionItem[space.SpaceIndex].Index == -1)
            {
                Debug.Log("[已有裝飾品]:商品");
                CloneCallerRestaurant.Dic_PositionItem.Remove(space.SpaceIndex);
                CloneCallerRestaurant.Dic_PositionItem.Add(space.SpaceIndex, item);
                MyDecorationDataClone.Remove(item);
            }
            else
            {
                // An owned item is returned to the bag before being replaced. For example,
                // replacing owned A with B leaves A in the bag and B on the space.
                MyDecorationDataClone.Add(CloneCallerRestaurant.Dic_PositionItem[space.SpaceIndex]);
                CloneCallerRestaurant.Dic_PositionItem.Remove(space.SpaceIndex);
                CloneCallerRestaurant.Dic_PositionItem.Add(space.SpaceIndex, item);
                MyDecorationDataClone.Remove(item);
            }            
        }
        else
        {
            CloneCallerRestaurant.Dic_PositionItem.Add(space.SpaceIndex, item);
            MyDecorationDataClone.Remove(item);
        }
        DicFilter_SpaceType(space.DecorateSetType);
    }
    #endregion
    #region Tools
    //清除裝飾物件與按鈕
    public void ClearPanel()
    {
        // Hides the return button and removes all item cells at the end of the frame.
        Items.ButtonReturn.SetActive(false);
        for (int i = 0; i < Items.ItemCollection.transform.childCount; i++)
        {
            Destroy(Items.ItemCollection.transform.GetChild(i).gameObject);
        }
    }
    //室內室外裝潢切換 切換按鈕圖片
    public void SetInnerOutterUIImage(bool inner)
    {
        // Uses sprite 1 when IsInner is set and sprite 0 otherwise. Both callers pass IsInner
        // itself as the argument.
        if (IsInner)
        {
            Items.UI_SwitchInnerOutterIMG.sprite = Items.SwitchInnerOutter[1];
        }
        else
        {
            Items.UI_SwitchInnerOutterIMG.sprite = Items.SwitchInnerOutter[0];
        }       
    }
    //輸出該CampusType
    public List<DecorationData> Filter_DecorationData_SpaceType(int type)
    {
        List<DecorationData> filteredData = new List<DecorationData>();
        // Filters the bag by slot and sorts by ID, so equal IDs end up next to each other and the
        // dictionaries built from this list gain keys in ID order.
        var sortedData = MyDecorationDataClone.Where(c => c.Slot == type).OrderBy(c => c.DecorationID);
        foreach (DecorationData item in sortedData)
        {
            filteredData.Add(item);
        }
        return filteredData;
    }
    //Inner輸出該CampusType
    public List<DecorationData> Filter_InnerDecorationData_SpaceType(int type)
    {
        List<DecorationData> filteredData = new List<DecorationData>();
        var sortedData = MyInnerDecorationDataClone.Where(c => c.Slot == type).OrderBy(c => c.DecorationID);
        foreach (DecorationData item in sortedData)
        {
            filteredData.Add(item);
        }
        return filteredData;
    }
    //輸出該裝飾物件
    public List<DecorationData> Filter_DecorationData_ID(string ID)
    {
        List<DecorationData> filteredData = new List<DecorationData>();
        // The list is recreated for each match, so the result holds only the last matching entry,
        // or nothing when no entry has that ID.
        var sortedData = MyDecorationDataClone.Where(c => c.DecorationID == ID).OrderBy(c => c.DecorationID);
        foreach (DecorationData item in sortedData)
        {
            filteredData = new List<DecorationData>();
            filteredData.Add(item);
        }
        return filteredData;
    }
    //輸出該Inner裝飾物件
    public List<DecorationData> Filter_InnerDecorationData_ID(string ID)
    {
        List<DecorationData> filteredData = new List<DecorationData>();
        var sortedData = MyInnerDecorationDataClone.Where(c => c.DecorationID == ID).OrderBy(c => c.DecorationID);
        foreach (DecorationData item in sortedData)
        {
            filteredData = new List<DecorationData>();
            filteredData.Add(item);
        }
        return filteredData;
    }
    //複製裝飾物件
    public void SetSpriteItem(DecorationData target, DecorationData item)
    {
        // An owned previous item (Index not -1) goes back to the outdoor bag, and an unbought one
        // is discarded.
        if (target != null)
        {
            if (target.Index == -1)
            {
                target = null;
            }
            else
            {
                MyDecorationDataClone.Add(target);
                target = null;
            }
        }
        // Assigning to target only rebinds the parameter, so the caller's field is untouched. Each
        // caller assigns the new item to its own field right after this call.
        target = item;
    }
    //複製Inner裝飾物件
    public void SetSpriteInnerItem(DecorationData target, DecorationData item)
    {
        // Indoor counterpart of SetSpriteItem. Owned items return to the indoor bag, and the
        // caller still sets its own field.
        if (target != null)
        {
            if (target.Index == -1)
            {
                target = null;
            }
            else
            {
                MyInnerDecorationDataClone.Add(target);
                target = null;
            }
        }
        target = item;
    }
    #endregion
    #region OutterDecorate
    //輸出材質按鈕
    public void SetButtonMateria(RestaurantData restaurantData)
    {
        // Adopts the restaurant as CloneCallerRestaurant right away, so CheckNeedBuy has a
        // restaurant to price even before the panel opens.
        CloneCallerRestaurant = restaurantData;
        // Listeners are removed first so repeated calls do not stack handlers on the single
        // material button.
        Items.ButtonMateria.onClick.RemoveAllListeners();
        Items.ButtonMateria.onClick.AddListener(() => {
            ShowScrollPanel_Materia(restaurantData, true);
        });
    }
    public void ShowScrollPanel_Materia(RestaurantData restaurantData, bool reclone)
    {
        // Builds the wall-material panel: owned materials from the bag, then catalogue materials
        // of the same slot.
        RefreshDicItemCount();
        if (reclone)
        {
            RestaurantData tempRestaurantData = new RestaurantData();
            tempRestaurantData = restaurantData;
            CloneCallerRestaurant = tempRestaurantData;
            CurrentRestaurantIndex = CloneCallerRestaurant.Index;
        }
        ClearPanel();
        Items.ButtonReturn.SetActive(true);
        // The slot is read from the restaurant's current wall material, so every listed material
        // fits the same slot.
        DicFilter_SpaceType(restaurantData.WallMaterial.Slot);
        foreach (KeyValuePair<string, int> pair in Dic_Filter)
        {
            GameObject targetItem = Instantiate(Items.BagPrefab, Vector2.zero, Quaternion.identity);
            targetItem.transform.SetParent(Items.ItemCollection.transform, false);
            DecorationPanelItem targetDecorationPanelItem = targetItem.GetComponent<DecorationPanelItem>();
            targetDecorationPanelItem.SetImage(pair.Key);
            targetDecorationPanelItem.SetNum(Dic_ItemNum[pair.Key]);
            Action act_ChangeSkin = () =>
            {
                // Takes an owned material from the bag, returns the old one if it was owned,
                // applies the new one in the scene, then redraws the panel without re-cloning so
                // the new bag counts show.
                DecorationData temp = GetItemFromBag_ID(pair.Key);
                SetSpriteItem(CloneCallerRestaurant.WallMaterial, temp);
                CloneCallerRestaurant.WallMaterial = temp;
                Camera.main.GetComponent<MyRestaurantController>().GetCurrentRestaurant().SetMateria(temp);
                HasChangeDecoration = true;
                ShowScrollPanel_Materia(CloneCallerRestaurant, false);
                if (CheckNeedBuy())
                {
                    ShoppingCart.ShoppingButton.gameObject.SetActive(true);
                    if (lastItemCount < itemCount)
                        ShoppingCart.ShoppingButton.gameObject.GetComponent<Animator>().SetTrigger("Trigger");
                }
                else
                {
                    ShoppingCart.ShoppingButton.gameObject.SetActive(false);
                }
            };
            targetDecorationPanelItem.ButtonUnassign.onClick.AddListener(() =>
            {
                act_ChangeSkin();
            });
            targetDecorationPanelItem.ButtonImage.onClick.AddListener(() =>
            {
                act_ChangeSkin();
            });           
        }
        foreach (DecorationData item in UnitySingleton<MyRestaurantDataLoader>.Instance.AllDecorationList)
        {
            if (item.Slot == restaurantData.WallMaterial.Slot)
            {
                GameObject targetItem = Instantiate(Items.SellPrefab, Vector2.zero, Quaternion.identity);
                targetItem.transform.SetParent(Items.ItemCollection.transform, false);
                DecorationPanelItem targetDecorationPanelItem = targetItem.GetComponent<DecorationPanelItem>();

                targetDecorationPanelItem.SetImage(item.DecorationID);
                targetDecorationPanelItem.SetPrice(item.Price);
                Action act_Buy = () =>
                {
                    // Builds a fresh Index -1 copy of the catalogue entry, so the catalogue entry
                    // itself is never marked as a preview.
                    DecorationData data = new DecorationData();
                    data.Index = -1;
                    data.Slot = item.Slot;
                    data.DecorationID = item.DecorationID;
                    data.Type = item.Type;
                    data.Price = item.Price;
                    SetSpriteItem(CloneCallerRestaurant.WallMaterial, data);
                    CloneCallerRestaurant.WallMaterial = data;
                    HasChangeDecoration = true;
                    Camera.main.GetComponent<MyRestaurantController>().GetCurrentRestaurant().SetMateria(data);
                    ShowScrollPanel_Materia(CloneCallerRestaurant, false);
                    if (CheckNeedBuy())
                    {
                        ShoppingCart.ShoppingButton.gameObject.SetActive(true);
                        if (lastItemCount < itemCount)
                            ShoppingCart.ShoppingButton.gameObject.GetComponent<Animator>().SetTrigger("Trigger");
                    }
                    else
                    {
                        ShoppingCart.ShoppingButton.gameObject.SetActive(false);
                    }
                };
                targetDecorationPanelItem.ButtonUnassign.onClick.AddListener(() =>
                {
                    act_Buy();
                });
                targetDecorationPanelItem.ButtonImage.onClick.AddListener(() =>
                {
                    act_Buy();
                });
            }
        }
    }
    public void ShowScrollPanel_Materia(RestaurantData restaurantData)
    {
        // Redraws the material panel for the given restaurant without changing
        // CloneCallerRestaurant.
        ShowScrollPanel_Materia(restaurantData, false);
    }
    #endregion
    #region InnerDecorate
    //輸出電腦櫃子裝潢
    public void ShowScrollPanel_Cashier(int spaceIndex, bool reclone)
    {
        // With reclone set, the cashier is first reset to the loader's saved one, which discards
        // any cashier preview. The panel then lists owned and catalogue cashiers for this slot
        // from the indoor data.
        if (reclone)
        {
            Cashier = UnitySingleton<MyRestaurantDataLoader>.Instance.CashMachine;
        }
        ClearPanel();
        Items.ButtonReturn.SetActive(true);
        RefreshDicInnerItemCount();
        DicFilter_SpaceType_Inner(spaceIndex);
        // CheckNeedBuy returns false without a restaurant clone, so the controller's current
        // restaurant is adopted here before any purchase action runs.
        CloneCallerRestaurant = Camera.main.GetComponent<MyRestaurantController>().GetCurrentRestaurantData();
        CurrentRestaurantIndex = CloneCallerRestaurant.Index;
        foreach (KeyValuePair<string, int> pair in Dic_Filter)
        {
            GameObject targetItem = Instantiate(Items.BagPrefab, Vector2.zero, Quaternion.identity);
            targetItem.transform.SetParent(Items.ItemCollection.transform, false);
            DecorationPanelItem targetDecorationPanelItem = targetItem.GetComponent<DecorationPanelItem>();
            // The ID is split at the first underscore. For example, "X_12" gives the folder and
            // sprite name "X" and the number 12, shown as "$:12". An ID without an underscore
            // makes Substring throw.
            int lastIndexOfDecoID = pair.Key.IndexOf("_");
            string cashierName = pair.Key.Substring(0, lastIndexOfDecoID);

            string lastDigitString = pair.Key.Substring(lastIndexOfDecoID + 1, pair.Key.Length - 1 - lastIndexOfDecoID);
            int lastDigitCount = Convert.ToInt32(lastDigitString);


            targetDecorationPanelItem.SetItemNumText("$:" + lastDigitCount, true);
            targetDecorationPanelItem.SetImage_Root("MyRestaurant Inner/Sprite/Cashier/" + cashierName + "/" + cashierName);
            // Quantities are set only when the indoor counts are non-empty. Every filter key is
            // then expected in Dic_ItemNum, because both come from the indoor bag.
            if (Dic_ItemNum.Count != 0)
            {
                targetDecorationPanelItem.SetNum(Dic_ItemNum[pair.Key]);
            }
            Action act_ChangeSkin = () =>
            {
                // Takes an owned cashier from the indoor bag, returns the previous one if it was
                // owned, updates the cashier image and redraws the panel with reclone off so the
                // new choice is kept.
                DecorationData temp = GetItemFromInnerBag_ID(pair.Key);
                SetSpriteInnerItem(Cashier, temp);
                Cashier = temp;
                Items.CashierImage.sprite = Resources.Load<Sprite>("MyRestaurant Inner/Sprite/Cashier/" + cashierName + "/" + cashierName);
                HasChangeDecoration = true;
                // reclone stays false here; true would reset Cashier to the loader's value and
                // undo the selection just made.
                ShowScrollPanel_Cashier(spaceIndex, false);
                if (CheckNeedBuy())
                {
                    ShoppingCart.ShoppingButton.gameObject.SetActive(true);
                    if (lastItemCount < itemCount)
                        ShoppingCart.ShoppingButton.gameObject.GetComponent<Animator>().SetTrigger("Trigger");
                }
                else
                {
                    ShoppingCart.ShoppingButton.gameObject.SetActive(false);
                }
            };
            targetDecorationPanelItem.ButtonUnassign.onClick.AddListener(() =>
            {
                act_ChangeSkin();
            });
            targetDecorationPanelItem.ButtonImage.onClick.AddListener(() =>
            {
                act_ChangeSkin();
            });

        }
        // Catalogue cashiers for the slot come from the indoor catalogue. Buying creates an Index
        // -1 copy that CheckNeedBuy prices.
        foreach (DecorationData item in UnitySingleton<MyRestaurantDataLoader>.Instance.AllInnerDecorationList)
        {
            if (item.Slot == spaceIndex)
            {
                GameObject targetItem = Instantiate(Items.SellPrefab, Vector2.zero, Quaternion.identity);
                targetItem.transform.SetParent(Items.ItemCollection.transform, false);
                DecorationPanelItem targetDecorationPanelItem = targetItem.GetComponent<DecorationPanelItem>();

                targetDecorationPanelItem.SetPrice(item.Price);
                int lastIndexOfDecoID = item.DecorationID.IndexOf("_");
                string cashierName = item.DecorationID.Substring(0, lastIndexOfDecoID);
                string lastDigitString = item.DecorationID.Substring(lastIndexOfDecoID + 1, item.DecorationID.Length - 1 - lastIndexOfDecoID);
                int lastDigitCount = Convert.ToInt32(lastDigitString);

                targetDecorationPanelItem.SetItemNumText("$:" + lastDigitCount, true);
                targetDecorationPanelItem.SetImage_Root("MyRestaurant Inner/Sprite/Cashier/" + cashierName + "/" + cashierName);
                
                Action act_Buy = () =>
                {
                    // A fresh preview entry is built, so the indoor catalogue entry keeps its own
                    // Index.
                    DecorationData data = new DecorationData();
                    data.Index = -1;
                    data.Slot = item.Slot;
                    data.Type = item.Type;
                    data.Price = item.Price;
                    data.DecorationID = item.DecorationID;
                    SetSpriteInnerItem(Cashier, data);
                    Cashier = data;
                    Items.CashierImage.sprite = Resources.Load<Sprite>("MyRestaurant Inner/Sprite/Cashier/" + cashierName + "/" + cashierName);
                    HasChangeDecoration = true;
                    ShowScrollPanel_Cashier(spaceIndex, false);
                    if (CheckNeedBuy())
                    {
                        ShoppingCart.ShoppingButton.gameObject.SetActive(true);
                        if (lastItemCount < itemCount)
                            ShoppingCart.ShoppingButton.gameObject.GetComponent<Animator>().SetTrigger("Trigger");
                    }
                    else
                    {
                        ShoppingCart.ShoppingButton.gameObject.SetActive(false);
                    }
                };
                targetDecorationPanelItem.ButtonUnassign.onClick.AddListener(() =>
                {
                    act_Buy();
                });
                targetDecorationPanelItem.ButtonImage.onClick.AddListener(() =>
                {
                    act_Buy();
                });
            }
        }
    }
    /// <summary>
    /// Resets Cashier from the loader before drawing, so entering the panel starts from the saved
    /// cashier.
    /// </summary>
    public void ShowScrollPanel_Cashier(int spaceIndex)
    {
        ShowScrollPanel_Cashier(spaceIndex, true);
    }
    //輸出地板裝潢
    public void ShowScrollPanel_Floor(int spaceIndex, bool reclone)
    {
        // Floor panel with the same layout as the cashier panel. Floor IDs are used directly as
        // sprite names under two resource folders.
        if (reclone)
        {
            Floor = UnitySingleton<MyRestaurantDataLoader>.Instance.FloorMaterial;
        }
        ClearPanel();
        Items.ButtonReturn.SetActive(true);
        RefreshDicInnerItemCount();
        DicFilter_SpaceType_Inner(spaceIndex);
        CloneCallerRestaurant = Camera.main.GetComponent<MyRestaurantController>().GetCurrentRestaurantData();
        CurrentRestaurantIndex = CloneCallerRestaurant.Index;
        foreach (KeyValuePair<string, int> pair in Dic_Filter)
        {
            GameObject targetItem = Instantiate(Items.BagPrefab, Vector2.zero, Quaternion.identity);
            targetItem.transform.SetParent(Items.ItemCollection.transform, false);
            DecorationPanelItem targetDecorationPanelItem = targetItem.GetComponent<DecorationPanelItem>();
            targetDecorationPanelItem.SetImage(pair.Key);
            if (Dic_ItemNum.Count != 0)
            {
                targetDecorationPanelItem.SetNum(Dic_ItemNum[pair.Key]);
            }
            Action act_ChangeSkin = () =>
            {
                DecorationData temp = GetItemFromInnerBag_ID(pair.Key);
                SetSpriteInnerItem(Floor, temp);
                Floor = temp;
                // Both the floor surface image and its frame image are loaded from the chosen ID.
                // A missing resource leaves the sprite null.
                Items.FloorMateria.GetComponent<Image>().sprite = Resources.Load<Sprite>("MyRestaurant/Sprite/Inner/" + pair.Key);
                Items.FloorFrameImage.sprite = Resources.Load<Sprite>("MyRestaurant/Sprite/" + pair.Key);
                HasChangeDecoration = true;
                ShowScrollPanel_Floor(spaceIndex, false);
                if (CheckNeedBuy())
                {
                    ShoppingCart.ShoppingButton.gameObject.SetActive(true);
                    if (lastItemCount < itemCount)
                        ShoppingCart.ShoppingButton.gameObject.GetComponent<Animator>().SetTrigger("Trigger");
                }
                else
                {
                    ShoppingCart.ShoppingButton.gameObject.SetActive(false);
                }
            };
            targetDecorationPanelItem.ButtonUnassign.onClick.AddListener(() =>
            {
                act_ChangeSkin();
            });
            targetDecorationPanelItem.ButtonImage.onClick.AddListener(() =>
            {
                act_ChangeSkin();
            });
        }
        // Catalogue floors for the slot are offered as Index -1 previews priced in the cart.
        foreach (DecorationData item in UnitySingleton<MyRestaurantDataLoader>.Instance.AllInnerDecorationList)
        {
            if (item.Slot == spaceIndex)
            {
                GameObject targetItem = Instantiate(Items.SellPrefab, Vector2.zero, Quaternion.identity);
                targetItem.transform.SetParent(Items.ItemCollection.transform, false);
                DecorationPanelItem targetDecorationPanelItem = targetItem.GetComponent<DecorationPanelItem>();
                targetDecorationPanelItem.SetImage(item.DecorationID);
                targetDecorationPanelItem.SetPrice(item.Price);
                Action act_Buy = () =>
                {
                    DecorationData data = new DecorationData();
                    data.Index = -1;
                    data.Slot = item.Slot;
                    data.Type = item.Type;
                    data.Price = item.Price;
                    data.DecorationID = item.DecorationID;
                    SetSpriteInnerItem(Floor, data);
                    Floor = data;
                    Items.FloorMateria.GetComponent<Image>().sprite = Resources.Load<Sprite>("MyRestaurant/Sprite/Inner/" + item.DecorationID);
                    Items.FloorFrameImage.sprite = Resources.Load<Sprite>("MyRestaurant/Sprite/" + item.DecorationID);
                    HasChangeDecoration = true;
                    ShowScrollPanel_Floor(spaceIndex, false);
                    if (CheckNeedBuy())
                    {
                        ShoppingCart.ShoppingButton.gameObject.SetActive(true);
                        if (lastItemCount < itemCount)
                            ShoppingCart.ShoppingButton.gameObject.GetComponent<Animator>().SetTrigger("Trigger");
                    }
                    else
                    {
                        ShoppingCart.ShoppingButton.gameObject.SetActive(false);
                    }
                };
                targetDecorationPanelItem.ButtonUnassign.onClick.AddListener(() =>
                {
                    act_Buy();
                });
                targetDecorationPanelItem.ButtonImage.onClick.AddListener(() =>
                {
                    act_Buy();
                });
            }
        }
    }
    //輸出地板裝潢
    public void ShowScrollPanel_Floor(int spaceIndex)
    {
        // Redraws the floor panel without resetting Floor from the loader, so any unbought floor
        // preview stays selected.
        ShowScrollPanel_Floor(spaceIndex, false);
    }
    //回覆Inner物件
    public void ResetInnerRestaurant()
    {
        // Points the bags and the three indoor pieces back at the loader's data, then redraws the
        // floor, the cashier and the chairs to match. The cashier and seat IDs must contain an
        // underscore, and the seat suffix must be an integer.
        MyDecorationDataClone = UnitySingleton<MyRestaurantDataLoader>.Instance.UnusedDecorationList;
        MyInnerDecorationDataClone = UnitySingleton<MyRestaurantDataLoader>.Instance.UnusedInnerDecorationList;
        Seat = UnitySingleton<MyRestaurantDataLoader>.Instance.Seat;
        Floor = UnitySingleton<MyRestaurantDataLoader>.Instance.FloorMaterial;
        Cashier = UnitySingleton<MyRestaurantDataLoader>.Instance.CashMachine;
        Items.FloorMateria.GetComponent<Image>().sprite = Resources.Load<Sprite>("MyRestaurant/Sprite/Inner/" + Floor.DecorationID);
        Items.FloorFrameImage.sprite = Resources.Load<Sprite>("MyRestaurant/Sprite/" + Floor.DecorationID);

        // The cashier sprite path repeats the name before the first underscore as both folder and
        // file name.
        string cashierName = Cashier.DecorationID.Split('_')[0];
        Items.CashierImage.sprite = Resources.Load<Sprite>("MyRestaurant Inner/Sprite/Cashier/" + cashierName + "/" + cashierName);
        string spriteName = Seat.DecorationID.Split('_')[0];
        // The seat's numeric suffix chooses the chair layout in SetChairLayOut.
        int count = Convert.ToInt32(Seat.DecorationID.Split('_')[1]);
        SetChairLayOut(spriteName, count);
    }
    //設定地板材質
    public void SetFloor(string name)
    {
        // Applies a floor sprite by ID without changing the Floor field.
        Items.FloorMateria.GetComponent<Image>().sprite = Resources.Load<Sprite>("MyRestaurant/Sprite/Inner/" + name);
        Items.FloorFrameImage.sprite = Resources.Load<Sprite>("MyRestaurant/Sprite/" + name);
    }
    //輸出方位UI
    #region DirectionUI
    public void ShowScrollPanel_Chair(int spaceIndex, bool reclone)
    {
        // Seat panel. Each seat ID yields a sprite name and a chair count shown as "x" plus the
        // count. Owned seats come from the indoor bag, and catalogue seats are offered as
        // previews.
        if (reclone)
        {
            Seat = UnitySingleton<MyRestaurantDataLoader>.Instance.Seat;
        }
        ClearPanel();
        Items.ButtonReturn.SetActive(true);
        RefreshDicInnerItemCount();
        DicFilter_SpaceType_Inner(spaceIndex);
        CloneCallerRestaurant = Camera.main.GetComponent<MyRestaurantController>().GetCurrentRestaurantData();
        CurrentRestaurantIndex = CloneCallerRestaurant.Index;
        foreach (KeyValuePair<string, int> pair in Dic_Filter)
        {
            GameObject targetItem = Instantiate(Items.BagPrefab, Vector2.zero, Quaternion.identity);
            targetItem.transform.SetParent(Items.ItemCollection.transform, false);
            DecorationPanelItem targetDecorationPanelItem = targetItem.GetComponent<DecorationPanelItem>();
            // For example, "X_4" shows sprite "X" with "x4". A suffix that is not an integer makes
            // Convert.ToInt32 throw.
            string spriteName = pair.Key.Split('_')[0];
            int count = Convert.ToInt32(pair.Key.Split('_')[1]);
            targetDecorationPanelItem.SetImage(spriteName);
            targetDecorationPanelItem.SetItemNumText("x" + count, false);
            if (Dic_ItemNum.Count != 0)
            {
                targetDecorationPanelItem.SetNum(Dic_ItemNum[pair.Key]);
            }          
            Action changeSkin = () =>
            {
                // Swaps in an owned seat, returning the previous one if it was owned, lays out the
                // chairs for its count and redraws the panel without resetting Seat.
                DecorationData tempDecorationData = GetItemFromInnerBag_ID(pair.Key);
                SetSpriteInnerItem(Seat, tempDecorationData);
                Seat = tempDecorationData;
                string tempSpriteName = tempDecorationData.DecorationID.Split('_')[0];
                int tempCount = Convert.ToInt32(tempDecorationData.DecorationID.Split('_')[1]);
                HasChangeDecoration = true;
                SetChairLayOut(tempSpriteName, tempCount);
                ShowScrollPanel_Chair(spaceIndex, false);
                if (CheckNeedBuy())
                {
                    ShoppingCart.ShoppingButton.gameObject.SetActive(true);
                    if (lastItemCount < itemCount)
                        ShoppingCart.ShoppingButton.gameObject.GetComponent<Animator>().SetTrigger("Trigger");
                }
                else
                {
                    ShoppingCart.ShoppingButton.gameObject.SetActive(false);
                }
            };           
            targetDecorationPanelItem.ButtonUnassign.onClick.AddListener(() =>
            {
                changeSkin();
            });
            targetDecorationPanelItem.ButtonImage.onClick.AddListener(() =>
            {
                changeSkin();
            });
        }
        // Catalogue seats for this slot. The sprite name and count are parsed once per entry and
        // reused by the buy action.
        foreach (DecorationData item in UnitySingleton<MyRestaurantDataLoader>.Instance.AllInnerDecorationList)
        {
            if (item.Slot == spaceIndex)
            {
                GameObject targetItem = Instantiate(Items.SellPrefab, Vector2.zero, Quaternion.identity);
                targetItem.transform.SetParent(Items.ItemCollection.transform, false);
                DecorationPanelItem targetDecorationPanelItem = targetItem.GetComponent<DecorationPanelItem>();
                string spriteName = item.DecorationID.Split('_')[0];
                int count = Convert.ToInt32(item.DecorationID.Split('_')[1]);
                targetDecorationPanelItem.SetImage(spriteName);
                targetDecorationPanelItem.SetPrice(item.Price);
                targetDecorationPanelItem.SetItemNumText("x" + count, false);
                Action Act_Buy = () =>
                {                    
                    // The preview copy carries Index -1 so the seat appears in the cart until
                    // bought or trashed.
                    DecorationData data = new DecorationData();
                    data.Index = -1;
                    data.Slot = item.Slot;
                    data.Type = item.Type;
                    data.Price = item.Price;
                    data.DecorationID = item.DecorationID;
                    SetSpriteInnerItem(Seat, data);
                    Seat = data;
                    SetChairLayOut(spriteName, count);
                    HasChangeDecoration = true;
                    ShowScrollPanel_Chair(spaceIndex, false);
                    if (CheckNeedBuy())
                    {
                        ShoppingCart.ShoppingButton.gameObject.SetActive(true);
                        if (lastItemCount < itemCount)
                            ShoppingCart.ShoppingButton.gameObject.GetComponent<Animator>().SetTrigger("Trigger");
                    }
                    else
                    {
                        ShoppingCart.ShoppingButton.gameObject.SetActive(false);
                    }
                };
                targetDecorationPanelItem.ButtonUnassign.onClick.AddListener(() =>
                {
                    Act_Buy();
                });
                targetDecorationPanelItem.ButtonImage.onClick.AddListener(() =>
                {
                    Act_Buy();
                });
            }
        }
    }
    public void ShowScrollPanel_Chair(int spaceIndex)
    {
        // Draws the seat panel without resetting Seat from the loader.
        ShowScrollPanel_Chair(spaceIndex, false);
    }
    //座位方位調整
    public void SetChairLayOut(string name, int count)
    {
        // Hides every chair, then enables the chairs for the count. Any count other than 3, 4 or 5
        // leaves all chairs hidden and only logs.
        foreach (GameObject item in Items.Chairs)
        {
            item.SetActive(false);
        }
        // Count 3 shows chairs 0, 2 and 4. Count 4 shows 0, 4, 5 and 6. Count 5 shows 0 through 4.
        switch (count)
        {
            case 3://上下擺
                Items.Chairs[0].SetActive(true);
                Items.Chairs[2].SetActive(true);
                Items.Chairs[4].SetActive(true);
                break;
            case 4://上下左右擺
                Items.Chairs[0].SetActive(true);
                Items.Chairs[4].SetActive(true);
                Items.Chairs[5].SetActive(true);
                Items.Chairs[6].SetActive(true);
                break;
            case 5://上&左右左右擺
                for (int i = 0; i < 5; i++)
                {
                    Items.Chairs[i].SetActive(true);
                }
                break;
            default:
                Debug.Log("輸入錯的數字範圍");
                break;
        }
        // All chair images get the same sprite, loaded by seat name from the MyRestaurant/Sprite
        // folder, whatever the layout.
        foreach (Image chair in Items.ChairSprites)
        {
            chair.sprite = Resources.Load<Sprite>("MyRestaurant/Sprite/" + name);
        }
    }
    #endregion
    #endregion
}
