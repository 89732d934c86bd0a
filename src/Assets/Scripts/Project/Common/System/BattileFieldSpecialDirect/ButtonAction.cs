/*
 * Plays a press animation on a button and swaps its icon and prompt sprites. The pointer-down
 * handler sets BtnAction; OnBtnActionFinish clears it and fires BtnRest.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class ButtonAction : MonoBehaviour, IPointerDownHandler
{
    Image buttonImage;
    public Image ButtonPromptImage;
    public List<Sprite> ButtonSpriteList;
    public List<Sprite> ButtonPromptSpriteList;

    Animator buttonAni;

    // Use this for initialization
    void Start()
    {
        // Image and Animator come from this same object and are looked up once in Start.
        buttonImage = GetComponent<Image>();
        buttonAni = GetComponent<Animator>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        buttonAni.SetBool("BtnAction", true);
    }

    public void OnBtnActionFinish()
    {
        buttonAni.SetBool("BtnAction", false);
        buttonAni.SetTrigger("BtnRest");
    }

    /// <summary>
    /// The same index is used in both lists, so their entries must line up.
    /// </summary>
    public void ChangeIconSprite(int i)
    {
        buttonImage.sprite = ButtonSpriteList[i];
        ButtonPromptImage.sprite = ButtonPromptSpriteList[i];

    }
}
