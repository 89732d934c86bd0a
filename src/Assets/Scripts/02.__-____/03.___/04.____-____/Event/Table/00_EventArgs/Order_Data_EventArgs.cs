using System;
using UnityEngine;


/// <summary>
/// 點餐 資料 EventArgs - 2019/04/26
/// </summary>
public class Order_Data_EventArgs : EventArgs
{    
    /// <summary>桌子編號</summary>
    public int Order_No { get; set; }
    /// <summary>現在進度</summary>
    public int Order_Step { get; set; }
    /// <summary>桌子層級</summary>
    public int Order_Level { get; set; }
    /// <summary>點餐類型</summary>
    public Order_Type OrderType { get; set; }
    /// <summary>目標角色</summary>
    public RoleControl Target_Cs { get; set; }
}
