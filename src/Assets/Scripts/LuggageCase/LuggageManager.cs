/*
 * Moves effect cards between storage buttons and equip slots. Start gives each storage button a
 * clone of the card table entry at its index. Set CardGotoEquip or CardGotoStorage before calling
 * SendCardInfo_ToEquip or SendCardInfo_ToStorage.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 行李箱: 卡片在收納區(Button_CardInLuggageCase)與裝備槽(Button_EquippedCard)之間移動
/// 物件需標記 Tag "LuggageManager"
/// </summary>
public class LuggageManager : MonoBehaviour
{
    [Tooltip("收納區的卡片按鈕")]
    public List<Button_CardInLuggageCase> StorageCardList;
    [Tooltip("裝備槽")]
    public List<Button_EquippedCard> EquippedCardList;

    public EffectCard CardGotoEquip { get; set; }
    public EffectCard CardGotoStorage { get; set; }

    /// <summary>
    /// 收納區按鈕依序取得卡片表(GameData.EffectCardList)的卡片; 沒有卡片的按鈕隱藏
    /// </summary>
    public void Start()
    {
        for (int i = 0; i < StorageCardList.Count; i++)
        {
            // Buttons past the end of the card table are hidden; for example, 10 buttons and 6
            // cards hide the last 4.
            if (i < GameData.EffectCardList.Count)
            {
                EffectCard card = (EffectCard)GameData.EffectCardList[i].Clone();
                // The icon is loaded from Resources by the card's ID.
                card.CardSprite = Resources.Load<Sprite>("Common/Sprite/ItemIcon/" + card.CardID);
                StorageCardList[i].InitCurrentCardInfo(card);
            }
            else
            {
                StorageCardList[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 收納區的卡片放進第一個空的裝備槽; 沒有空槽時卡片退回收納區
    /// </summary>
    public void SendCardInfo_ToEquip(Button_CardInLuggageCase from)
    {
        foreach (Button_EquippedCard slot in EquippedCardList)
        {
            // Slots are checked in list order, so the first free slot gets the card.
            if (!slot.hasEquippedCard)
            {
                slot.EquipCard(CardGotoEquip);
                return;
            }
        }
        // When every slot is full, the card goes back to the button it came from and that button's
        // count is synced to its card.
        from.AddStorageCardInfo(CardGotoEquip);
        from.Count = from.currentCard.Count;
    }

    /// <summary>
    /// 裝備槽卸下的卡片回到收納區同一張卡的按鈕
    /// </summary>
    public void SendCardInfo_ToStorage()
    {
        foreach (Button_CardInLuggageCase storage in StorageCardList)
        {
            // The first button holding the same CardID takes the card back, and a hidden button is
            // shown again.
            if (storage.currentCard != null && storage.currentCard.CardID == CardGotoStorage.CardID)
            {
                storage.gameObject.SetActive(true);
                storage.AddStorageCardInfo(CardGotoStorage);
                storage.Count = storage.currentCard.Count;
                return;
            }
        }
    }
}
