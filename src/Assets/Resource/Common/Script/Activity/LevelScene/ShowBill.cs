/*
 * Drives the result screen from the main camera. After delayTime it activates the bill and enables
 * its CookingScoreManager, whose OnEnable runs the scoring. CookingScoreManager then calls
 * ShowButton and SetGift back on this component. OpenGift and GiftRecipeAnimation fire the Open
 * and Get triggers on the gift's Animator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShowBill : MonoBehaviour
{
    public float delayTime;
    public GameObject bill;
    public GameObject[] SetButtons;
    public GiftController Gift;
    
    public void Start()
    {
        TurnOnBill();
    }

    public void TurnOnBill()
    {
        StartCoroutine(TurnOnBillCount(delayTime));
    }

    public IEnumerator TurnOnBillCount(float time)
    {
        yield return new WaitForSeconds(time);
        bill.SetActive(true);
        bill.GetComponent<CookingScoreManager>().enabled = true;
    }

    public void ShowButton()
    {
        for (int i = 0; i < SetButtons.Length; i++)
        {
            SetButtons[i].SetActive(true);
        }
    }
    
    public void SetGift(string id, string name)
    {
        Gift.gameObject.SetActive(true);
        Gift.SetRecipe(id, name);
    }
    
    public void OpenGift()
    {
        Gift.gameObject.GetComponent<Animator>().SetTrigger("Open");
    }

    public void GiftRecipeAnimation()
    {
        Gift.gameObject.GetComponent<Animator>().SetTrigger("Get");
    }
    
}
