/*
 * Shows one dish row on the mission board. SetDish stores a MenuFoods, and Start writes its
 * picture, name, required count, price and NEW badge. Start then finds the object named
 * Info_MissionBoard so that SetChoppingBoard can forward the dish's ingredients.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;

public class DishInfoDisplay : MonoBehaviour
{
    [Tooltip("請拉入本欄位的菜的圖片")]
    public Image dishImage;
    [Tooltip("請拉入本欄為的菜的名字")]
    public TextMeshProUGUI dishName;
    [Tooltip("請拉入顯示本道菜需求數量的文字")]
    public Text dishDemand;
    [Tooltip("請拉入顯示本道菜價位的文字")]
    public Text dishPrice;
    private MissionMenuDisplay blackBoard;
    public GameObject New;
    public AdjustLabelWidth labelWidth;
    public MenuFoods dish;

    // Use this for initialization
    void Start()
    {
        LoadDishInfo();
        blackBoard = GameObject.Find("Info_MissionBoard").GetComponent<MissionMenuDisplay>();
    }

    public void SetDish(MenuFoods menuFood)
    {
        dish = menuFood;
    }


    public void SetChoppingBoard()
    {
        blackBoard.SetChopping(dish.menuIngredient);
    }

    public void LoadDishInfo()
    {
        dishImage.sprite = dish.foodSprite;
        dishName.text = dish.foodName;
        dishDemand.text = "x" + dish.FoodDemand.ToString();
        // The badge shows only for a dish marked new on the level right after the latest one. For
        // example, latest level 3 with selected level 4 shows it.
        if (dish.isnew && (int)LevelManager.PlayerLatestLevel + 1 == (int)LevelManager.PlayerSelectLevel)
        {
            New.SetActive(true);
        }
        else
        {
            New.SetActive(false);
        }
        dishPrice.text = "$" + dish.price.ToString();
    }
}
