/*
 * Carries a role, a target key and a step type as event arguments; the step is kept in a
 * serialized private field so Unity's Inspector shows it.
 */
using UnityEngine;
using System;

/// <summary>
/// 流程 資料 EventArgs - 2020/01/06
/// </summary>
[Serializable]
public class Step_Data_EventArgs : EventArgs
{
    /// <summary>目標角色</summary>
    public RoleControl Role { get; set; }
    /// <summary>目標編號</summary>
    public int Key { get; set; }
    /// <summary>步驟類型</summary>
    [SerializeField]
    private Step_Type step;
    public Step_Type Step { get { return step; } set { step = value; } }
}
