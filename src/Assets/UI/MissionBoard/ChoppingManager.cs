/*
 * Shows one image per ingredient of the chosen menu, loaded by ingredient ID, and hides the
 * remaining images.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 任務板的砧板: 顯示所選料理需要的食材
/// </summary>
public class ChoppingManager : MonoBehaviour
{
    [Tooltip("請拉入砧板上顯示食材的圖片")]
    public Image[] IngredientImages;

    public void SetChopping(MenuIngredient menu)
    {
        // A null menu or ingredient list counts as no ingredients, so every image is hidden.
        int count = menu != null && menu.IngredientList != null ? menu.IngredientList.Count : 0;
        for (int i = 0; i < IngredientImages.Length; i++)
        {
            bool show = i < count;
            IngredientImages[i].gameObject.SetActive(show);
            if (show)
            {
                IngredientImages[i].sprite = Resources.Load<Sprite>("MiniGame/Ingredient/" + menu.IngredientList[i].IngredientID);
            }
        }
    }
}
