using System;
using UnityEngine;

/// <summary>
/// 料理 資料 EventArgs - 2019/04/26
/// </summary>
[Serializable]
public class Food_Data_EventArgs : EventArgs
{
    /// <summary>目標角色</summary>
    public RoleControl Role { get; set; }
    /// <summary>料理名稱</summary>
    public string Food_Name { get; set; }
    /// <summary>料理類型</summary>
    public int Food_Type { get; set; }
    /// <summary>料理樣子</summary>
    public GameObject Food_Prefab { get; set; }
    /// <summary>料理圖片</summary>
    public Sprite Food_Sprite { get; set; }
    /// <summary>價格</summary>
    public float Price { get; set; }
}
