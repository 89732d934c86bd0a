/*
 * Fills the recipe gift with the food sprite loaded by id and shows name in the ID text.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class GiftController : MonoBehaviour
{
    public TextMeshProUGUI ID;
    public Image FoodImage;

    public void SetRecipe(string id,string name)
    {
        FoodImage.sprite = ResourcesLoadingManager.Instance().LoadingDynaGameObject<Sprite>(GameConfig.FoofSpriteResource, id);
        ID.text = name;
    }
}
