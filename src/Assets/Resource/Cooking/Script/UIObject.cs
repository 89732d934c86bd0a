/*
 * Plain serializable holder for one UI object, the ask window.
 */
using System;
using UnityEngine;

/// <summary>
/// 料理畫面的介面物件
/// </summary>
[Serializable]
public struct UIObject
{
    [Tooltip("搞怪事件的詢問視窗")]
    public GameObject Tips;
}
