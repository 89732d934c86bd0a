/*
 * Draws one dish row on the result screen. CookingScoreManager instantiates the prefab and calls
 * SetDishScoreInfo straight away. Unity runs Start later, before the object's first frame, so
 * currentDishInfo is filled by the time ShowSingleDishScore reads it. The row shows the sprite,
 * name, made/demand count and price, then switches on the pass or fail mark after 0.7 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ScoreSingleDishPanel : MonoBehaviour
{
    public Image dishImage;
    public Text dishName;
    public Text dishFinishAndDemand;
    public Text dishPrice;
    public GameObject sucess;
    public GameObject fail;
    public TextMeshProUGUI textMeshProUGUI;
    public AdjustLabelWidth labelWidth;
    /// <summary>
    /// 當前的食物訊息
    /// </summary>
    public SingleScoreDishPanel currentDishInfo;

    private void Start()
    {
        ShowSingleDishScore();
    }

    public void SetDishScoreInfo(SingleScoreDishPanel dishInfo)
    {
        currentDishInfo = dishInfo;
    }

    public void ShowSingleDishScore()
    {
        dishImage.sprite = currentDishInfo.dishSprite;
        textMeshProUGUI.text = currentDishInfo.name;
        // Names of 12 or more characters drop to size 50 to fit, and the label width is resized to
        // the character count.
        if (currentDishInfo.name.Length >= 12)
        {
            textMeshProUGUI.fontSize = 50;
        }
        else
        {
            textMeshProUGUI.fontSize = 60;
        }
        labelWidth.SetTextCount(currentDishInfo.name.Length);
        labelWidth.Resize();
        dishFinishAndDemand.text = currentDishInfo.finishCount + "/" + currentDishInfo.demand + "份";
        dishPrice.text = "$:" + currentDishInfo.price;
        StartCoroutine(DefinePass(currentDishInfo));
    }

    private IEnumerator DefinePass(SingleScoreDishPanel dishInfo)
    {
        yield return new WaitForSeconds(0.7f);
        // A dish passes when its made count is at least the demand, e.g. 3/3 passes and 2/3 fails.
        if (dishInfo.finishCount >= dishInfo.demand)
        {
            sucess.SetActive(true);
            fail.SetActive(false);
        }
        else
        {
            sucess.SetActive(false);
            fail.SetActive(true);
        }
    }
}
