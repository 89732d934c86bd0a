using UnityEngine;

/// <summary>
/// 角色 資料控制 - 2019.06.04
/// </summary>
[System.Serializable]
public class Role_Data
{
    /// <summary>編號</summary>
    public int No;

    /// <summary>移動速度</summary>
    public float Speed;
    /// <summary>等待時間 - 門外</summary>
    public float WaitTime_OutDoor;
    /// <summary>等待時間 - 下單</summary>
    public float WaitTime_Order;
    /// <summary>等待時間 - 吃東西</summary>
    public float WaitTime_Eat;

    /// <summary>
    /// 等待時間 - ifLeave時使用
    /// </summary>
    [SerializeField]
    private float waitTime;
    /// <summary>
    /// The backing field is serialized so the Inspector can edit it, while code reads and writes it
    /// through this property.
    /// </summary>
    public float WaitTime { get { return waitTime; } set { waitTime = value; } }
}
