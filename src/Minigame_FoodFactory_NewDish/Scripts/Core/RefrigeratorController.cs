/*
 * Switches the refrigerator between two category tabs, type and country. Each press shows one
 * panel and hides the other, and moves the current-category sprite to the pressed button. It also
 * disables that button while its tab is active. OnEnable always resets the view to the type tab
 * and puts the sibling sorter into ingredient mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class RefrigeratorController : MonoBehaviour
{
    [Header("[ CategoryItem_分類用物件 ]")]
    public GameObject Panel_Type;
    public GameObject Panel_Country;
    public Button Button_Type;
    public Button Button_Country;

    [Space]
    [Header("[ PrepareItem_雜項 ]")]
    public PrepareItemForRefrigerator Items;

    public void OnEnable()
    {
        Button_Country.interactable = true;
        Button_Type.interactable = false;
        // This requires a RefrigeratorSortting component on the same GameObject.
        GetComponent<RefrigeratorSortting>().LayoutMode = LayoutMode_Rifrigerator.IngredientMode;
        Button_Country.image.sprite = Items.Sprite_UnpressedCategory;
        Button_Type.image.sprite = Items.Sprite_CurrentCategory;
        Panel_Country.SetActive(false);
        Panel_Type.SetActive(true);
    }
    public void PressCategoryButton_Country()
    {
        Button_Country.image.sprite = Items.Sprite_CurrentCategory;
        Button_Country.interactable = false;
        Button_Type.interactable = true;
        Button_Type.image.sprite = Items.Sprite_UnpressedCategory;
        Panel_Country.SetActive(true);
        Panel_Type.SetActive(false);
	}
    public void PressCategoryButton_Type()
    {
        Button_Type.image.sprite = Items.Sprite_CurrentCategory;
        Button_Type.interactable = false;
        Button_Country.interactable = true;
        Button_Country.image.sprite = Items.Sprite_UnpressedCategory;
        Panel_Country.SetActive(false);
        Panel_Type.SetActive(true);
    }

    /// <summary>
    /// Serializable so that both sprites appear in the inspector as one grouped field.
    /// </summary>
    [System.Serializable]
    public struct PrepareItemForRefrigerator
    {
        public Sprite Sprite_CurrentCategory;
        public Sprite Sprite_UnpressedCategory;
    }
}
