/*
 * A single card picks its effect once, in Start, by rolling each CardEffect entry's chance in
 * array order. Clicking the card moves it through Item.MoveItemUST and invokes the chosen entry's
 * UnityEvent. Each public effect method either raises one of the events subscribed in Start or
 * writes a static value on this class or CookingManager. It then loads the card's sprite and text
 * by name. The image and text objects are switched on when the card's AnimatorImageTools event
 * fires.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;
using CodeStage.AntiCheat.ObscuredTypes;

public class CardControl : MonoBehaviour 
{
    /// <summary>
    /// This value is static, so all cards share it. Each card's Start resets it to 0, and the
    /// experience effects then set it to +0.5 or -0.5.
    /// </summary>
    public static ObscuredFloat BonusScore = 0f;

    public event EventHandler<TimeData> Send_LockServe_Event;
    public event EventHandler<TimeData> Send_RoleAddWaitTime_Event;
    public event EventHandler<TimeData> Send_Time_Event;
    public event EventHandler<Money_Info> Send_Money_Event;

    [Serializable]
    public class CardEventData
    {
        public float CardChance;
        public UnityEvent CardFunction;
    }

    [Header("面板檢視")]
    public GameObject Canvas_UI_Gift;
    [Header("卡面與說明顯示")]
    public Image CardImage;
    public TextMeshProUGUI CardIText;
    Button CardBtn;
    [Header("卡牌效果")]
    public CardEventData[] CardEffect;

    public void Start() 
    {
        // The reset is needed because the static value would otherwise carry a previous card's
        // bonus into this one.
        BonusScore = 0;       
        // This subscription is unconditional, so TimerFunc.instance must exist when Start runs.
        // The CookingManager and RoleManager events stay unsubscribed when those instances are
        // null.
        Send_Time_Event += TimerFunc.instance.Get_Time_Event;
        //本區域場景單例判斷    
        if (CookingManager.instance != null) 
        {
            Send_Money_Event += CookingManager.instance.Get_Money_Bouns_Event;
            Send_LockServe_Event += CookingManager.instance.Get_CardEffect_FreezeServe;
        }
        if (RoleManager.instance != null)         
            Send_RoleAddWaitTime_Event += RoleManager.instance.Get_AddRoleWaitTime;      
        //本區域場景單例判斷
        CardBtn = GetComponent<Button>();
        GetComponent<AnimatorImageTools>().AnimeHandler += Get_AnimeCtrl;
        CardBtn.onClick.AddListener(() => Item.MoveItemUST(this, gameObject, Vector3.zero, () => { }));
        //準備卡牌特效
        int tempR = 0;
        for (int i = 0; i < CardEffect.Length; i++)
        {
            float tempChance = CardEffect[i].CardChance;
            if (Item.Dice(tempChance))
            {
                tempR = i;
                break;
            }
        }
        // The lambda captures tempR, so every click invokes the same effect that was chosen here,
        // with no re-roll.
        CardBtn.onClick.AddListener(() => { CardEffect[tempR].CardFunction.Invoke(); });
    }

    /// <summary>
    /// The text key is "TM_" plus the sprite name, so "Fate_1" becomes "TM_Fate_1". When the key is
    /// missing, the method logs and shows "???" instead.
    /// </summary>
    void Get_CardInfo(string SpriteName)
    {
        string tempST = "TM_" + SpriteName;
        string tempText = "???";
        if (GameData.GameTextList.ContainsKey(tempST))
        {
            tempText = GameData.GameTextList[tempST].Text;
        }
        else
        {
            Debug.Log(">>> 字典中沒有找到該路徑的TEXT：" + tempST);
        }
        Set_CardSprite(SpriteName, tempText);
    }
    //Set
    void Set_CardSprite(string SpriteName, string Content) 
    {
        // The path here is a Resources path, for example "Cooking/Sprite/Kuso/Card/Chance_2". If
        // no such sprite exists, Resources.Load returns null.
        string tempAdd = "Cooking/Sprite/Kuso/Card/";
        tempAdd += SpriteName;
        CardIText.text = Content;
        CardImage.sprite = Resources.Load<Sprite>(tempAdd);
    }

    /// <summary>
    /// The method has an EventHandler signature so it can subscribe to the AnimatorImageTools event
    /// in Start.
    /// </summary>
    public void Get_AnimeCtrl(object sender, EventArgs e) 
    {
        CardImage.gameObject.SetActive(true);
        CardIText.gameObject.SetActive(true);
    }
    
    //升降時間
    public void Fade_AddTime20()
    {
        TimeData tempData = new TimeData();
        tempData.Time = 20;
        // This call has no null check, so it relies on the subscription made in Start. The sign of
        // Time carries the direction: +20, +10, -10 and -20 across the four time cards.
        Send_Time_Event(this, tempData);
        Get_CardInfo("Fate_1");
    }
    //升降時間
    public void Fade_AddTime10()
    {
        TimeData tempData = new TimeData();
        tempData.Time = 10;
        Send_Time_Event(this, tempData);
        Get_CardInfo("Fate_2");
    }
    //升降時間
    public void Fade_LessTime10()
    {
        TimeData tempData = new TimeData();
        tempData.Time = -10;
        Send_Time_Event(this, tempData);
        Get_CardInfo("Fate_3");
    }
    //升降時間
    public void Fade_LessTime20()
    {
        TimeData tempData = new TimeData();
        tempData.Time = -20;
        Send_Time_Event(this, tempData);
        Get_CardInfo("Fate_6");
    }
    //升降經驗值
    public void Fade_AddExp50()
    {       
        // The bonus is overwritten rather than added, so only the latest experience card counts.
        BonusScore = 0.5f;
        Get_CardInfo("Fate_4");
    }
    //升降經驗值
    public void Fade_LessExp50()
    {
        BonusScore = -0.5f;
        Get_CardInfo("Fate_5");
    }
    //升降金額
    public void Chance_LessMoney5()
    {
        // This static field is written directly, so the value is set even when
        // CookingManager.instance is null. A later money card overwrites it.
        CookingManager.CardEffect = -5;
        Get_CardInfo("Chance_2");
    }
    //升降金額
    public void Chance_AddMoney5()
    {
        CookingManager.CardEffect = 5;
        Get_CardInfo("Chance_9");
    }
    //升降金額
    public void Chance_AddMoney10()
    {
        CookingManager.CardEffect = 10;
        Get_CardInfo("Chance_10");
    }
    //助理加速
    public void Chance_UpAssistanSp()
    {
        AssistantMissionManager AMM = FindObjectOfType<AssistantMissionManager>();
        // When no AssistantMissionManager is found, the method returns before Get_CardInfo, so
        // this card shows no sprite or text.
        if (AMM == null)
        {
            Debug.Log(">>> 找不到AssistantMissionManager");
            return;
        }
        AMM.SetAssistantRunSpeed(1.5f);
        Get_CardInfo("Chance_3");
    }
    //移除助理    
    public void Chance_LessAssistant() 
    {
        AssistantMissionManager AMM = FindObjectOfType<AssistantMissionManager>();
        if (AMM == null)
        {
            Debug.Log(">>> 找不到AssistantMissionManager");
            return;
        }
        AMM.HideAssistant();
        Get_CardInfo("Chance_1");
    }
    //餐點下降
    public void Chance_DownFoodSp() 
    {
        // This event is null when no CookingManager existed at Start. The freeze is then skipped,
        // but the card still shows its info.
        if (Send_LockServe_Event != null)
        {
            TimeData tempData = new TimeData();
            tempData.Time = 3;
            Send_LockServe_Event(this, tempData);
        }
        Get_CardInfo("Chance_4");
    }
    //增加現金
    public void Chance_AddMoney2000()
    {
        Get_CardInfo("Chance_6");
        Money_Info tempMoney_Info = new Money_Info();
        // The 2000 reaches CookingManager only if it was subscribed in Start.
        tempMoney_Info.Money = 2000f;
        if (Send_Money_Event != null)
            Send_Money_Event(this, tempMoney_Info);
    }
    //烹飪速度提升
    public void Chance_UpFoodSp() 
    {
        if (CookingManager.instance != null) 
        {
            int tempLength = CookingManager.instance.KitchenwareDataList.Count;
            for (int i = 0; i < tempLength; i++)
            {
                // Only kitchenware with a next level gets that level's SubCount and SubTime copied
                // into its current values. The entries are changed in place on the shared list.
                if (CookingManager.instance.KitchenwareDataList[i].IsHasNextLV)
                {
                    int tempRound = CookingManager.instance.KitchenwareDataList[i].NextLVSubCount;
                    float tempTime = CookingManager.instance.KitchenwareDataList[i].NextLVSubTime;
                    CookingManager.instance.KitchenwareDataList[i].SubCount = tempRound;
                    CookingManager.instance.KitchenwareDataList[i].SubTime = tempTime;
                }
            }            
        }
        Get_CardInfo("Chance_7");
    }

    //增加等待時間
    public void Chance_AddRoleWaitTime8()
    {
        // The 8 is sent only if a RoleManager existed when Start ran.
        if (Send_RoleAddWaitTime_Event != null)
        {
            TimeData tempData = new TimeData();
            tempData.Time = 8;
            Send_RoleAddWaitTime_Event(this, tempData);
        }
        Get_CardInfo("Chance_8");
    }
}
