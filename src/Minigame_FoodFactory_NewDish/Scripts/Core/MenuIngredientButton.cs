/*
 * Backs a recipe button in the refrigerator screen. Assigning a menu ingredient reloads its
 * sprite, and Count writes a label prefixed with "x". Pressing the button makes the scene's
 * refrigerator sorter show that recipe's ingredients in ingredient mode and hides the ingredient
 * scroll. The sorter is found by object name in Start, so SortRefrigerate depends on Start having
 * run.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
public class MenuIngredientButton : MonoBehaviour
{
    private MenuIngredient currentMenuIngredient;
    public TextMeshProUGUI TM;
    public string CountryID;
    private int count = 0;
    private RefrigeratorSortting SortMachine;
    public Image CurrentImage;
    public MenuIngredient CurrentMenuIngridient
    {
        set
        {
            currentMenuIngredient = value;
            // Setting the property reloads the sprite at once, so CurrentImage must already be
            // assigned.
            RefreshUI();
        }
        get
        {
            return currentMenuIngredient;
        }
    }

    public int Count
    {
        get
        {
            return count;
        }

        set
        {
            count = value;
            // For example, Count = 3 shows "x3".
            TM.text = "x" + count;
        }
    }

    void Start()
    {
        SortMachine = GameObject.Find("Info_Refrigerator").GetComponent<RefrigeratorSortting>();
    }
    public void SortRefrigerate()
    {
        SortMachine.SetIngredientOnBoard_Recipe(CurrentMenuIngridient.FoodMenuItemID);
        SortMachine.TurnOnBoard(LayoutMode_Rifrigerator.IngredientMode);
        SortMachine.Items.Scroll_Ingredient.SetActive(false);
    }
    public void RefreshUI()
    {
        CurrentImage.sprite = ResourcesLoadingManager.Instance().LoadingDynaGameObject<Sprite>(GameConfig.FoofSpriteResource, CurrentMenuIngridient.FoodMenuItemID);
    }
}
