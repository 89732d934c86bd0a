/*
 * One storage button for a stack of an EffectCard. Start finds the tagged LuggageManager and wires
 * up the click. Each click takes one card off the stack, hands it to the manager as CardGotoEquip,
 * and hides the button once the count reaches zero. The label and its colour follow
 * currentCard.Count, which this class changes directly on the shared EffectCard.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Button_CardInLuggageCase : MonoBehaviour
{
    public EffectCard currentCard; //當前卡牌資訊
    public Image buttonImage;   
    public Text text_CardCount;
    public Button BTN;

    public int currentIndex; //存取當前index

    private LuggageManager luggageManager;
    private EffectCard saveCard;

    private int count;
    /// <summary>
    /// The setter recolours the label, so currentCard must be set before Count is assigned, as
    /// InitCurrentCardInfo does.
    /// </summary>
    public int Count//數量
    {
        get
        {
            return count;
        }
        set
        {
            count = value;
            ResetTextColor();
        }
    }

    public void Start()
    {
        luggageManager = GameObject.FindGameObjectWithTag("LuggageManager").GetComponent<LuggageManager>();
        BTN = GetComponent<Button>();
        BTN.onClick.AddListener(() => { BTNOnClick(); });
    }

    public void InitCurrentCardInfo(EffectCard card)//初始化卡片資訊
    {
        currentCard = card;//存取當前卡
        Count = card.Count;//數量
        buttonImage.sprite = currentCard.CardSprite;
        text_CardCount.text = string.Format("{0}", Count);//顯示數量
    }
    public void ResetTextColor()
    {
        // Green below 99 and red at 99 or more; the check reads currentCard.Count, not the private
        // count.
        if (currentCard.Count < 99)
        {
            text_CardCount.color = new UnityEngine.Color(58f / 255f, 180f / 255f, 0 / 255f);    
        }
        else
        {
            text_CardCount.color = new UnityEngine.Color(1, 0, 0);    
        }
    }
    public void AddStorageCardInfo(EffectCard card)//卡片數量增加顯示
    {
        // ResetShowInfo then rewrites the label from currentCard.Count.
        currentCard.Count += 1;//卡片數量加一
        text_CardCount.text = string.Format("{0}", Count);
        ResetShowInfo();
    }
    public void ResetShowInfo()//歸零卡片資訊
    {
        buttonImage.sprite = currentCard.CardSprite;
        if (currentCard.Count > 0)
        {
            text_CardCount.text = string.Format("{0}", currentCard.Count);
        }
        else
        {
            // Example: clicking a stack of 1 leaves 0, and the button deactivates itself.
            this.gameObject.SetActive(false);
        }
        ResetTextColor();
    }
    public void BTNOnClick()
    {
        // CardGotoEquip must be set before SendCardInfo_ToEquip, which receives this button.
        luggageManager.CardGotoEquip = currentCard;//卡牌到 卡槽
        currentCard.Count -= 1; //當前卡片數量減一
        Count = currentCard.Count;
        luggageManager.SendCardInfo_ToEquip(this);
        GetComponent<Animator>().SetTrigger("Click");//動畫
        ResetShowInfo();
    }
}
