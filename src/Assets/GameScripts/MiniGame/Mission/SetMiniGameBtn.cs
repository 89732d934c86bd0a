/*
 * Greys out a mini-game button when none of the player's mini-game recipes uses an ingredient
 * whose Classify is in IngredientTypeList, and starts the mini-game on press after several checks.
 * Start subscribes CheckMiniGameStatus to the recipe notepad's change event and runs it once. That
 * method recomputes hasIngredient and recolours the image through SetMiniGameStatus. PressBtn
 * reads the same hasIngredient, so the colour and what a press does stay in step.
 */
using Assets.Scripts;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class SetMiniGameBtn : MonoBehaviour
{
    public RecipeNotepadController RecipeNotepadController;
    public ChangeScene ChangeScene;
    public Image MiniGameBtnImage;
    public MiniGameCategory MiniGameCategory;

    List<string> RecipeList = new List<string>();
    public List<string> IngredientTypeList = new List<string>();
    bool hasIngredient;
    void Start()
    {
        // Called right after subscribing so that the button shows the right colour before any
        // change event arrives.
        RecipeNotepadController.OnRecipeNotepadChange += CheckMiniGameStatus;
        var e = new RecipeNotepadChangeEventArgs();
        CheckMiniGameStatus(this, e);
    }

    void CheckMiniGameStatus(object sender, RecipeNotepadChangeEventArgs e)
    {
        RecipeList = UnitySingleton<PlayerData>.Instance.MiniGameRecipeIDs;
        // With no recipe list, hasIngredient and the colour keep their previous values.
        if (RecipeList == null)
            return;
        List<Ingredient> ingredients = new List<Ingredient>();
        List<Ingredient> IngredientsList = new List<Ingredient>();
        List<string> tempIngredientsList = new List<string>();

        foreach (var RecipeID in RecipeList)
        {
            ingredients.AddRange(GameData.MenuIngredientDictionary[RecipeID].IngredientList);
        }


        foreach (var itemIngredient in ingredients)
        {
            // Holds one definition per recipe ingredient, duplicates included, so that the join
            // below can read each ingredient's Classify.
            IngredientsList.Add(GameData.IngredientDictionary[itemIngredient.IngredientID]);
        }
        List<string> tempUsedIngredientList = new List<string>();
        foreach (var itemType in IngredientTypeList)
        {
            // Example: with IngredientTypeList {"Fruit"} and recipe ingredients A (Fruit) and B
            // (Meat), this yields [A], so hasIngredient is true. Only whether the result is empty
            // matters, not its order or its duplicates.
            var temp = (from c in ingredients
                        join s in IngredientsList on c.IngredientID equals s.IngredientID
                        select new { c, s }).Where(a => a.s.Classify == itemType).
                        OrderByDescending(a => a.c.IngredientID).
                        Select(a => a.c.IngredientID);
            tempUsedIngredientList.AddRange(temp);
        }
        hasIngredient = tempUsedIngredientList.Count > 0;

        SetMiniGameStatus();
    }

    void SetMiniGameStatus()
    {
        // Grey (0.7) when no ingredient matches, white otherwise.
        MiniGameBtnImage.color = hasIngredient == false
               ? new Color(0.7f, 0.7f, 0.7f)
               : new Color(1f, 1f, 1f);

    }

    public void PressBtn()
    {
        // Checks run in order: ingredient overflow first, then energy below 1. Either one shows a
        // hint and stops.
        Action CheckStatus = () =>
        {
            if (UnitySingleton<PlayerData>.Instance.IngredientOverflow)
            {
                HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Hint", "TM_IngredientOverflow", "TM_OK", null);
                return;
            }
            if ((int)UnitySingleton<PlayerData>.Instance.Player_MiniGameEnergy < 1)
            {
                HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Hint", "TM_TimesNotEnough", "TM_OK", null);
                return;
            }
            // A play is deducted before the scene changes. If SubPlayerMiniGamePlayTimes returns
            // false, the scene does not change.
            if (hasIngredient)
            {
                if (!UnitySingleton<PlayerData>.Instance.SubPlayerMiniGamePlayTimes(MiniGameCategory))
                    return;
                ChangeScene.OnMouseUp();
            }
            else
            {
                // Without matching ingredients, the player must confirm in a yes/no frame. The
                // deduction and the scene change happen only inside this action.
                Action action = () =>
                {
                    if (!UnitySingleton<PlayerData>.Instance.SubPlayerMiniGamePlayTimes(MiniGameCategory))
                        return;
                    ChangeScene.OnMouseUp();
                };
                HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Alert",
                                          "TM_NoConformIngredient", "TM_Yes", "TM_No", action);
            }
            

        };
        // CheckStatus is handed to CheckOverflow as a callback instead of being run here directly.
        UnitySingleton<PlayerData>.Instance.CheckOverflow(CheckStatus);

    }
}
