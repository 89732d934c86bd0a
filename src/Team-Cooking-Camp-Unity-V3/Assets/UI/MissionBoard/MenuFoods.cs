/*
 * Serializable data for one dish on the mission board. SetDishesByGameData fills its name, sprite,
 * price, FoodDemand, isnew, menuIngredient and ingredient list, and DishInfoDisplay reads them to
 * draw the row.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MenuFoods
{
    //====此道菜的名稱====
    [Tooltip("此道菜的名稱")]
    public string foodName;
    //====此道菜的圖片====
    [Tooltip("此道菜的圖片")]
    public Sprite foodSprite;
    [Tooltip("本道菜的圖片路徑")]
    public string foodSpritePath;
    [Tooltip("此道菜的價格")]
    public int price;
    //===該道菜要拿到計數的次數===
    [Tooltip("此道菜要做幾道才能過關")]
    public int FoodDemand;
    //===該道菜目前的庫存計數
    [Tooltip("此道菜在主廚商店的庫存量")]
    public int stockCount;
    public MenuIngredient menuIngredient;
    public bool isnew;
    //====All的原料（原料包含提示物件、圖片、文字、以及已拿到原料的數量====　
    public List<CookingMenu_Ingredient> ingredientDemandList;

}
