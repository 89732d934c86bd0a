/*
 * Builds and refreshes the in-game activity pages: daily check-in, weekly lottery, recharge
 * streaks and totals, single recharges, VIP card rewards, friend invitations and bonus points.
 * Each time the component is enabled, it invokes the InitActionInfo event, and that event's
 * listeners call the Init_* method for this page. Each Init_* method posts a request through
 * BearClient and uses the returned response right away. It then destroys the rows already under
 * the page's content parent and clones one prefab row per entry in the response. After that it
 * fills the row's texts and icons and wires its button. Claiming a reward, redeeming a coupon or
 * entering a code posts a further request, shows a HintFrame with the result and may refresh the
 * bonus total or rebuild the page.
 */
using Assets.Resource.Common.Script.DataAccess.BearClient;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;


/// <summary>
/// 活動管理
/// </summary>
public class ActionManager : MonoBehaviour
{
    /// <summary>
    /// 可以領的活動資料
    /// </summary>
    private static CheckMonthlyActivityRewardResponse CheckListInfo;
    /// <summary>
    /// Both responses are static, so every ActionManager instance shares them and they persist
    /// across enable cycles. Init_Lottery overwrites LotteryInfo on every call. CheckListInfo is
    /// reused by Init_CheckList and CreateCheckListContent.
    /// </summary>
    private static CheckWeeklyActivityRewardResponse LotteryInfo;

    //活動持續時間
    public int ProgressCurrent;
    // 獎品總數
    public int ProgressMax;
    //任務列表
    public List<ActionControl> MissionList;
    // ***管理與類型***//
    public ActionManager_Type ManagerType;

    /// <summary>
    /// Display prefixes and button captions kept as fields; the methods below build their texts
    /// from GameData.GameTextList keys or inline literals instead.
    /// </summary>
    private string DateFrome = "兌換截止日期:";
    private string SellFrome = "市價NT.";
    private string GiftFrome = "剩餘";

    private string Button_Daily_Text_1 = "領取";
    private string Button_Daily_Text_2 = "已領取";
    private string Button_BounsLog_Text_1 = "使用";
    private string Button_BounsLog_Text_2 = "已使用";
    private string Button_Points_Text_1 = "兌換";
    private string Button_Points_Text_2 = "已兌換";
    /// <summary>
    /// Public, so the Inspector can override these values. UpdateCheckListInfo compares
    /// CheckMarkStatus.text against CheckMarkStatusFrame_1, so the two must stay identical for that
    /// check to hold.
    /// </summary>
    public string CheckMarkLogFrame = "本月已簽到 ";
    public string CheckMarkStatusFrame_1 = "今日已簽到";
    public string CheckMarkStatusFrame_2 = "今日未簽到";

    /// <summary>
    /// Button captions for the VIP card page.
    /// </summary>
    public string VipCard_Button_Buy = "購買";
    public string VipCard_Button_Get = "領取";

    // ***離開關閉時間 ***//
    public float ActionTime = -1;

    /// <summary>
    /// 進度條文字格式
    /// </summary>
    /// <param name="Current">當前目</param>
    /// <param name="Max">目前總數</param>
    /// <returns></returns>
    public string ProgressFormat(int Current, int Max)
    {
        // Joins the two counts with a slash; for example, Current 3 and Max 10 give "3/10".
        return string.Format("{0}/{1}", Current, Max);
    }

    /// <summary>
    /// 剩餘天數
    /// </summary>
    /// <param name="Day"></param>
    /// <returns></returns>
    public string DayFormat(int Day)
    {
        // Wraps the day count in the remaining-days phrase; for example, 5 becomes the phrase with
        // 5 inserted.
        return string.Format("剩餘{0}天", Day);
    }


    /// <summary>
    /// 格式化倒數日期
    /// </summary>
    /// <param name="tempTime">格式化當下時間</param>
    /// <returns></returns>
    public string ActionTimeFormat(float tempTime)
    {
        // -1 marks "not yet set", so only the first call stores tempTime. Later calls ignore their
        // argument and format the stored ActionTime, unless something else changes it.
        if (ActionTime.Equals(-1))
        {
            ActionTime = tempTime;
        }
        // Splits the seconds into day, hour, minute and second parts; for example, 90061 seconds
        // gives 1 day, 1 hour, 1 minute and 1 second.
        TimeFormat = TimeSpan.FromSeconds(ActionTime);
        return string.Format("倒數計時:{0}天,{1}時,{2}分,{3}秒", TimeFormat.Days, TimeFormat.Hours, TimeFormat.Minutes, TimeFormat.Seconds);
    }
    /// <summary>
    /// 時間轉換格式
    /// </summary>
    private TimeSpan TimeFormat;


    /// <summary>
    /// 傳送每日簽到任務數
    /// </summary>
    public event EventHandler<UIData> Sign_UIList;
    public UIData MyCs;
    // ***初始化UI***//
    /// <summary>
    /// 簽到獎勵資訊
    /// </summary>
    public class DailyData
    {
        public Sprite Infoimage;
        public string InfoName;
        public string InfoContent;
        public event EventHandler InfoOnclick;
    }

    /// <summary>
    /// 紅利兌換
    /// </summary>
    [Serializable]
    public class BounsPoints
    {
        /// <summary>
        /// Scene references for the bonus-points pages. The Content_* objects are the parents that
        /// get cleared and refilled, and the Missison_* controls are the row templates cloned into
        /// them. BounsNum shows the player's bonus total.
        /// </summary>
        [Header("內容物件")]
        public GameObject Content_Daily;
        public GameObject Content_BounsLog;
        public GameObject Content_Points;
        public TMPro.TextMeshProUGUI BounsNum;
        [Header("任務產生物件")]
        public ActionControl Missison_Daily;
        public ActionControl Missison_BounsLog;
        public ActionControl Missison_Points;
        [Header("紅利兌換提示頁面")]
        public GameObject BounsLog_Tips;


    }
    /// <summary>
    /// Plain holder for the display values of one coupon entry.
    /// </summary>
    public class BounsLogData
    {
        public Sprite Infoimage;
        public string InfoName;
        public string InfoContent;
        public string InfoDate;
        public event EventHandler InfoOnclick;

    }
    /// <summary>
    /// Plain holder for the display values of one bonus product, including its market price, point
    /// cost and remaining stock.
    /// </summary>
    public class PointsData
    {
        public Sprite Infoimage;
        public string InfoName;
        public string InfoContent;
        public string InfoDate;
        public int Sell_NT;
        public int Sell_Point;
        public int Gift_Num;
        public event EventHandler InfoOnclick;
    }

    #region InitPage
    /// <summary>
    /// 簽到
    /// </summary>
    [Serializable]
    public class CheckList
    {
        /// <summary>
        /// Content is the check-in list parent, and Mission is the row template. CheckMarkLog shows
        /// "checked days / total days", and CheckMarkStatus shows whether today is checked.
        /// </summary>
        [Header("內容物件")]
        public GameObject Content;
        public TMPro.TextMeshProUGUI CheckMarkLog;
        public TMPro.TextMeshProUGUI CheckMarkStatus;
        [Header("任務產生物件")]
        public ActionControl Mission;

    }

    /// <summary>
    /// 福袋
    /// </summary>
    [Serializable]
    public class Lottery
    {
        /// <summary>
        /// Lottery rows are cloned from Mission into Content by Init_Lottery.
        /// </summary>
        [Header("內容物件")]
        public GameObject Content;
        public TMPro.TextMeshProUGUI TextDate;
        [Header("任務產生物件")]
        public ActionControl Mission;
    }
    /// <summary>
    /// Holds the same set of references as the other pages; no Init method in this class fills it.
    /// </summary>
    [Serializable]
    public class HappyHour
    {

        [Header("內容物件")]
        public GameObject Content;
        public TMPro.TextMeshProUGUI TextDate;
        [Header("任務產生物件")]
        public ActionControl Mission;

    }
    /// <summary>
    /// 儲值狂歡
    /// </summary>
    [Serializable]
    public class AddValue
    {
        /// <summary>
        /// AddValueInfo is the header frame that shows the newest streak entry. Content receives
        /// the earlier streak entries as cloned Mission rows.
        /// </summary>
        [Header("內容物件")]
        public GameObject Content;
        [Tooltip("連續儲值獎勵")]
        public ActionControl AddValueInfo;
        [Tooltip("連續儲值領獎按鈕")]
        public UnityEngine.UI.Button AddValueInfoButton;
        [Tooltip("連續儲值天數文字")]
        public TMPro.TextMeshProUGUI AddValueDateInfo;
        public TMPro.TextMeshProUGUI TextDate;
        [Header("任務產生物件")]
        public ActionControl Mission;
    }
    /// <summary>
    /// References for the accumulated-recharge page filled by Init_AddVauleLog.
    /// </summary>
    [Serializable]
    public class AddValueLog
    {
        [Header("內容物件")]
        public GameObject Content;
        public TMPro.TextMeshProUGUI TextDate;
        [Header("任務產生物件")]
        public ActionControl Mission;

    }
    /// <summary>
    /// References for the single-recharge page filled by Init_SingleAddValue.
    /// </summary>
    [Serializable]
    public class SingleAddValue
    {
        [Header("內容物件")]
        public GameObject Content;
        public TMPro.TextMeshProUGUI TextDate;
        [Header("任務產生物件")]
        public ActionControl Mission;

    }
    /// <summary>
    /// References for the VIP card page filled by Init_VIPCard.
    /// </summary>
    [Serializable]
    public class VipCard
    {
        [Header("內容物件")]
        public GameObject Content;
        public TMPro.TextMeshProUGUI TextDate;
        [Header("任務產生物件")]
        public ActionControl Mission;

    }
    /// <summary>
    /// TextCode shows the player's own invite code, and TextProgress shows claimed friends over
    /// total friends. AddFriend is hidden once the player has entered someone else's code.
    /// </summary>
    [Serializable]
    public class FriendQuest
    {
        [Header("內容物件")]
        public GameObject Content;
        public TMPro.TextMeshProUGUI TextCode;
        public TMPro.TextMeshProUGUI TextProgress;
        public UnityEngine.UI.Button AddFriend;
        [Header("任務產生物件")]
        public ActionControl Mission;

    }

    #endregion
    /// <summary>
    /// One reference group per page. A given ActionManager normally uses only the group whose Init
    /// method its InitActionInfo event calls, but all groups are serialized.
    /// </summary>
    public BounsPoints bounsPoints;
    public CheckList checkList;
    public Lottery lottery;
    public AddValue addValue;
    public AddValueLog addValueLog;
    public SingleAddValue singleAddValue;
    public HappyHour happyHour;
    public VipCard vipCard;
    public FriendQuest friendQuest;




    //  ***畫面***//

    public void OnEnable() {
        // Runs the page's initialization every time the object becomes active, so reopening a page
        // always re-requests its data and rebuilds its rows.
        InitUnfo();
        
    }

    /// <summary>
    /// The listeners on this event decide which Init_* method runs for this manager.
    /// Get_BounsProduct also re-invokes it to rebuild the page after a redemption.
    /// </summary>
    public UnityEvent InitActionInfo;
    private void InitUnfo()
    {
        // When no event object exists, the method only logs and returns, so nothing is built.
        if (InitActionInfo == null)
        {
            Debug.Log(">>> 尚未加載要初始化的活動項目");
            return;
        }
        InitActionInfo.Invoke();
        Debug.LogFormat(">>> 執行[ {0} ]活動頁面初始化",ManagerType.ToString());
    }


    /// <summary>
    /// 傳入對應字串獲得物品路徑
    /// </summary>
    /// <param name="temp"></param>
    private string path(string temp)
    {

        // Resolves an item ID to a Resources path. It first tries the ingredient sprite folder and
        // falls back to the item icon folder without checking it. Callers therefore load the
        // returned path again and skip the icon when that load fails.
        string path = "MiniGame/Ingredient/" + temp;
        if (Resources.Load<Sprite>("MiniGame/Ingredient/" + temp))
        {
            return "MiniGame/Ingredient/" + temp;
        }
        return "Common/Sprite/ItemIcon/" + temp;
    }


    /// <summary>
    ///  用於取得網路圖片
    /// </summary>
    /// <param name="Path"> 網路圖片路徑</param>
    /// <param name="target"> 修改圖片物件 </param>
    /// <returns></returns>
    private IEnumerator Get_WWW_Picture(string Path, Image target)
    {
        // A coroutine that downloads an image with the legacy WWW API and waits until the download
        // finishes before reading the texture.
        WWW web_Sprite = new WWW(Path);
        yield return web_Sprite;
        Texture2D temp = web_Sprite.texture;
        // Builds a sprite covering the whole downloaded texture, with its pivot at the bottom-left
        // corner (Vector2.zero).
        Sprite tempSprite = Sprite.Create(temp, new Rect(0, 0, temp.width, temp.height), Vector2.zero);
        target.sprite = tempSprite;

    }
    /// <summary>
    /// 依活動狀態設定 Button
    /// </summary>
    /// <param name="Status">活動狀態 0未領取 1已領取</param>
    /// <param name="ID">活動ID</param>
    /// <param name="tempGo">獲得ButtonRoot位置</param>
    /// <param name="tempBtn">獲得Button</param>
    private void Set_ButtonFunction(int Status, int ID, Transform tempGo, Button tempBtn)
    {

        // Status -1 shows the receive caption on a disabled button, 0 shows it on an enabled
        // button, and 1 shows the received caption on a disabled button. Any other value leaves
        // the interactable state and caption as they were.
        switch (Status)
        {
            case -1:
                tempBtn.interactable = false;
                tempGo.GetChild(0).GetComponent<TMPro.TextMeshProUGUI>().text = GameData.GameTextList["TM_Receive"].Text;
                break;
            case 0:
                tempBtn.interactable = true;
                tempGo.GetChild(0).GetComponent<TMPro.TextMeshProUGUI>().text = GameData.GameTextList["TM_Receive"].Text;
                break;
            case 1:
                tempBtn.interactable = false;
                tempGo.GetChild(0).GetComponent<TMPro.TextMeshProUGUI>().text = GameData.GameTextList["TM_Received"].Text;
                Debug.Log(GameData.GameTextList["TM_Received"].Text);
                break;
        }
        //initialize button functions
        tempBtn.onClick.RemoveAllListeners();
        // The click listener is installed whatever the status is. Old listeners are removed first,
        // so a rebuilt row never ends up with two claim handlers. On click, it posts the claim,
        // then disables the button and sets the received caption.
        UnityAction Get = new UnityAction(delegate
        {
            Get_ActivityReward(ID);
            tempBtn.interactable = false;
            tempGo.GetChild(0).GetComponent<TMPro.TextMeshProUGUI>().text = GameData.GameTextList["TM_Received"].Text;
        });
        tempBtn.onClick.AddListener(Get);

    }


    /// <summary>
    /// 通用活動獲得按鈕傳送資訊
    /// </summary>
    /// <param name="ID"></param>
    private void Get_ActivityReward(int ID, GameObject tempObj)
    {

        // Same claim request as the single-argument overload. On success, it also refreshes the
        // bonus total and destroys the given row object.
        ReceiveActivityRewardRequest Send = new ReceiveActivityRewardRequest();
        Send.ActivityID = ID;


        var In = BearClient.POST<ReceiveActivityRewardRequest, ReceiveActivityRewardResponse>(Send);
        if (In.IsSuccess)
        {
            HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Hint", "TM_CheckGet", "TM_OK");
            // Destroy is deferred by Unity to the end of the frame, so the row stays visible until
            // then.
            UpdateMyBonus(); Destroy(tempObj);
        }
        else
        {
            HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Hint", "TM_CheckGet_Fail", "TM_OK");
        }

    }

    private void Get_ActivityReward(int ID)
    {

        ReceiveActivityRewardRequest Send = new ReceiveActivityRewardRequest();
        Send.ActivityID = ID;


        // BearClient.POST returns the typed response directly. Success shows the "got it" hint and
        // refreshes the bonus total; failure shows only the failure hint.
        var In = BearClient.POST<ReceiveActivityRewardRequest, ReceiveActivityRewardResponse>(Send);
        if (In.IsSuccess)
        {
            HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Hint", "TM_CheckGet", "TM_OK");
            UpdateMyBonus();
        }
        else
        {
            HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Hint", "TM_CheckGet_Fail", "TM_OK");
        }

    }

    /// <summary>
    /// 紅利兌換優惠券傳送訊息
    /// </summary>
    /// <param name="ID"></param>
    private void Get_BounsProduct(int ID)
    {

        // Redeems a bonus product by its BonusActivityID. On success, it refreshes the bonus total
        // and re-runs InitUnfo, so the page is rebuilt with the updated stock.
        GetBonusProductCouponRequest Send = new GetBonusProductCouponRequest();
        Send.ProductID = ID;

        var In = BearClient.POST<GetBonusProductCouponRequest, GetBonusProductCouponResponse>(Send);
        if (In.IsSuccess)
        {
            HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_HintConvert_OK", "TM_HintConvert_OK_Tips", "TM_OK");
            UpdateMyBonus();
            InitUnfo();
        }
        else
        {
            HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_HintConvert_Fail", "TM_HintConvert_Fail_Tips", "TM_OK");

        }

    }
    /// <summary>
    /// 更新最新紅利點數
    /// </summary>
    public void UpdateMyBonus()
    {

        // Reads the current bonus total from the server and writes it into BounsNum. If the
        // request fails or BounsNum is not assigned, the displayed value stays unchanged.
        GetPlayerBonusRequest Send = new GetPlayerBonusRequest();

        var In = BearClient.POST<GetPlayerBonusRequest, GetPlayerBonusResponse>(Send);
        if (In.IsSuccess)
        {

            // Pages without a bonus counter leave BounsNum unassigned, and this check lets them
            // call the method too.
            if (bounsPoints.BounsNum != null)
            {
                bounsPoints.BounsNum.text = In.Bonus.ToString();
            }

        }

    }

    /// <summary>
    /// 日期轉成字串
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public string ConvertDateTime(DateTime time)
    {
        // The built-in deadline prefix is used only when the localized key TM_HintEndTime is
        // missing from GameData.GameTextList.
        string HintEndTime = "兌換截止:";
        if (GameData.GameTextList.ContainsKey("TM_HintEndTime"))
        {
            HintEndTime = GameData.GameTextList["TM_HintEndTime"].Text;
        }
        // Year, month and day are written without zero padding and separated by slashes; for
        // example, month 3 and day 7 appear as 3 and 7.
        string Date = HintEndTime
         + string.Format("{0}/{1}/{2}", time.Year, time.Month, time.Day);

        return Date;
    }


    public void Init_Lottery()
    {
        // Fetches the weekly activity list into the shared LotteryInfo. It then clears the old
        // rows and creates one row per entry, in list order.
        CheckWeeklyActivityRewardRequest InfoRequest = new CheckWeeklyActivityRewardRequest();

        LotteryInfo = BearClient.POST<CheckWeeklyActivityRewardRequest, CheckWeeklyActivityRewardResponse>(InfoRequest);

        //移除子物件
        if (lottery.Content.transform.childCount > 0)
        {
            // Unity's Destroy takes effect at the end of the frame, so childCount does not shrink
            // during the loop and every existing child is visited once.
            for (int counts = 0; counts < lottery.Content.transform.childCount; counts++)
            {
                Destroy(lottery.Content.transform.GetChild(counts).gameObject);
            }
        }

        // Uses the count from the fresh response, so the number of rows always matches the latest
        // server list.
        int tempCount = LotteryInfo.ActivityRewardList.Count;

        for (int i = 0; i < tempCount; i++)
        {
            CreateLotteryContent(i);
        }

    }

    private void CreateLotteryContent(int Index)
    {
        // The template's GameObject is cloned and parented under Content. The scale is reset to
        // one because reparenting under a scaled UI parent can change it.
        GameObject Go = Instantiate(lottery.Mission.gameObject);
        Go.transform.SetParent(lottery.Content.transform);
        Go.transform.localScale = Vector3.one;


        ActionControl CS = 
            Go.GetComponent<ActionControl>();

        //本週第N筆內容標題
        CS.Lottery.MissionInfo.text =
            LotteryInfo.ActivityRewardList[Index].ActivityTitle;

        //本週第N筆內容進度
        int tempCurrent = LotteryInfo.ActivityRewardList[Index].CurrentValue;
        int tempRequest = LotteryInfo.ActivityRewardList[Index].RequireValue;
        // Shows progress as current over required; for example, 2 of 5 tasks appears as "2/5".
        CS.Lottery.MissionNum.text = tempCurrent + "/" + tempRequest;

        //本週第N筆內容獎勵預覽 icon　
        for (int i = 0,tempCount = 
            LotteryInfo.ActivityRewardList[Index].RewardList.Count;
            i < tempCount;
            i++)
        {
            // Writes one reward icon and quantity per reward. The prefab must provide at least as
            // many MissionType and MissionBouns slots as the entry has rewards. Icons that fail to
            // load keep the template's sprite.
            string itemID = LotteryInfo.ActivityRewardList[Index].RewardList[i].ItemID;
            if (Resources.Load<Sprite>(path(itemID)))
            {
                CS.Lottery.MissionType[i].sprite =
               Resources.Load<Sprite>(path(itemID));
            }

            CS.Lottery.MissionBouns[i].text =
                LotteryInfo.ActivityRewardList[Index].RewardList[i].Qty.ToString();

        }


        /// <summary>
        /// 用於形成可以領取 按鈕的判斷
        /// </summary>
        var ReceiveStatus = LotteryInfo.ActivityRewardList[Index].ReceiveStatus;
        // Each row's status and ActivityID go to Set_ButtonFunction, which sets the caption, the
        // interactable state and the claim listener.
        var ID = LotteryInfo.ActivityRewardList[Index].ActivityID;
        var button_module = CS.Lottery.button.transform;
        var button = CS.Lottery.button;
        Set_ButtonFunction(ReceiveStatus, ID, button_module, button);
       
    }

    public  void Init_CheckList()
    {
        // On first use, it fetches the monthly check-in data, builds the rows, then refreshes the
        // counters. Later calls find the static cache filled and refresh first, so the rows are
        // built from newly fetched data.
        int tempCount;
        // CheckListInfo is static, so after the first page open this branch runs for every
        // instance.
        if (CheckListInfo != null)
        {
            Debug.LogFormat(">>> 已有「{0}」資料",ManagerType.ToString()); 
            // UpdateCheckListInfo re-posts the request and replaces CheckListInfo before the rows
            // are rebuilt below.
            UpdateCheckListInfo();
            
            tempCount = CheckListInfo.ActivityRewardList.Count;
            //移除子物件
            if (checkList.Content.transform.childCount > 0)
            {
                for (int counts = 0; counts < checkList.Content.transform.childCount; counts++)
                {
                    Destroy(checkList.Content.transform.GetChild(counts).gameObject);
                }
            }
            for (int i = 0; i < tempCount; i++)
            {
                CreateCheckListContent(i);
            }
            return;
        }
        // First-time path: the response stored here is reused by CreateCheckListContent for each
        // row.
        CheckMonthlyActivityRewardRequest Send = new CheckMonthlyActivityRewardRequest();



        CheckListInfo = BearClient.POST<CheckMonthlyActivityRewardRequest, CheckMonthlyActivityRewardResponse>(Send);

        tempCount = CheckListInfo.ActivityRewardList.Count;
        //移除子物件
        if (checkList.Content.transform.childCount > 0)
        {
            for (int counts = 0; counts < checkList.Content.transform.childCount; counts++)
            {
                Destroy(checkList.Content.transform.GetChild(counts).gameObject);
            }
        }
        for (int i = 0; i < tempCount; i++)
        {
            CreateCheckListContent(i);
        }
    
        // Runs after the rows are built. It posts the monthly request again and updates the
        // counter and today's status labels.
        UpdateCheckListInfo();
    }

    /// <summary>
    /// 加入更新獲得物品的方法
    /// </summary>
    /// <param name="Index"></param>
    private void CreateCheckListContent(int Index)
    {
        // Builds one check-in day. Its state depends on how the entry's ActivityID compares with
        // the response-wide CurrentActivityID and ReceiveStatus.
        var itemID = CheckListInfo.ActivityRewardList[Index].ItemID;
        GameObject Go = Instantiate(checkList.Mission.gameObject);
        Go.transform.SetParent(checkList.Content.transform);
        Go.transform.localScale = Vector3.one;


        ActionControl CS = Go.GetComponent<ActionControl>();

        //set Gift number
        CS.CheckList.giftNum.text =
            CheckListInfo.ActivityRewardList[Index].Qty.ToString();

        //set image
        if (Resources.Load<Sprite>(path(itemID)))
        {
            CS.CheckList.image.sprite =
            Resources.Load<Sprite>(path(itemID));
        }
        /// <summary>
        /// 用於形成可以領取 按簽到的判斷，也要依照狀態變換UI顯示
        /// </summary>



        //segmentation function
        UnityAction Got = new UnityAction(delegate
        {
            // There are three display states. "Got" means claimable: no check mark and the button
            // enabled. "Cant_Get" means a future day: no check mark and the button disabled.
            // "GotCheck" means claimed: check mark shown and the button disabled.
            CS.CheckList.checkMark.SetActive(false);
            CS.CheckList.button.interactable = true;
        });
        UnityAction Cant_Get = new UnityAction(delegate
        {
            CS.CheckList.checkMark.SetActive(false);
            CS.CheckList.button.interactable = false;
        });
        UnityAction GotCheck = new UnityAction(delegate
        {
            CS.CheckList.checkMark.SetActive(true);
            CS.CheckList.button.interactable = false;
        });




        var _ActivityID = CheckListInfo.ActivityRewardList[Index].ActivityID;
        // Only the entry matching CurrentActivityID is today. The response-level ReceiveStatus
        // applies to it alone: 0 means it can be claimed, 1 means it was already claimed.
        if (_ActivityID.Equals(CheckListInfo.CurrentActivityID))
        {
            // A ReceiveStatus other than 0 or 1 leaves today's row in the template's state, with
            // no listener added.
            switch (CheckListInfo.ReceiveStatus)
            {
                case 0:
                    Got.Invoke();
                    int ID = CheckListInfo.ActivityRewardList[Index].ActivityID;

                    // Clicking today's row marks it claimed first, then posts the claim and
                    // refreshes the counters. It also refreshes the player account display when a
                    // UIManager instance exists.
                    UnityAction Get = new UnityAction(delegate
                    {
                        GotCheck.Invoke();
                        Get_ActivityReward(ID);
                        // Posts the monthly request again, so the "checked this month" count and
                        // today's status reflect the claim just made.
                        UpdateCheckListInfo();
                        if(UIManager.instance != null)
                        {
                            UIManager.instance.UpdatePlayerAccount();
                        }
                    });

                    CS.CheckList.button.onClick.RemoveAllListeners();
                    CS.CheckList.button.onClick.AddListener(Get);


                    break;
                case 1:
                    GotCheck.Invoke();
                    break;
            }
        }
        else if(CheckListInfo.ActivityRewardList[Index].ActivityID < CheckListInfo.CurrentActivityID)
        {
            // Entries with a lower ActivityID than today are shown as already checked.
            GotCheck.Invoke();
        }
        else
        {
            // Entries after today are shown unchecked and cannot be clicked.
            Cant_Get.Invoke();
        }

    }

    /// <summary>
    /// 更新日常簽到數據
    /// </summary>
    private void UpdateCheckListInfo()
    {
        // Fetches the monthly data again and replaces the shared cache. It then counts the days
        // before today as checked; for example, with 30 entries and today being the eighth,
        // LogCount starts at 7.
        CheckMonthlyActivityRewardRequest Send = new CheckMonthlyActivityRewardRequest();

        CheckListInfo = BearClient.POST<CheckMonthlyActivityRewardRequest, CheckMonthlyActivityRewardResponse>(Send);
        int LogCount = 0;
        int SumCount = CheckListInfo.ActivityRewardList.Count;

        // Relies on ActivityIDs increasing day by day, since "before today" is decided by
        // comparing each ActivityID with CurrentActivityID.
        foreach (var i in CheckListInfo.ActivityRewardList)
        {
            if (i.ActivityID < CheckListInfo.CurrentActivityID)
            {
                LogCount++;
            }
        }
        // Today is added to the count only when the server reports it as received and the status
        // label does not already show the "checked today" text. The label then turns green with
        // that text. In the example, this gives 8/30.
        if (CheckListInfo.ReceiveStatus.Equals(1) &&
            checkList.CheckMarkStatus.text != CheckMarkStatusFrame_1
            )
        {
            LogCount++;
            checkList.CheckMarkStatus.text = CheckMarkStatusFrame_1;
            checkList.CheckMarkStatus.color = Color.green;
        }
        // Written as checked days over total days.
        checkList.CheckMarkLog.text = LogCount + "/" + SumCount;


    }


    public void Init_FriendQuest()
    {

        // Fetches the invited-friend list and the player's own invite code, then rebuilds one row
        // per friend.
        GetActivityFriendListRequest Send = new GetActivityFriendListRequest();

        var OutPut = BearClient.POST<GetActivityFriendListRequest, GetActivityFriendListResponse>(Send);
        // A player who has already entered an invitation code cannot enter another, so the input
        // button is hidden.
        if (OutPut.HasInputInvitationCode)
        {
            friendQuest.AddFriend.gameObject.SetActive(false);
        }
        friendQuest.TextCode.text = OutPut.ActivityInviteCode;


        // Rows from the previous call are tracked in MissionList rather than found as children of
        // Content, and they are destroyed through that list.
        if (MissionList != null)
        {
            foreach (var i in MissionList)
            {
                Destroy(i.gameObject);
            }
        }

        MissionList = new List<ActionControl>();

        int tempCount = OutPut.ActivityFriendList.Count;
        int CompleteCount = 0; ;
        for (int i = 0; i < tempCount; i++)
        {
            var temp = OutPut.ActivityFriendList[i];

            // Friends whose reward is already received (status 1) count toward the completed
            // total.
            if (temp.ReceiveStatus.Equals(1))
            {
                CompleteCount++;
            }
            GameObject Go = Instantiate(friendQuest.Mission.gameObject);
            Go.transform.SetParent(friendQuest.Content.transform);
            Go.transform.localScale = Vector3.one;


            ActionControl CS = Go.GetComponent<ActionControl>();


            // Each row is filled by a coroutine because the friend's headshot may need a download.
            // The row shows the template's content until that coroutine reaches its assignments.
            StartCoroutine(Set_FrienfInfo(OutPut.ActivityFriendList[i], CS));
            MissionList.Add(CS);


        }
        // Set immediately, before any row coroutine finishes; for example, 2 received out of 5
        // friends shows "2/5".
        friendQuest.TextProgress.text = CompleteCount + "/" + tempCount;
    }


    /// <summary>
    /// 異步取得物件
    /// </summary>
    /// <param name="In"></param>
    /// <param name="Out"></param>
    /// <returns></returns>
    public IEnumerator Set_FrienfInfo(ActivityFriendData In, ActionControl Out)
    {
        //tempSprite 設成預設圖片
        var tempSprite = new Sprite();
        // The built-in default picture, used whenever the friend has no headshot address.
        tempSprite = Resources.Load<Sprite>("LevelMap/Sprite/BlackBoard/Telly");

        // A non-empty Headshot is treated as an image address and downloaded. The coroutine waits
        // for the download before any row text is written.
        if (In.Headshot.Length > 0)
        {
            string tempPath = In.Headshot;


            WWW web_Sprite = new WWW(tempPath);
            yield return web_Sprite;
            Texture2D tempTexture = web_Sprite.texture;
            tempSprite = Sprite.Create(tempTexture, new Rect(0, 0, tempTexture.width, tempTexture.height), Vector2.zero);

        }
        Out.FriendQuest.FriendPhoto.sprite = tempSprite;
        Out.FriendQuest.FriendName.text = In.Nickname;
        // Progress is shown against a fixed total of 15; for example, a StageCount of 6 displays
        // "6/15".
        Out.FriendQuest.FriendProgress.text = In.StageCount.ToString()+"/15";

        /*
         *if活動狀態為0 則 按鈕可以使用，否則按鈕為不可使用。
         */
        if (In.ReceiveStatus.Equals(0))
        {
            // Only status 0 (not yet received) lets the player claim; any other status disables
            // the button.
            Out.FriendQuest.button.interactable = true;
        }
        else
        {
            Out.FriendQuest.button.interactable = false;
        }

        /*
         * 接收成功獎勵
         */
        UnityAction Get = new UnityAction(delegate
        {
            // Claims the friendship reward for this friend's ActivityMemberID. On success, the
            // button is disabled so the same reward cannot be requested again from this row.
            ReceiveActivityFriendshipRewardRequest Send =
                new ReceiveActivityFriendshipRewardRequest();

            Send.ActivityMemberID = In.ActivityMemberID;

            ReceiveActivityFriendshipRewardResponse OutPut =
                BearClient.POST<ReceiveActivityFriendshipRewardRequest, ReceiveActivityFriendshipRewardResponse>(Send);
            if (OutPut.IsSuccess)
            {
                HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Hint", "TM_CheckGet", "TM_OK");
                Out.FriendQuest.button.interactable = false;
            }
            else
            {
                HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Hint", "TM_CheckGet_Fail", "TM_OK");
            }
        });

        // Replaces any earlier listener, so a reused row never posts two claims per click.
        Out.FriendQuest.button.onClick.RemoveAllListeners();
        Out.FriendQuest.button.onClick.AddListener(Get);
    }


    /// <summary>
    /// 邀請朋友 API
    /// </summary>
    /// <param name="temp">inputField</param>
    public void AddFriend(InputField temp)
    {
        // Invite codes must be exactly five characters. Anything else shows the failed-invitation
        // alert without contacting the server.
        if (temp.text.Length != 5)
        {
            HintFrame.InstantiateFrame(
                HintFrameType.Normal,
                "TM_Alert", "TM_FailInvitation");
            return;
        }
        

        InputActivityInviteCodeRequest Send = new InputActivityInviteCodeRequest();
        Send.InviteCode = temp.text;

        // The server response decides between the failure alert and the success hint. No friend
        // list is rebuilt here.
        var OutPut = BearClient.POST<InputActivityInviteCodeRequest, InputActivityInviteCodeResponse>(Send);
        if (!OutPut.IsSuccess)
        {

            HintFrame.InstantiateFrame(
                HintFrameType.Normal, 
                "TM_Alert", "TM_FailInvitation");
        }
        else
        {

            HintFrame.InstantiateFrame(
                HintFrameType.Normal, 
                "TM_Hint", "TM_AddHashTag_Success");
        }

    }

    /// <summary>
    /// 連續儲值
    /// </summary>
    public void init_AddVaule()
    {
        // Fetches the consecutive-recharge rewards. The last entry in the list is shown in the
        // header frame, and every earlier entry becomes a row under Content.
        CheckDailyPurchaseActivityRewardRequest Send = new CheckDailyPurchaseActivityRewardRequest();


        CheckDailyPurchaseActivityRewardResponse tempOut = BearClient.POST<CheckDailyPurchaseActivityRewardRequest, CheckDailyPurchaseActivityRewardResponse>(Send);


        var Count = tempOut.ActivityRewardList.Count;

        // With no entries, the header shows zero days and its button only opens the "activity off"
        // hint. The method returns before touching the rows.
        if (Count == 0)
        {
            //set frame information
            addValue.AddValueInfo.AddVaule.MissionInfo.text =
                string.Format("已連續儲值{0}天", 0);
            addValue.AddValueInfo.AddVaule.button.onClick.RemoveAllListeners();
            // Listeners are removed before adding this one, so reopening the page does not stack
            // hint pop-ups on the button.
            Action temp = new Action(
                delegate { 
                    HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Hint", "TM_HintActionOff","TM_OK"); });
            addValue.AddValueInfo.AddVaule.button.onClick.AddListener(
                delegate {
                    temp.Invoke();
                });

            return;
        }

        //set frame information
        addValue.AddValueInfo.AddVaule.MissionInfo.text =
            string.Format("已連續儲值{0}天", tempOut.ActivityRewardList[Count - 1].CurrentValue);


        // The header always reads exactly three rewards from the newest entry, so each entry must
        // carry at least three. A reward whose icon cannot be loaded keeps the template's icon and
        // quantity and logs a warning.
        for (int j = 0; j < 3; j++)
        {
            var Path = tempOut.ActivityRewardList[Count - 1].RewardList[j].ItemID;
            if (Resources.Load<Sprite>(path(Path)))
            {
                addValue.AddValueInfo.AddVaule.MissionType[j].sprite =
                    Resources.Load<Sprite>(path(Path));
                addValue.AddValueInfo.AddVaule.MissionBouns[j].text =
                    tempOut.ActivityRewardList[Count - 1].RewardList[j].Qty.ToString();
            }
            else
            {
                Debug.LogWarning(">>> 儲值狂歡該圖片路徑找不到圖" + Path);
            }

        }
        /*
         * if 最新一筆連續儲值獎勵尚未領取 則
         * 連續儲值的 button = true;
         * 反之
         * 連續儲值的 button = false;
         */
        if (tempOut.ActivityRewardList[Count - 1].ReceiveStatus.Equals(0))
        {

            // The header button is enabled only when the newest streak reward is still unclaimed
            // (status 0).
            addValue.AddValueInfo.AddVaule.button.interactable = true;
        }
        else
        {
            addValue.AddValueInfo.AddVaule.button.interactable = false;
        }
        //set frame button function add
        Action tempFunction = new Action(delegate {
            // Captures Count, so the claim always targets the newest entry's ActivityID. The
            // header button is disabled after the claim request.
            Get_ActivityReward(tempOut.ActivityRewardList[Count - 1].ActivityID);
            addValue.AddValueInfo.AddVaule.button.interactable = false;
        });
        addValue.AddValueInfo.AddVaule.button.onClick.RemoveAllListeners();
        addValue.AddValueInfo.AddVaule.button.onClick.AddListener(delegate {
            tempFunction.Invoke();
        });





        //刪除物件
        if (addValue.Content.transform.childCount > 0)
        {
            // Old streak rows are destroyed here, after the header is filled but before the new
            // rows are added.
            for (int counts = 0; counts < addValue.Content.transform.childCount; counts++)
            {
                Destroy(addValue.Content.transform.GetChild(counts).gameObject);

            }
        }
        // Stops at Count - 1 because the last entry already went to the header; for example, 4
        // entries make 3 rows.
        for (int i = 0; i < Count - 1; i++)
        {

            GameObject Go = Instantiate(addValue.Mission.gameObject);
            Go.transform.SetParent(addValue.Content.transform);
            Go.transform.localScale = Vector3.one;

            ActionControl CS = Go.GetComponent<ActionControl>();


            CS.AddVaule.MissionInfo.text = tempOut.ActivityRewardList[i].ActivityTitle;
            for (int j = 0; j < 3; j++)
            {
                var Path = tempOut.ActivityRewardList[i].RewardList[j].ItemID;
                if (Resources.Load<Sprite>(path(Path)))
                {
                    CS.AddVaule.MissionType[j].sprite =
                        Resources.Load<Sprite>(path(Path));
                    CS.AddVaule.MissionBouns[j].text =
                        tempOut.ActivityRewardList[i].RewardList[j].Qty.ToString();
                }
                else
                {
                    Debug.LogWarning(">>> 儲值狂歡該圖片路徑找不到圖" + Path);
                }

                // Placed inside the reward loop, so it runs once per reward slot. Each run removes
                // the previous listener first, so every row ends with exactly one claim handler.
                var ReceiveStatus = tempOut.ActivityRewardList[i].ReceiveStatus;
                var ID = tempOut.ActivityRewardList[i].ActivityID;
                var button_module = CS.AddVaule.button.transform;
                var button = CS.AddVaule.button;
                Set_ButtonFunction(ReceiveStatus, ID, button_module, button);


            }

        }
    }

    public void Init_AddVauleLog()
    {

        // Fetches the accumulated-recharge rewards and rebuilds one row per entry, each with its
        // title, progress, reward icons and claim button.
        CheckAccruePurchaseActivityRewardRequest Send = new CheckAccruePurchaseActivityRewardRequest();

        CheckAccruePurchaseActivityRewardResponse tempOut = BearClient.POST<CheckAccruePurchaseActivityRewardRequest, CheckAccruePurchaseActivityRewardResponse>(Send);

        int tempCount = tempOut.ActivityRewardList.Count;
        //刪除物件
        if (addValueLog.Content.transform.childCount > 0)
        {
            for (int counts = 0; counts < addValueLog.Content.transform.childCount; counts++)
            {
                Destroy(addValueLog.Content.transform.GetChild(counts).gameObject);

            }
        }

        for (int i = 0; i < tempCount; i++)
        {
            GameObject Go = Instantiate(addValueLog.Mission.gameObject);
            Go.transform.SetParent(addValueLog.Content.transform);
            Go.transform.localScale = Vector3.one;

            ActionControl CS = Go.GetComponent<ActionControl>();

            //set titile
            CS.AddVauleLog.MissionInfo.text =
                tempOut.ActivityRewardList[i].ActivityTitle;

            //set progress
            var tempCurrent = tempOut.ActivityRewardList[i].CurrentValue;
            var tempRequest = tempOut.ActivityRewardList[i].RequireValue;

            CS.AddVauleLog.MissionProgress.text =
                tempCurrent + "/" + tempRequest;

            // Walks every reward slot the prefab has, not every reward the entry has, so unused
            // slots can be hidden.
            for (int j = 0,
                tempBouns = CS.AddVauleLog.MissionType.Length;
                j < tempBouns;
                j++)
            {
                // Slots beyond the entry's reward count are hidden through their parent object;
                // for example, 4 slots with 2 rewards hide slots 2 and 3.
                if (j > tempOut.ActivityRewardList[i].RewardList.Count - 1)
                {
                    CS.AddVauleLog.MissionType[j].transform.parent.gameObject.SetActive(false);
                    continue;
                }
                var Path = tempOut.ActivityRewardList[i].RewardList[j].ItemID;
                if (Resources.Load<Sprite>(path(Path)))
                {
                    CS.AddVauleLog.MissionType[j].sprite =
                        Resources.Load<Sprite>(path(Path));

                }
                // The quantity is written even when the icon cannot be loaded, in which case the
                // template's icon stays beside it.
                CS.AddVauleLog.MissionBouns[j].text =
                    tempOut.ActivityRewardList[i].RewardList[j].Qty.ToString();

            }

            var ReceiveStatus = tempOut.ActivityRewardList[i].ReceiveStatus;
            var ID = tempOut.ActivityRewardList[i].ActivityID;
            var button_module = CS.AddVauleLog.button.transform;
            var button = CS.AddVauleLog.button;
            Set_ButtonFunction(ReceiveStatus, ID, button_module, button);

        }

    }
    /// <summary>
    /// 單次儲值
    /// </summary>
    public void Init_SingleAddValue()
    {
        // Fetches the single-recharge rewards and rebuilds the rows using the same slot-hiding
        // rule as the accumulated-recharge page.
        CheckSinglePurchaseActivityRewardRequest Send = new CheckSinglePurchaseActivityRewardRequest();

        CheckSinglePurchaseActivityRewardResponse tempOut = BearClient.POST<CheckSinglePurchaseActivityRewardRequest, CheckSinglePurchaseActivityRewardResponse>(Send);

        int tempCount = tempOut.ActivityRewardList.Count;

        if (singleAddValue.Content.transform.childCount > 0)
        {
            for (int counts = 0; counts < singleAddValue.Content.transform.childCount; counts++)
            {
                Destroy(singleAddValue.Content.transform.GetChild(counts).gameObject);

            }
        }
        for (int i = 0; i < tempCount; i++)
        {
            GameObject Go = Instantiate(singleAddValue.Mission.gameObject);
            Go.transform.SetParent(singleAddValue.Content.transform);
            Go.transform.localScale = Vector3.one;

            ActionControl CS = Go.GetComponent<ActionControl>();

            //set titile
            CS.SingleAddVaule.MissionInfo.text =
                tempOut.ActivityRewardList[i].ActivityTitle;

            for (int j = 0, tempBouns = CS.SingleAddVaule.MissionType.Length;
                j < tempBouns;
                j++)
            {
                // When the reward list is shorter than the slot array, the extra slots are hidden
                // through their parent objects.
                if (j > tempOut.ActivityRewardList[i].RewardList.Count - 1)
                {
                    CS.SingleAddVaule.MissionType[j].transform.parent.gameObject.SetActive(false);
                    continue;
                }
                var Path = tempOut.ActivityRewardList[i].RewardList[j].ItemID;
                if (Resources.Load<Sprite>(path(Path)))
                {
                    CS.SingleAddVaule.MissionType[j].sprite =
                        Resources.Load<Sprite>(path(Path));

                }
                CS.SingleAddVaule.MissionBouns[j].text =
                    tempOut.ActivityRewardList[i].RewardList[j].Qty.ToString();

            }

            var ReceiveStatus = tempOut.ActivityRewardList[i].ReceiveStatus;
            var ID = tempOut.ActivityRewardList[i].ActivityID;
            var button_module = CS.SingleAddVaule.button.transform;
            var button = CS.SingleAddVaule.button;
            Set_ButtonFunction(ReceiveStatus, ID, button_module, button);
        }
    }


    public void Init_VIPCard()
    {
        // Fetches the VIP card rewards. The rows are titled by their position in the list, not by
        // server data.
        CheckVIPCardActivityRewardRequest Send = new CheckVIPCardActivityRewardRequest();

        CheckVIPCardActivityRewardResponse tempOut = BearClient.POST<CheckVIPCardActivityRewardRequest, CheckVIPCardActivityRewardResponse>(Send);

        var tempCount = tempOut.ActivityRewardList.Count;
        //刪除物件
        if (vipCard.Content.transform.childCount > 0)
        {
            for (int counts = 0; counts < vipCard.Content.transform.childCount; counts++)
            {
                Destroy(vipCard.Content.transform.GetChild(counts).gameObject);

            }
        }

        for (int i = 0; i < tempCount; i++)
        {
            GameObject Go = Instantiate(vipCard.Mission.gameObject);
            Go.transform.SetParent(vipCard.Content.transform);
            Go.transform.localScale = Vector3.one;
            // These three locals are computed but not read in the loop.
            var ActivityDayCont = tempOut.ActivityRewardList[i].ActivityTitle.Length;
            var StringBuilder = new List<string>();
            var tempCs = Go.GetComponent<ActionControl>();
            var Level = string.Empty;
            // The first three rows get the level-one to level-three titles from the localized
            // texts. Any further row keeps an empty title.
            switch (i)
            {
                case 0:
                    Level = GameData.GameTextList["TM_VipCard_LV1"].Text;
                    break;
                case 1:
                    Level = GameData.GameTextList["TM_VipCard_LV2"].Text;
                    break;
                case 2:
                    Level = GameData.GameTextList["TM_VipCard_LV3"].Text;
                    break;

            }
            //set Title
            tempCs.VIPcard.MissionInfo.text = Level;

            //set content
            tempCs.VIPcard.TextContent[0].text =
                tempOut.ActivityRewardList[i].ActivityTitle;
            //function

            var ReceiveStatus = tempOut.ActivityRewardList[i].ReceiveStatus;
            var ID = tempOut.ActivityRewardList[i].ActivityID;
            var button_module = tempCs.VIPcard.button.transform;
            var button = tempCs.VIPcard.button;
            Set_ButtonFunction(ReceiveStatus, ID, button_module, button);

        }
    }
    /// <summary>
    /// 【每日任務】
    /// </summary>
    public void Init_BounsPoints_Daily()
    {

        // Fetches the daily bonus tasks and rebuilds one row per task, naming known task IDs with
        // fixed labels.
        CheckDailyBonusActivityRewardRequest Send = new CheckDailyBonusActivityRewardRequest();

        CheckDailyBonusActivityRewardResponse tempOut = BearClient.POST<CheckDailyBonusActivityRewardRequest, CheckDailyBonusActivityRewardResponse>(Send);

        // Keys the tasks by ActivityID for the lookups below. LINQ's ToDictionary throws if two
        // tasks share an ID.
        var tempDictionary =
            tempOut.ActivityRewardList.ToDictionary(p => p.ActivityID);
        int tempCount = tempOut.ActivityRewardList.Count;
        if (bounsPoints.Content_Daily.transform.childCount > 0)
        {
            for (int counts = 0; counts < bounsPoints.Content_Daily.transform.childCount; counts++)
            {
                Destroy(bounsPoints.Content_Daily.transform.GetChild(counts).gameObject);
            }
        }
        for (int i = 0; i < tempCount; i++)
        {
            GameObject Go = Instantiate(bounsPoints.Missison_Daily.gameObject);
            Go.transform.SetParent(bounsPoints.Content_Daily.transform);
            Go.transform.localScale = Vector3.one;

            ActionControl CS = Go.GetComponent<ActionControl>();

            var ActivityID = tempOut.ActivityRewardList[i].ActivityID;
            // Reads the status through the dictionary. Since the IDs are unique, this is the same
            // entry as ActivityRewardList[i].
            var ReceiveStatus = tempDictionary[ActivityID].ReceiveStatus;
            var button_module = CS.Daily.button.transform;
            var button = CS.Daily.button;
            Set_ButtonFunction(
                ReceiveStatus, ActivityID,
                button_module, button);
            // Only these four IDs get a fixed label; a row with any other ID keeps the template's
            // name text.
            switch (ActivityID)
            {
                case 164:
                    CS.Daily.InfoName.text = "每日登入";
                    break;
                case 165:
                    CS.Daily.InfoName.text = "邀請朋友";
                    break;
                case 166:
                    CS.Daily.InfoName.text = "關卡任務";
                    break;
                case 167:
                    CS.Daily.InfoName.text = "成就";
                    break;
            }
            CS.Daily.InfoContent.text = tempDictionary[ActivityID].ActivityTitle;

        }
    }

    /// <summary>
    /// 【優惠券更新】
    /// </summary>
    public void Init_BounsPoints_BounsLog()
    {

        // Fetches the player's bonus coupons and rebuilds one row per coupon, each with its name,
        // description, deadline, picture and redeem code.
        GetPlayerBonusCouponDataRequest Send = new GetPlayerBonusCouponDataRequest();

        GetPlayerBonusCouponDataResponse tempOut = BearClient.POST<GetPlayerBonusCouponDataRequest, GetPlayerBonusCouponDataResponse>(Send);

        int tempCount = tempOut.CouponDataList.Count;
        if (bounsPoints.Content_BounsLog.transform.childCount > 0)
        {
            for (int counts = 0; counts < bounsPoints.Content_BounsLog.transform.childCount; counts++)
            {
                Destroy(bounsPoints.Content_BounsLog.transform.GetChild(counts).gameObject);
            }
        }


        for (int i = 0; i < tempCount; i++)
        {
            GameObject Go = Instantiate(bounsPoints.Missison_BounsLog.gameObject);
            Go.transform.SetParent(bounsPoints.Content_BounsLog.transform);
            Go.transform.localScale = Vector3.one;

            ActionControl CS = Go.GetComponent<ActionControl>();
            //名稱/說明/
            CS.Bounslog.InfoName.text =
                tempOut.CouponDataList[i].Name;
            CS.Bounslog.InfoContent.text =
                tempOut.CouponDataList[i].Description;
            //時間
            DateTime tempTime =
                tempOut.CouponDataList[i].ExchangeEndTime;
            // The exchange deadline is formatted by ConvertDateTime, which adds the localized
            // prefix.
            CS.Bounslog.InfoDate.text =
                ConvertDateTime(tempTime);


            //照片
            string path = tempOut.CouponDataList[i].Picture;
            // The picture is downloaded asynchronously, so the row shows the template image until
            // the download completes.
            StartCoroutine(Get_WWW_Picture(path, CS.Bounslog.image_Type));
            string buttonHint = "兌換碼";
            if (GameData.GameTextList.ContainsKey("TM_HintCode"))
            {
                buttonHint = GameData.GameTextList["TM_HintCode"].Text;
            }
            // The button caption is the localized "redeem code" label, or the built-in one if the
            // key is missing, followed directly by the coupon's RedeemCode.
            CS.Bounslog.button_TM.text =
                buttonHint +
                tempOut.CouponDataList[i].RedeemCode;

            // Clicking a coupon only opens the shared tips panel; no request is sent.
            Action tempFunction = new Action(delegate {
                bounsPoints.BounsLog_Tips.gameObject.SetActive(true);
            });
            CS.Bounslog.button.onClick.RemoveAllListeners();
            CS.Bounslog.button.onClick.AddListener(delegate {
                tempFunction.Invoke();
            });
        }
    }

    /// <summary>
    /// 【優惠券兌換】
    /// </summary>
    public void Init_BounsPoint_Points()
    {
        // Fetches the bonus products and rebuilds one row per product, showing its market price,
        // remaining stock, point cost, deadline and picture.
        GetBonusProductListRequest Send = new GetBonusProductListRequest();

        GetBonusProductListResponse tempOut = BearClient.POST<GetBonusProductListRequest, GetBonusProductListResponse>(Send);

        var tempCount = tempOut.BonusProductList.Count;
        if (bounsPoints.Content_Points.transform.childCount > 0)
        {
            for (int counts = 0; counts < bounsPoints.Content_Points.transform.childCount; counts++)
            {
                Destroy(bounsPoints.Content_Points.transform.GetChild(counts).gameObject);
            }
        }
        for (int i = 0; i < tempCount; i++)
        {
            GameObject Go = Instantiate(bounsPoints.Missison_Points.gameObject);
            Go.transform.SetParent(bounsPoints.Content_Points.transform);
            Go.transform.localScale = Vector3.one;

            ActionControl CS = Go.GetComponent<ActionControl>();


            CS.Points.InfoName.text =
                tempOut.BonusProductList[i].Name;
            CS.Points.InfoContent.text =
                 tempOut.BonusProductList[i].Description;

            // Prefixes the market price with the built-in currency label; for example, a RealPrice
            // of 300 shows as that label followed by 300.
            CS.Points.InfoSell.text =
                "市價 NT." +
                tempOut.BonusProductList[i].RealPrice.ToString();

            // Wraps RemainQty in the built-in "remaining ... sets" wording.
            CS.Points.InfoGiftNum.text =
                "剩餘" +
                tempOut.BonusProductList[i].RemainQty +
                "組"
                ;
            CS.Points.InfoSell_Points.text =
                tempOut.BonusProductList[i].BonusCost.ToString();

            DateTime tempTime =
                tempOut.BonusProductList[i].ExchangeEndTime;
            CS.Points.InfoDate.text = ConvertDateTime(tempTime);

            StartCoroutine(Get_WWW_Picture(tempOut.BonusProductList[i].Picture, CS.Points.image_Type));


            // Each listener captures its own product ID through this per-iteration local. Clicking
            // calls Get_BounsProduct, which rebuilds the page on success.
            var ID = tempOut.BonusProductList[i].BonusActivityID;
            CS.Points.button.onClick.RemoveAllListeners();
            CS.Points.button.onClick.AddListener(
                delegate
                {
                    Get_BounsProduct(ID);
                });
        }
    }

    /// <summary>
    /// 輸入序號後可以獲得商品
    /// </summary>
    public void InputGiftCode(InputField InputText)
    {
        // Sends the entered gift code as-is, with no length check on the client.
        var Input = new InputRedeemCodeRequest();
        Input.RedeemCode = InputText.text;

       var OutPut = BearClient.POST<InputRedeemCodeRequest, InputRedeemCodeResponse>(Input);
        if (OutPut.IsSuccess)
        {
            var path = "Common/Prefab/UI/Canvas_RewardPanel";
            // On success, the reward panel prefab is instantiated at the origin and given the
            // reward list from the response to display.
            var result = Instantiate(Resources.Load<GameObject>(path), Vector3.zero, Quaternion.identity);
            var rewardInfo = result.GetComponent<Assets.Resource.Common.RewardInfo>();
            rewardInfo.SetRewardDataList(OutPut.RewardDataList);

        }
        else
        {
            // Any failed redemption shows the generic conversion-failed hint.
            HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Hint", "TM_HintConvert_Fail", "TM_OK");

        }
    }

    public void HintButton_GetPoint()
    {
        // Shows a hint pop-up with the localized text that explains how to earn activity points.
        HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Hint", "TM_GetActionPointHint");
    }
}
