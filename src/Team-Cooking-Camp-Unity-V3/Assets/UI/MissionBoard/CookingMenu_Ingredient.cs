/*
 * Serializable data for one ingredient of a dish. SetDishesByGameData creates these for
 * ingredientDemandList and fills only ingredientName.
 */
using UnityEngine;

[System.Serializable]    
public class CookingMenu_Ingredient
{   
    //=拿到其原料圖=========================
    [Tooltip("原料所需的圖片")]
    public Sprite ingredientSprite;
    [Tooltip("圖片所在路徑")]
    public string ingredientSpritePath;
    //=拿到其原料名字========================
    [Tooltip("原料名字")]
    public string ingredientName;
    //=拿到其提示該原料量====================
    [Tooltip("此道菜的此原料需求量")]
    public int ingredientDemand;
    //=該料理的拿到餐點計數========================
    [Tooltip("此道菜的庫存")]
    public int ingredientStock;
}
