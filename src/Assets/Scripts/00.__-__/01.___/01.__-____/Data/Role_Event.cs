using UnityEngine;

/// <summary>
/// 角色 事件資料 - 2019.06.26
/// </summary>
[System.Serializable]
public class Role_Event
{
    /// <summary>結帳</summary>
    public System.Action Checkout_Event;
    /// <summary>評分</summary>
    public System.Action Rating_Event;
    /// <summary>SitDown</summary>
    public System.Action SitDown_Event;
    /// <summary>VIPOrder</summary>
    public System.Action VIPOrder_Event;

    /// <summary>檢查等待狀態</summary>
    public System.Action Check_WaitStatus_Event;
}
