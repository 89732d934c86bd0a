/*
 * Displays one shop entry: Init loads the item sprite by ID from the MyRestaurant/Sprite resources
 * and shows the price as "x" followed by the number. SetNumText shows a count in one of two
 * inspector-set colours.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MyRestaurantShopItem : MonoBehaviour
{
    public int EquipSpace;
    public string ID;
    public Image ItemIMG;
    public Button TrashBTN;
    public TextMeshProUGUI Price;
    public Text NumText;

    public Color CountTextColor;
    public Color LimitTextColor;
    public MyRestaurantShopItem()
    {
    }

    public void Init(string ID,int price)
    {
        ItemIMG.sprite = Resources.Load<Sprite>("MyRestaurant/Sprite/" + ID);
        Price.text = "x" + price;
    }
    public void SetNumText(string text, bool isMoneyLimit)
    {
        NumText.text = text;
        // The limit colour is used when the money-limit flag is set, otherwise the normal count
        // colour.
        if (isMoneyLimit)
            NumText.color = LimitTextColor;
        else
            NumText.color = CountTextColor;
    }
}
