using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// 帳單的一列: a dish of the stage and how many of it were served
/// </summary>
[Serializable]
public struct Bill_Info
{
    public ObscuredString Name;
    public string Name_EN;
    public ObscuredInt Num;
    public Sprite Sprite;
}
