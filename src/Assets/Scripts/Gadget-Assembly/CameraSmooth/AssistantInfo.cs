/*
 * Shows one assistant card. On Start, InfoUp pulls that assistant's level, experience and active
 * state from the server, and the VIP meal and tea levels are read from the PlayerData singleton;
 * those two stay current through PlayerData change events until OnDestroy. OpenInfo and CloseInfo
 * animate the MainInfo panel between the two scales in Setting. EXPUp and Equip_Assistant post
 * requests using ConfigAssistantExpID, which InfoUp must have filled first. After an upgrade,
 * InfoUp re-reads the server so the text, slider, light and button match, while a successful
 * activation raises Send_EqAssistant so other cards can refresh.
 */
using Assets.Resource.Common.Script.DataAccess.BearClient;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class AssistantInfo : MonoBehaviour
{
    /// <summary>
    /// Scene references wired in the Inspector. AssistantManager overwrites AssistantID right after
    /// Instantiate, which is before this object's Start, so the first InfoUp already looks up the
    /// right assistant.
    /// </summary>
    [Header("元件設定")]
    public Component component;
    [Header("數值設定")]
    public Setting setting;
    [Header("等級資訊")]
    public LevelInfo levelInfo;
    [Header("經驗值資訊")]
    public ExpInfo expInfo;
    [Header("能力資訊")]
    public StatusInfo statusInfo;
    [Header("VIP餐點資訊")]
    public VIPMealInfo vipMealInfo;
    [Header("茶水資訊")]
    public TeaInfo teaInfo;

    private bool ButtonStatus; //紀錄按鈕現在狀態
    /// <summary>
    /// Copied from the server response in InfoUp and sent by EXPUp and Equip_Assistant, so those
    /// requests act on whatever InfoUp last stored.
    /// </summary>
    private int ConfigAssistantExpID; //小幫手EXP資訊ID

    private Coroutine LastCoroutine; //記錄協程用

    /// <summary>
    /// Raised only after a successful activate request; AssistantManager relays it to every card's
    /// InfoUp.
    /// </summary>
    public EventHandler Send_EqAssistant; //通知管理器此小幫手已派出

    [Serializable]
    public class Component
    {
        [Header("小幫手類型")]
        public string AssistantID;

        [Header("主元件")]
        public GameObject Mask;
        public GameObject MainInfo;
        public Image AssistantSprite;
        public Button AssistantLevelBtn; //升等本事用按鈕

        [Header("等級元件")]
        public Text LevelText;
        public Text LevelNickText; //外號
        public Slider LevelSlider;

        [Header("經驗值元件")]
        public Text ExpText; //實際EXP
        public Text ExpMaxText; //這等級最大EXP
        public Slider ExpSlider;

            [Header("能力元件")]
        public Text WorkText; //工作能力
        public Text FriendText; //人際能力
        public Image StatusLight; //紅綠燈

        [Header("圖片元件")]
        public Sprite[] Light; //紅綠燈的圖

        [Header("VIP餐點元件")]
        public TextMeshProUGUI VIPMealLVText; //VIP餐點等級
        public TextMeshProUGUI VIPMealSellText; //VIP餐點售價

        [Header("茶水元件")]
        public TextMeshProUGUI TeaLVText; //茶水等級
    }

    [Serializable]
    public class Setting
    {
        [Tooltip("縮放速度")]
        public float ScaleSpeed;
        [Tooltip("放大目標")]
        public Vector3 ScaleMax;
        [Tooltip("縮小目標")]
        public Vector3 ScaleMin;
    }
    [Serializable]
    public class LevelInfo
    {
        public int Level;
        public int LevelMax;
        public string LevelNick; //等級暱稱
    }
    [Serializable]
    public class ExpInfo
    {
        public int Exp;
        public int ExpMax;
    }
    [Serializable]
    public class StatusInfo
    {
        public int Work; //工作能力
        public int Friend; //人際能力
    }
    [Serializable]
    public class VIPMealInfo
    {
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt LV; //VIP餐點等級
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt VIPSell; //VIP餐點效果

    }
    [Serializable]
    public class TeaInfo
    {
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt LV; //茶水等級
    }


    public void Start()
    {
        // Paired with the removals in OnDestroy, so the PlayerData singleton does not keep calling
        // into a destroyed card.
        UnitySingleton<PlayerData>.Instance.OnVIPMealDataChange += RefreshVIPMealInfo; //訂閱來自PlayerData的VIP餐點資料更動事件
        UnitySingleton<PlayerData>.Instance.OnTeaDataChange += RefreshTeaInfo; //訂閱來自PlayerData的茶水資料更動事件

        // Starts collapsed so the first OpenInfo grows the panel from ScaleMin.
        component.MainInfo.transform.localScale = setting.ScaleMin; //設定一開始為縮小狀態
        InfoUp(this, EventArgs.Empty);
        RefreshVIPMealInfo(this, EventArgs.Empty); //順便設定餐點資訊
        RefreshTeaInfo(this, EventArgs.Empty);
    }

    private void OnDestroy()
    {
        UnitySingleton<PlayerData>.Instance.OnVIPMealDataChange -= RefreshVIPMealInfo; //取消訂閱VIP餐點資料更動事件
        UnitySingleton<PlayerData>.Instance.OnTeaDataChange -= RefreshTeaInfo; //取消訂閱茶水資料更動事件
    }

    public void OpenInfo()
    {
        ButtonStatus = true; //按鈕轉開啟狀態

        // The mask appears before the panel grows; CloseInfo hides it only from its callback.
        component.Mask.SetActive(true);

        Vector3 TargetPos = Vector3.zero; //在這格式中z軸是轉角度的部份
        TargetPos.z = 90f;
        System.Action CallBack = delegate
        {

        };

        Item.MoveItem(this, component.MainInfo, TargetPos, setting.ScaleMax, setting.ScaleSpeed, 0, CallBack);

        // Reloads from the server each time the panel opens, so experience gained in play since
        // the last refresh is shown.
        InfoUp(this, EventArgs.Empty);
    }

    public void CloseInfo()
    {
        ButtonStatus = false; //按鈕轉關閉狀態

        Vector3 TargetPos = Vector3.zero; //在這格式中z軸是轉角度的部份
        TargetPos.z = 90f;

        System.Action CallBack = delegate
        {
            // Hiding the mask waits for Item.MoveItem to invoke this callback instead of happening
            // before the shrink starts.
            component.Mask.SetActive(false);
        };

        Item.MoveItem(this, component.MainInfo, TargetPos, setting.ScaleMin, setting.ScaleSpeed, 0,CallBack);

        SoundPlayer.ButtonSFX();
    }

    public  void EXPUp()
    {
        // Locked before the request; only InfoUp unlocks it again, and only while Exp still
        // reaches LVMaxExp, which blocks repeat taps.
        component.AssistantLevelBtn.interactable = false; //按下後按鈕會鎖住
        var request =
            new UpgradeAssistantRequest
            {
                ConfigAssistantExpID = this.ConfigAssistantExpID //本身需要因為每個小幫手ID不同
            };
        var response = BearClient.POST<UpgradeAssistantRequest, UpgradeAssistantResponse>(request);
        // A null or failed response skips the achievement counting but still reaches InfoUp, which
        // recomputes the button state.
        if (response != null && response.IsSuccess) {
            UnitySingleton<PlayerData>.Instance.PlayerAchievementData.AssistantLVUpTimes += 1; //成就(小幫手升等3次)
            // After bumping the counter, asks PlayerData to check the achievement keyed by that
            // field name.
            UnitySingleton<PlayerData>.Instance.GetAchievementFinish(UnitySingleton<PlayerData>.Instance.PlayerAchievementData, "AssistantLVUpTimes", false);
        }
        InfoUp(this, EventArgs.Empty); //按一下顯示刷新
    }

    public void Equip_VIP()
    {
        LevelManager.instance.OpenPurchasePanel(PurchaseCategory.VIPMeal); //打開VIP餐點購買介面
    }

    public void Equip_Water()
    {
        LevelManager.instance.OpenPurchasePanel(PurchaseCategory.Tea); //打開茶水購買介面
    }

    public void Equip_Assistant()
    {
        var request =
            new SetAssistantActiveRequest
            {
                ConfigAssistantExpID = this.ConfigAssistantExpID //本身需要因為每個小幫手ID不同
            };
        var response = BearClient.POST<SetAssistantActiveRequest, SetAssistantActiveResponse>(request);
        if (response.IsSuccess) {
            if (Send_EqAssistant != null)
            {
                // Through AssistantManager this reaches InfoUp on every card, so the previously
                // active card's status light changes too.
                Send_EqAssistant(this, EventArgs.Empty);
            }
            HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Hint", "TM_Equip_OK", "TM_OK", null);
        }
    }


    public void SliderUp(Slider Current, float TargetValue, float MaxValue)
    {
        StartCoroutine(SliderUpCoroutine(Current,TargetValue, MaxValue));
    }

    public IEnumerator SliderUpCoroutine(Slider Current, float TargetValue, float MaxValue)
    {
        // Converts TargetValue into a 0 to 1 fraction, with zero handled first so 0/0 is never
        // computed; for example 75 of 100 gives 0.75.
        float Percent = 0;

        if (TargetValue.Equals(0) == true)
        {
            Percent = 0;
        }
        else
        {
            Percent = TargetValue / MaxValue;
        }

        while (Current.value != Percent)
        {
            float tempValue = Current.value;
            // Moves 0.02 per frame toward the fraction, so 0 to 0.75 takes 38 frames; MoveTowards
            // lands exactly on the target, which ends the loop.
            Current.value = Mathf.MoveTowards(tempValue, Percent, 2 * 0.01f);
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Requests the full assistant list on every call and finds this card by component.AssistantID.
    /// ToDictionary throws on duplicate IDs, and the indexer throws if the ID is absent.
    /// </summary>
    public void InfoUp(object sender, EventArgs e)
    {
        //找出自己的資料
        var request = new GetAssistantDataRequest();

        var response = BearClient.POST<GetAssistantDataRequest, GetAssistantDataResponse>(request);

        Dictionary<string, AssistantData> AssistantDic = response.AssistantList.ToDictionary(p => p.AssistantID);

        string target = component.AssistantID;

        int Exp = (int)AssistantDic[target].Exp;
        int LVMaxExp = AssistantDic[target].LVMaxExp;

        int Active = AssistantDic[target].Active;

        //改紅綠燈
        component.StatusLight.sprite = component.Light[Active];

       

        //資料設定
        ConfigAssistantExpID = AssistantDic[target].ConfigAssistantExpID;

        //處理卡牌的臨時EXP
        if (CookingScoreManager.AssistantTempEXP > 0)
        {
            //如果當前派出小幫手 重新取得資料並將臨時EXP歸0
            if (AssistantDic[target].Active.Equals(1) == true)
            {
                // When card play left temporary EXP and this assistant is the active one, the list
                // is fetched again and the shared counter is cleared. Only the active card
                // consumes it, and the values read above are replaced just below.
                request = new GetAssistantDataRequest();
                response = BearClient.POST<GetAssistantDataRequest, GetAssistantDataResponse>(request);
                AssistantDic = response.AssistantList.ToDictionary(p => p.AssistantID);
                CookingScoreManager.AssistantTempEXP = 0; //臨時EXP歸0
            }
        }
        Exp = (int)AssistantDic[target].Exp;
        LVMaxExp = AssistantDic[target].LVMaxExp;

        //按鈕設定是否可以使用
        if (Exp >= LVMaxExp)
        {
            // Example: Exp 130 with LVMaxExp 100 shows 100/100, fills the slider and enables
            // upgrading, while Exp 60 shows 60/100 and keeps the button locked.
            Exp = LVMaxExp; //顯示用要顯示MAX值(以免大於MAX值)
            component.AssistantLevelBtn.interactable = true;
        }
        else
        {
            component.AssistantLevelBtn.interactable = false;
        }

        //當前EXP先上限幅
        expInfo.Exp = Exp;
        expInfo.ExpMax = LVMaxExp;

        ConfigAssistantExpID = AssistantDic[target].ConfigAssistantExpID;

        levelInfo.Level = AssistantDic[target].LV;
        levelInfo.LevelNick = AssistantDic[target].LVName;

        expInfo.Exp = Exp;
        expInfo.ExpMax = AssistantDic[target].LVMaxExp;

        component.LevelText.text = levelInfo.Level.ToString();
        component.LevelNickText.text = levelInfo.LevelNick;

        component.ExpText.text = expInfo.Exp.ToString();
        component.ExpMaxText.text = expInfo.ExpMax.ToString();

        component.StatusLight.sprite = component.Light[AssistantDic[target].Active];

        // Animates the slider from its current value toward Exp/ExpMax.
        SliderUp(component.ExpSlider, expInfo.Exp, expInfo.ExpMax);
    }

    /// <summary>
    /// Called once from Start and then on each OnVIPMealDataChange; copies VIPData into the
    /// obscured fields before writing the labels.
    /// </summary>
    public void RefreshVIPMealInfo(object sender, EventArgs e)
    {
        vipMealInfo.LV = UnitySingleton<PlayerData>.Instance.VIPData.VIP_LV;
        vipMealInfo.VIPSell = UnitySingleton<PlayerData>.Instance.VIPData.VIP_Effect;

        component.VIPMealLVText.text = "LV" + vipMealInfo.LV.ToString();
        component.VIPMealSellText.text = vipMealInfo.VIPSell.ToString();

    }

    /// <summary>
    /// Same flow for tea: runs at Start and on each OnTeaDataChange.
    /// </summary>
    public void RefreshTeaInfo(object sender, EventArgs e)
    {
        teaInfo.LV = UnitySingleton<PlayerData>.Instance.TeaData.TeaLV;

        component.TeaLVText.text ="LV" + teaInfo.LV.ToString();

    }
}
