/*
 * Runs a shop panel that shows one purchase category at a time, VIP meal or tea, and applies
 * upgrades and purchases through the PlayerData singleton. On Awake it loads item data, turns on
 * the matching page, reads the player's currency and fills the labels. The upgrade and buy
 * handlers first reload currency and item data. They then compare the chosen currency with the
 * price, let PlayerData apply the change, ask UIManager to refresh the account display and repaint
 * the labels. When a check fails, an info panel opens with text looked up by key in
 * GameData.GameTextList.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using TMPro;
using UnityEngine.UI;

public class PurchaseController : MonoBehaviour
{
    [Header("[遊戲物件]")]
    public MainComponent Main;
    [Header("[玩家資料]")]
    public PlayerInfoDataModel PlayerInfoData;

    [System.Serializable]
    public struct MainComponent
    {
        public PurchaseCategory PurchaseCategory;
        /// <summary>
        /// This array is indexed by (int)PurchaseCategory, so its order must follow the enum's
        /// numeric values.
        /// </summary>
        public GameObject[] MainObjArray;
        public GameObject InfoPanelObj;
        public Button ExitBtn;
        public TextMeshProUGUI ResultInfoText;
        public VIPMealComponent VIPMeal;
        public TeaComponent Tea;
    }

    [System.Serializable]
    public struct VIPMealComponent
    {
        public TextMeshProUGUI VipLVText;
        public TextMeshProUGUI VipAmountText;
        public TextMeshProUGUI DiamondUpgradeText;
        public TextMeshProUGUI MoneyUpgradeText;
        public TextMeshProUGUI DiamondBuyText;
        public TextMeshProUGUI MoneyBuyText;
        public TextMeshProUGUI VipNextLvEffectText;
        public GameObject SellPriceHintObj;
    }

    [System.Serializable]
    public struct TeaComponent
    {
        public TextMeshProUGUI TeaLVText;
        public TextMeshProUGUI DiamondUpgradeText;
        public TextMeshProUGUI MoneyUpgradeText;
        public TextMeshProUGUI NameText;
        public TextMeshProUGUI WattingTimeText;
    }

    [System.Serializable]
    public struct PlayerInfoDataModel
    {
        public ObscuredLong PlayerDiamond;
        public ObscuredLong PlayerMoney;
    }

    private void Awake()
    {
        // Item data for both categories is loaded before InitAwake runs. InitAwake then loads the
        // current category's data again through GetItemInfo.
        UnitySingleton<PlayerData>.Instance.GetVIPMealFun();
        UnitySingleton<PlayerData>.Instance.GetTeaFun();
        InitAwake();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void InitAwake()
    {
        InitPurchasePanel();
        GetPlayerInfo(); // 取得玩家貨幣數量
        GetItemInfo(); // 取得商品資訊
        RefreshItemStatus(); // 刷新介面
    }

    /// <summary>
    /// 初始化商店分頁
    /// </summary>
    public void InitPurchasePanel()
    {
        // Every page is hidden first, so only the selected page is visible afterwards.
        foreach (var MainObj in Main.MainObjArray)
        {
            MainObj.SetActive(false);
        }

        // If the category's numeric value is not below the array length, this throws
        // IndexOutOfRangeException.
        Main.MainObjArray[(int)Main.PurchaseCategory].SetActive(true);
    }

    /// <summary>
    /// 取得玩家貨幣數量
    /// </summary>
    public void GetPlayerInfo()
    {
        // 玩家貨幣
        UnitySingleton<PlayerData>.Instance.GetPlayerInfo();
    }

    /// <summary>
    /// 取得商品資訊
    /// </summary>
    public void GetItemInfo()
    {
        // A category with no case here loads nothing.
        switch (Main.PurchaseCategory)
        {
            case PurchaseCategory.VIPMeal:
                UnitySingleton<PlayerData>.Instance.GetVIPMealFun();
                break;

            case PurchaseCategory.Tea:
                UnitySingleton<PlayerData>.Instance.GetTeaFun();
                break;
        }
    }

    /// <summary>
    /// Returns true only when a balance is present and it is at least the price. The int price is
    /// widened to long for the comparison. A null balance gives false. For example, a balance of
    /// 500 against a price of 500 gives true, and against 501 gives false.
    /// </summary>
    public bool CheckPlayerCash(ObscuredLong? playerCash, ObscuredInt itemPrice)
    {
        if (playerCash.HasValue && (long)playerCash.Value >= (int)itemPrice)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    #region 商品行為

    /// <summary>
    /// 商品升級
    /// PayType 1.Money 2. Diamond
    /// </summary>
    public void UpgradeItem(int payType)
    {
        // Currency and item data are reloaded first, so the balance and the price compared below
        // are the current ones.
        GetPlayerInfo();
        GetItemInfo();
        // A payType of 1 selects money. Any other value, such as 2 or 0, selects diamonds.
        ObscuredLong? playerCash = (payType == 1) ? UnitySingleton<PlayerData>.Instance.Player_Money : UnitySingleton<PlayerData>.Instance.Player_Diamond;
        ObscuredInt itemPrice;
        string infoTextKey;

        switch (Main.PurchaseCategory)
        {
            case PurchaseCategory.VIPMeal:
                itemPrice = (payType == 1) ? UnitySingleton<PlayerData>.Instance.VIPData.VIP_MoneyUpgradePrice : UnitySingleton<PlayerData>.Instance.VIPData.VIP_DiamondUpgradePrice;

                // When VIP_isUpgradeMax is false, the TM_IsMax message is shown and the early
                // return skips the RefreshItemStatus call at the end.
                if (!UnitySingleton<PlayerData>.Instance.VIPData.VIP_isUpgradeMax)
                {
                    ShowInfoPanel("TM_IsMax");
                    return;
                }

                if (CheckPlayerCash(playerCash, itemPrice))
                {
                    // PlayerData performs the upgrade itself. This class only checks the balance
                    // before calling it.
                    UnitySingleton<PlayerData>.Instance.UpgradeVIPMealFun(payType);

                    // UIManager may not exist in the scene, so the account refresh is skipped when
                    // its instance is null.
                    if (UIManager.instance != null)
                    {
                        UIManager.instance.UpdatePlayerAccount();
                    }
                }
                else
                {
                    infoTextKey = (payType == 1) ? "TM_MoneyNotEnough" : "TM_DiamondNotEnough";
                    ShowInfoPanel(infoTextKey);
                }
                break;

            case PurchaseCategory.Tea:
                itemPrice = (payType == 1) ? UnitySingleton<PlayerData>.Instance.TeaData.TeaMoneyUpgradePrice : UnitySingleton<PlayerData>.Instance.TeaData.TeaDiamondUpgradePrice;
                // Mirrors the VIP branch: when TeaisUpgradeMax is false, the method returns before
                // the labels are repainted.
                if (!UnitySingleton<PlayerData>.Instance.TeaData.TeaisUpgradeMax)
                {
                    ShowInfoPanel("TM_IsMax");
                    return;
                }

                if (CheckPlayerCash(playerCash, itemPrice))
                {
                    UnitySingleton<PlayerData>.Instance.UpgradeTeaFun(payType);

                    if (UIManager.instance != null)
                    {
                        UIManager.instance.UpdatePlayerAccount();
                    }
                }
                else
                {
                    infoTextKey = (payType == 1) ? "TM_MoneyNotEnough" : "TM_DiamondNotEnough";
                    ShowInfoPanel(infoTextKey);
                }
                break;
        }

        // The labels are repainted after both a successful upgrade and a not-enough message.
        RefreshItemStatus();
    }

    /// <summary>
    /// 商品購買
    /// PayType 1.Money 2. Diamond
    /// </summary>
    public void BuyItem(int payType)
    {
        GetPlayerInfo();
        GetItemInfo();

        // Uses the same payType rule as UpgradeItem: 1 selects money and any other value selects
        // diamonds.
        ObscuredLong? playerCash = (payType == 1) ? UnitySingleton<PlayerData>.Instance.Player_Money : UnitySingleton<PlayerData>.Instance.Player_Diamond;

        switch (Main.PurchaseCategory)
        {
            case PurchaseCategory.VIPMeal:
                ObscuredInt itemPrice = (payType == 1) ? UnitySingleton<PlayerData>.Instance.VIPData.VIP_MoneyBuyPrice : UnitySingleton<PlayerData>.Instance.VIPData.VIP_DiamondBuyPrice;
                if (CheckPlayerCash(playerCash, itemPrice))
                {
                    UnitySingleton<PlayerData>.Instance.BuyVIPMealFun(payType);

                    if (UIManager.instance != null)
                    {
                        UIManager.instance.UpdatePlayerAccount();
                    }
                }
                else
                {
                    var infoTextKey = (payType == 1) ? "TM_MoneyNotEnough" : "TM_DiamondNotEnough";
                    ShowInfoPanel(infoTextKey);
                }

                break;
            case PurchaseCategory.Tea:
                break;
        }

        RefreshItemStatus();
    }

    #endregion

    #region UI顯示

    /// <summary>
    /// 刷新商品資訊
    /// </summary>
    private void RefreshItemStatus()
    {
        // Every label reads directly from PlayerData, so it reflects whatever the last Get and
        // Upgrade calls left there.
        switch (Main.PurchaseCategory)
        {
            case PurchaseCategory.VIPMeal:
                Main.VIPMeal.VipLVText.text = "Lv " + UnitySingleton<PlayerData>.Instance.VIPData.VIP_LV.ToString();
                Main.VIPMeal.VipAmountText.text = "x " + UnitySingleton<PlayerData>.Instance.VIPData.VIP_Amount.ToString();
                // The "#,0" format adds group separators and drops decimals. For example, 1234567
                // shows as 1,234,567 under a culture that uses commas.
                Main.VIPMeal.DiamondUpgradeText.text = UnitySingleton<PlayerData>.Instance.VIPData.VIP_DiamondUpgradePrice.ToString("#,0");
                Main.VIPMeal.MoneyUpgradeText.text = UnitySingleton<PlayerData>.Instance.VIPData.VIP_MoneyUpgradePrice.ToString("#,0");
                Main.VIPMeal.DiamondBuyText.text = UnitySingleton<PlayerData>.Instance.VIPData.VIP_DiamondBuyPrice.ToString("#,0");
                Main.VIPMeal.MoneyBuyText.text = UnitySingleton<PlayerData>.Instance.VIPData.VIP_MoneyBuyPrice.ToString("#,0");
                // 下一級效果
                Main.VIPMeal.VipNextLvEffectText.text = UnitySingleton<PlayerData>.Instance.VIPData.VIP_NextLvEffect.ToString("#,0") + GameData.GameTextList["TM_UnitPerdish"].Text;
                // 賣出價格隱藏
                Main.VIPMeal.SellPriceHintObj.SetActive(UnitySingleton<PlayerData>.Instance.VIPData.VIP_isUpgradeMax);

                break;

            case PurchaseCategory.Tea:
                Main.Tea.TeaLVText.text = "Lv " + UnitySingleton<PlayerData>.Instance.TeaData.TeaLV.ToString();
                Main.Tea.DiamondUpgradeText.text = UnitySingleton<PlayerData>.Instance.TeaData.TeaDiamondUpgradePrice.ToString("#,0");
                Main.Tea.MoneyUpgradeText.text = UnitySingleton<PlayerData>.Instance.TeaData.TeaMoneyUpgradePrice.ToString("#,0");

                Main.Tea.NameText.text = UnitySingleton<PlayerData>.Instance.TeaData.TeaName;
                // The tea effect value is shown with a leading "+".
                Main.Tea.WattingTimeText.text = "+" + UnitySingleton<PlayerData>.Instance.TeaData.TeaEffect.ToString();

                break;
        }
    }

    /// <summary>
    /// 顯示交易訊息面板
    /// </summary>
    private void ShowInfoPanel(string textID = "TM_TransactionResult")
    {
        // The panel is switched on before its text is set. The text comes from the GameTextList
        // entry for textID, which defaults to TM_TransactionResult.
        Main.InfoPanelObj.SetActive(true);
        Main.ResultInfoText.text = GameData.GameTextList[textID].Text;
    }

    #endregion

    /// <summary>
    /// 關閉面板
    /// </summary>
    public void ExitPurchase()
    {
        if (UIManager.instance != null)
        {
            // Closing this panel is left to UIManager. Without an instance, nothing is closed.
            UIManager.instance.UI_Close(this.gameObject);
        }
    }
}
