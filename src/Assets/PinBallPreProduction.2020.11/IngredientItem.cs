/*
 * Shows one ingredient's sprite and its bonus multiplier. The sprite is loaded from Resources by
 * ingredient name, with Dough as the fallback. A bonus event rewrites the multiplier text in red
 * and briefly enlarges it through a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class IngredientItem : MonoBehaviour
{
	public Image IngredientImage;
	public TextMeshProUGUI IngredientNumText;

	private void Start()
    {
        
    }

	public void SetIngredientItemStatus(string ingredient)
	{
		Sprite MidicinSprite;

		try
		{
			MidicinSprite = Resources.Load<Sprite>("MiniGame/Ingredient/" + ingredient);
		}
		catch
		{
			MidicinSprite = Resources.Load<Sprite>("MiniGame/Ingredient/Dough");
			Debug.LogWarning("找不到食材圖!!!");
		}

		// Resources.Load returns null rather than throwing when no asset matches, so this check is
		// what applies the Dough fallback in the usual missing case.
		if (MidicinSprite == null)
		{
			MidicinSprite = Resources.Load<Sprite>("MiniGame/Ingredient/Dough");
			Debug.LogWarning("找不到食材圖!!!");
		}

		IngredientImage.sprite = MidicinSprite;
	}

    public void conroller_OnBonusEvent(object sender, System.EventArgs e)
    {
		// Expects e to be a BonusParams; any other EventArgs makes the cast null and the next line
		// throws.
		BonusParams _BonusParams = (e as BonusParams);
		IngredientNumText.text = "x" + _BonusParams.IngredientMultiple.ToString();
		IngredientNumText.color = new Color32(179, 0, 47, 255);
		// The text grows to 1.5 times its size, then returns to unit scale after one second.
		TimeTextZoom(1.5f, 1);
	}

	public void TimeTextZoom(float _Multiple, int _RecoverySeconds)
	{
		StartCoroutine(TimeTextZoomFunc(_Multiple, _RecoverySeconds));
	}

	private IEnumerator TimeTextZoomFunc(float _Multiple, int _RecoverySeconds)
	{
		IngredientNumText.rectTransform.localScale = new Vector3(1 * _Multiple, 1 * _Multiple, 1 * _Multiple);
		yield return new WaitForSeconds(_RecoverySeconds);
		IngredientNumText.rectTransform.localScale = new Vector3(1, 1, 1);
	}
}

public class BonusParams : System.EventArgs
{
	public int IngredientMultiple { set; get; }
}
