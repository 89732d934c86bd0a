/*
 * One equip slot that shows the equipped EffectCard's sprite, or sellMachineSprite when it is
 * empty. EquipCard fills the slot. Clicking a filled slot passes the card back to LuggageManager
 * for storage and empties the slot, while clicking an empty slot does nothing. GetCurrentCard
 * reports the card, or null when the slot is empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class Button_EquippedCard : MonoBehaviour
{
    public bool hasEquippedCard;
    public EffectCard currentCardEffect;
    public Image cardImg;
    public Sprite sellMachineSprite;

    public Button BTN;

    private LuggageManager luggageManager;

    public void Start()
    {
        BTN.onClick.AddListener(() => { ClickEquipBTN(); });
        luggageManager = GameObject.FindGameObjectWithTag("LuggageManager").GetComponent<LuggageManager>();
        // A card assigned in the Inspector before Start counts as equipped.
        InitEquipCard();
    }
    public void InitEquipCard()//初始化裝配卡片 指定卡片
    {
        if (currentCardEffect != null)
        {
            hasEquippedCard = true;
            ShowEquipCardInfo();
        }
        else
        {
            hasEquippedCard = false;
            ShowEquipCardInfo();
        }
    }
    public void ShowEquipCardInfo()//顯示裝置卡片資訊
    {
        if (currentCardEffect != null)// 假如裝備卡片不為空
        {
            cardImg.sprite = currentCardEffect.CardSprite;
        }
        else
        {
            Debug.Log("此槽當前無卡片");
            cardImg.sprite = sellMachineSprite;
        }
    }
    /// <summary>
    /// 裝配卡片方法
    /// </summary>
    /// <param name="card">所裝配的卡片</param>
    public void EquipCard(EffectCard card)
    {
        currentCardEffect = card;
        cardImg.sprite = card.CardSprite;
        // Turns the image back on in case it was disabled.
        cardImg.enabled = true;
        hasEquippedCard = true;
    }
    public void ClickEquipBTN()//取消裝配
    {
        if (hasEquippedCard == true)//如果有裝配
        {
            GetComponent<Animator>().SetTrigger("Click");
            // Set before SendCardInfo_ToStorage so the manager sees the card being removed; the
            // slot is cleared only after that call.
            luggageManager.CardGotoStorage = currentCardEffect;//裝配到 當前卡片
            luggageManager.SendCardInfo_ToStorage();
            currentCardEffect = null;
            cardImg.sprite = sellMachineSprite;
            hasEquippedCard = false;//當前狀態沒有裝配
        }
    }
    public EffectCard GetCurrentCard()
    {
        if (currentCardEffect == null)//沒有卡片
        {
            return null;
        }
        return currentCardEffect;//返回當前右側卡
    }
}
