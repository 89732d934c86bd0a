/*
 * Serializable data models for store items. The base class carries identity, category, name,
 * sprite, star level, diamond and money prices, status and amount, and the recipe model adds sell
 * prices.
 */
using UnityEngine;

[System.Serializable]
public class StoreItemDataModel
{
    public string ItemID;                               // 物件唯一ID
    public int ItemConfigID;                            // 物件ID
    public StoreItemCategory ItemType;                  // 物件類別
    public string ItemName;                             // 物件名稱
    public Sprite ItemSprite;                           // 物件簡圖
    public int StarLV;                                  // 強化星等
    public int DiamondPrice;                            // 鑽石售價
    public int MoneyPrice;                              // 金幣售價
    public StoreItemStatus StoreItemStatus;             // 物件狀態
    public int ItemAmount;                              // 物件數量
}

[System.Serializable]
public class RecipeItemDataModel : StoreItemDataModel
{
    public int CurrentSellPrice;                        // 當前販賣價格
    public int NextSellPrice;                           // 下一級販賣價格
}

/// <summary>
/// These four subclasses add no fields; their types select the matching SetItemStatus and
/// SetInfoPanelStatus overloads.
/// </summary>
[System.Serializable]
public class ApplianceItemDataModel : StoreItemDataModel
{

}

[System.Serializable]
public class DecorationItemDataModel : StoreItemDataModel
{

}

[System.Serializable]
public class CardItemDataModel : StoreItemDataModel
{

}

[System.Serializable]
public class VIPMealsItemDataModel : StoreItemDataModel
{

}
