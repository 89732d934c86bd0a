/*
 * Fills one ingredient-requirement row with its name, an icon loaded from Resources by ID, and the
 * owned and needed counts; a red frame and reddish count text appear whenever owned is below
 * needed.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class IngredientNeedInfo : MonoBehaviour
{
    public Image IngredientImage;
    public ScrollText Name;
    public TextMeshProUGUI Have;
    public TextMeshProUGUI Need;
    public GameObject RedFrame;
    public void SetInfo(string name, string ID, int have, int need)
    {
        Name.TextDetail = name;
        IngredientImage.sprite = Resources.Load<Sprite>("MiniGame/Ingredient/" + ID);
        Have.text = have + "";
        Need.text = need + "";
        // Equal counts are enough: have 3, need 3 hides the frame and keeps the text black.
        if(have >= need)
        {
            RedFrame.SetActive(false);
            Have.color = new Color(0f, 0f, 0f, 1f);
        }
        else
        {
            RedFrame.SetActive(true);
            Have.color = new Color(1f, 0.353f, 0.353f, 1f);
        }
    }
}
