/*
 * Plain data for one dish row of the result screen, with no behaviour of its own.
 */
using System;
using UnityEngine;

/// <summary>
/// 結算畫面上一道菜的資訊
/// </summary>
[Serializable]
public struct SingleScoreDishPanel
{
    public Sprite dishSprite;
    public string name;
    public int price;
    public int finishCount;
    public int demand;
}
