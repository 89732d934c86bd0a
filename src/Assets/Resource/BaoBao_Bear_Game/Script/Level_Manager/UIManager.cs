/*
 * Drives the scene's player bar and keeps a log of open panels. Awake publishes this object as the
 * static instance and Start fills the bar once. UI_Open and UI_Close show or hide a panel and add
 * it to or remove it from UIListLog.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// 場景的玩家資訊列：開啟中的面板與玩家的鑽石、金錢、體力
/// </summary>
public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so a UIManager that wakes later replaces it.
    /// </summary>
    public static UIManager instance;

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
    public UIInfo UiInfo = new UIInfo();

    /// <summary>
    /// 目前開啟中的面板
    /// </summary>
    public List<GameObject> UIListLog = new List<GameObject>();

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        UpdatePlayerAccount();
    }

    public void UI_Open(GameObject target)
    {
        target.SetActive(true);
        // The Contains check stops a panel that is opened twice from being logged twice.
        if (!UIListLog.Contains(target))
        {
            UIListLog.Add(target);
        }
    }

    public void UI_Close(GameObject target)
    {
        target.SetActive(false);
        UIListLog.Remove(target);
    }

    /// <summary>
    /// 向伺服器取得玩家資訊並更新顯示
    /// </summary>
    public void UpdatePlayerAccount()
    {
        PlayerData player = UnitySingleton<PlayerData>.Instance;
        player.GetPlayerInfo();

        if (UiInfo.Money != null)
        {
            // A missing value prints 0; otherwise the long cast turns it into a whole number
            // before it is printed.
            UiInfo.Money.text = player.Player_Money.HasValue ? ((long)player.Player_Money.Value).ToString() : "0";
        }
        if (UiInfo.Gem != null)
        {
            UiInfo.Gem.text = player.Player_Diamond.HasValue ? ((long)player.Player_Diamond.Value).ToString() : "0";
        }
        if (UiInfo.En != null)
        {
            // Energy has no missing-value case here; it is cast to int and printed.
            UiInfo.En.text = ((int)player.Player_Energy).ToString();
        }
    }
}
