/*
 * Serializable, so Unity can store it inside serialized components and lists.
 */
using System;
using UnityEngine;

/// <summary>
/// 朋友排行的一筆成績
/// </summary>
[Serializable]
public class FriendScoreInfo
{
    public int friendScore;
    public int starCount;
    public Sprite friendPhotoSprite;
    public string friendName;
}
