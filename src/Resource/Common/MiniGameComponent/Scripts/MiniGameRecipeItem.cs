/*
 * One recipe entry in a notepad list. SetItemStatus copies a CountryRecipeDataModel into the UI
 * and wires the button for the notepad mode. In MiniGameRecipe mode a click toggles selection. In
 * MyRestaurantRecipe mode the entry shows price, sell time and a count, and a click either toggles
 * selection when the recipe is usable or opens a hint when the recipe is not owned. Selection is
 * kept in RecipeNotepadController's static lists, which all items share, and every change is
 * reported through OnSelect.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MiniGameRecipeItem : MonoBehaviour
{
    public MainComponent Main;
    public InfoComponent Info;

    private CountryRecipeDataModel countryRecipeData;

    /// <summary>
    /// Receives the CountryID and the new selected state, or the marker "SelectFull" with true when
    /// the limit blocks a selection.
    /// </summary>
    public delegate void VoidDelegate(string RegionID, bool isSelect);
    public VoidDelegate OnSelect;

    [Serializable]
    public struct MainComponent
    {
        public string RecipeID;
        public string CountryID;
        public TextMeshProUGUI FoodMenuText;
        public Image FoodMenuSprite;
        public Image SelectFrameSprite;
        public Image InUseSprite;
        public Button RecipeBtn;
    }

    [Serializable]
    public struct InfoComponent
    {
        public GameObject RecipeCountObj;
        public TextMeshProUGUI RecipeCountText;        
        public int RecipeCount;

        public GameObject RecipeDataObj;
        public TextMeshProUGUI RecipeDataPriceText;
        public TextMeshProUGUI RecipeDataSellTimeText;
    }

    public void SetItemStatus(CountryRecipeDataModel data, NotepadCategory notepadCategory, int price = 0, int sellTime = 0, bool isOwned = true)
    {
        countryRecipeData = data;
        Main.RecipeBtn.interactable = data.CanSelect;
        Main.RecipeID = data.RecipeID;
        Main.CountryID = data.CountryID;
        Main.FoodMenuSprite.sprite = ResourcesLoadingManager.Instance().LoadingDynaGameObject<Sprite>(GameConfig.FoofSpriteResource, data.RecipeID);
        Main.FoodMenuText.text = data.RecipeName;
        Main.SelectFrameSprite.enabled = data.IsSelect;
        Main.InUseSprite.enabled = data.InUse;

        // Items that start out selected register their object, so the shared object list matches
        // what is drawn; the ID list is not touched here.
        if (data.IsSelect)
            RecipeNotepadController._CurrentRecipeObjList.Add(gameObject);

        switch (notepadCategory)
        {
            case NotepadCategory.MiniGameRecipe:
                Main.RecipeBtn.onClick.AddListener(() => { CheckSelectStatus(); });
                Info.RecipeDataObj.SetActive(false);
                Info.RecipeCountObj.SetActive(false);
                break;

            case NotepadCategory.MyRestaurantRecipe:
                if (isOwned)
                {
                    Main.RecipeBtn.onClick.AddListener(() => { CheckRecipeStatus(); });
                }
                else
                {
                    Main.RecipeBtn.onClick.AddListener(() => { ShowHintPanel(); });
                    // Greys out recipes the player does not own by setting each color channel to
                    // 0.39.
                    Main.FoodMenuSprite.color = new Color(0.39f, 0.39f, 0.39f);
                }
                
                Info.RecipeDataPriceText.text = "$ " + price.ToString();
                Info.RecipeDataSellTimeText.text = sellTime.ToString();
                // CheckRecipeStatus uses this count: when it is 0 or below, clicks do nothing.
                Info.RecipeCount = RefrigeratorSortting.CalculateMenuIngredient(data.RecipeID);
                Info.RecipeCountText.text = "x " + Info.RecipeCount.ToString();

                // A price of 0 hides the price and sell-time panel; the count panel is shown
                // either way.
                bool isView = price == 0 ? false : true;
                Info.RecipeDataObj.SetActive(isView);
                Info.RecipeCountObj.SetActive(true);

                break;
        }
    }

    /// <summary>
    /// Toggles this item in the shared selection. countryRecipeData is the model object that was
    /// passed in, so any other holder of that object sees the IsSelect change. When selecting while
    /// the ID list is already at _SelectMaxLimit, for example 3 of 3, nothing changes and OnSelect
    /// receives "SelectFull".
    /// </summary>
    public void CheckSelectStatus()
    {        
        if (countryRecipeData.IsSelect)
        {
            RecipeNotepadController._CurrentRecipeIDList.Remove(Main.RecipeID);
            RecipeNotepadController._CurrentRecipeObjList.Remove(gameObject);
            Main.SelectFrameSprite.enabled = false;
            countryRecipeData.IsSelect = false;
            OnSelect(Main.CountryID, false);
        }
        else
        {
            if (RecipeNotepadController._CurrentRecipeIDList.Count >= RecipeNotepadController._SelectMaxLimit)
            {
                OnSelect("SelectFull", true);
                return;
            }

            RecipeNotepadController._CurrentRecipeIDList.Add(Main.RecipeID);
            RecipeNotepadController._CurrentRecipeObjList.Add(gameObject);
            Main.SelectFrameSprite.enabled = true;
            countryRecipeData.IsSelect = true;
            OnSelect(Main.CountryID, true);
        }
    }

    /// <summary>
    /// Restaurant-mode click: ignores recipes already in use or with a count of 0 or less, and
    /// otherwise toggles selection.
    /// </summary>
    public void CheckRecipeStatus()
    {
        if (countryRecipeData.InUse)
        {
            return;
        }
        else if(Info.RecipeCount <= 0)
        {
            return;
        }
        else
        {
            CheckSelectStatus();
        }        
    }

    public void ShowHintPanel()
    {
        // Opens a normal hint frame with fixed text keys and no callback.
        HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Hint", "TM_HintGetRecipeFunction", "TM_OK", null);
    }
}
