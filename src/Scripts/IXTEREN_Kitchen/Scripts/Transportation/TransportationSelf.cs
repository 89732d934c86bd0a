/*
 * Handles per-vehicle visuals. For right-moving vehicles it swaps in a sprite that must not appear
 * mirrored. At Start it shows a randomly chosen banner ad and, for entries not flagged
 * isChefBearAD, enables an AD_Log with that entry's ID. AddMoveSpeed triples the vehicle's
 * Transportation speed once it has crossed x = 0 in its direction of travel.
 */
using Assets.Resource.Common.Script.DataAccess.AD_Log;
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 交通工具自身的邏輯
/// </summary> 

public class TransportationSelf : MonoBehaviour
{
    [Serializable]
    public struct AD_DataModel
    {
        public string AD_ID;
        public string AdSpriteID;
        public Sprite AdSprite;
        public bool isChefBearAD;
    }

    private TargetDirection targetDirection;
    [Header("[TransportationSprite]")]
    public SpriteRenderer TransportationSprite;

    public Sprite ExceptionSprite; //右駕交通工具不翻轉的Sprite//
    [Header("[AdSprite]")]
    public SpriteRenderer AdSprite;// 暫時預留廣告欄 圖檔為40X12pixel
    public List<AD_DataModel> AdDataList;
    private AD_Log ad_Log;
    private Boolean canAddSpeed;
    // Use this for initialization
    void Start()
    {
        ad_Log = GetComponent<AD_Log>();
        SwitchBannerAD();
    }

    public void SetTransportationStatus(TargetDirection dir)
    {
        // Called from Transportation.SetTransportationOriented during Init, so targetDirection is
        // set before Start and before any AddMoveSpeed call; Left leaves the sprite untouched.
        targetDirection = dir;
        if (targetDirection == TargetDirection.Right) { ChangeTransportationSprite(); }
    }

    public void ChangeTransportationSprite()
    {
        // The sprite's x scale is forced negative. When this sprite sits under a root that
        // Transportation flipped to negative x for Right, the two signs cancel and ExceptionSprite
        // is drawn unmirrored. The ad banner receives the same scale.
        Vector3 tScaling = TransportationSprite.transform.localScale;
        tScaling.x = (Mathf.Abs(tScaling.x) * -1);
        TransportationSprite.transform.localScale = tScaling;
        TransportationSprite.sprite = ExceptionSprite;

        if (AdSprite != null) { AdSprite.transform.localScale = tScaling; }
    }

    #region 廣告輪播 and log

    /// <summary>
    /// 品牌廣告輪播樣式控制
    /// </summary>
    private void SwitchBannerAD()
    {
        // Runs only when both an AD_Log and an AdSprite exist, and then AdDataList needs at least
        // one entry, since Random.Range(0, Count) with int bounds returns 0 to Count-1.
        if (ad_Log != null && AdSprite != null)
        {
            int ran_AD_index = UnityEngine.Random.Range(0, AdDataList.Count);
            AD_DataModel tAD_DataSelect = AdDataList[ran_AD_index];
            AdSprite.sprite = tAD_DataSelect.AdSprite;

            //如果不是累餅大熊
            if (!tAD_DataSelect.isChefBearAD)
            {
                // Entries flagged isChefBearAD are displayed, but the AD_Log is left as it was.
                ad_Log.AD_ID = tAD_DataSelect.AD_ID;
                ad_Log.enabled = true;
            }
        }
    }

    public void AddMoveSpeed()
    {
        // Left vehicles qualify once x < 0 and Right ones once x > 0, that is, after crossing the
        // origin in their direction of travel. canAddSpeed is never cleared, so once set, every
        // later call triples the speed again: 2 becomes 6, then 18.
        switch (targetDirection)
        {
            case TargetDirection.Left:
                Vector3 CarXPos = gameObject.transform.position;
                if (CarXPos.x < 0) { canAddSpeed = true; }
                break;
            case TargetDirection.Right:
                Vector3 CarXPos_1 = gameObject.transform.position;
                if (CarXPos_1.x > 0) { canAddSpeed = true; }
                break;
        }

        Transportation tTransportation = GetComponent<Transportation>();
        if (tTransportation != null && canAddSpeed)
        {
            tTransportation.TransportationAbilityValue.MoveSpeed = tTransportation.TransportationAbilityValue.MoveSpeed * 3;
        }
    }
    #endregion

}
