/*
 * Fills the store's item information panel. Awake publishes the component as the static _Instance,
 * which StoreItem.SendItemData calls with the selected item's data. Each SetInfoPanelStatus
 * overload writes one kind of item into its own nested widget group. The RecipeData and
 * KitchenwareData overloads also show or hide a detail section and set star rows, while the
 * obsolete model overloads write only names, prices and a few texts. The nested StoreInfo classes
 * are serializable widget groups whose star properties switch images on and off when they are set.
 */
using Assets.Resource.Common.Script.DataAccess.BearClient;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class StoreInfoPanel : MonoBehaviour
{
    /// <summary>
    /// Set in Awake without a check, so if several panels exist, the last one to wake is used.
    /// </summary>
    public static StoreInfoPanel _Instance;

    [Header("[資訊物件]")]
    public GameObject[] InfoObjArray;
    /// <summary>
    /// Detail sections by kind, used as [0] for recipe and [1] for kitchenware; Start hides all of
    /// them.
    /// </summary>
    [Header("[資訊內容物件]")]
    public GameObject[] InfoDetailObjArray;

    [Header("[物件設定]")]
    public RecipeInfo RecipeInfoObj;
    public KitchenwareInfo KitchenwareInfoObj;
    public DecorationInfo DecorationInfoObj;
    public CardInfo CardInfoObj;
    public VIPMealsInfo VIPMealsInfoObj;

    [Header("[參數資料]")]
    private RecipeItemDataModel recipeItemData;
    private ApplianceItemDataModel applianceItemData;
    private DecorationItemDataModel decorationItemData;
    private CardItemDataModel cardItemData;
    private VIPMealsItemDataModel vipMealsItemData;

    private void Awake()
    {
        _Instance = this;
    }

    private void Start()
    {
        foreach (var item in InfoDetailObjArray)
        {
            item.SetActive(false);
        }
    }

    /// <summary>
    /// Shows section 0 only when RecipeID is not empty, but fills the texts either way. The two
    /// prices are the costs of upgrading to the next level, and the sell prices show the current
    /// and next-level values.
    /// </summary>
    public void SetInfoPanelStatus(RecipeData data)
    {
        bool isRecipe = !string.IsNullOrEmpty(data.RecipeID) ? true : false;
        InfoDetailObjArray[0].SetActive(isRecipe);
        RecipeInfoObj.ItemName.text = data.Name;
        RecipeInfoObj.MaxStarLV = data.MaxLV;
        RecipeInfoObj.StarLV = data.LV;
        RecipeInfoObj.DiamondPriceText.text = data.NextLVCostD.ToString();
        RecipeInfoObj.MoneyPriceText.text = data.NextLVCostM.ToString();
        RecipeInfoObj.CurrentSellPriceText.text = data.Price.ToString();
        RecipeInfoObj.NextSellPriceText.text = data.NextLVPrice.ToString();
    }

    public void SetInfoPanelStatus(KitchenwareData data)
    {
        bool isKitchenware = !string.IsNullOrEmpty(data.Type) ? true : false;
        InfoDetailObjArray[1].SetActive(isKitchenware);
        KitchenwareInfoObj.ItemName.text = data.Name;
        KitchenwareInfoObj.MaxStarLV = data.MaxLV;
        KitchenwareInfoObj.StarLV = data.LV;
        KitchenwareInfoObj.DiamondPriceText.text = data.NextLVCostD.ToString();
        KitchenwareInfoObj.MoneyPriceText.text = data.NextLVCostM.ToString();
        // Uses sprite [1] when neither the current level nor the next level has a sub count, and
        // [0] otherwise.
        KitchenwareInfoObj.SubEffetTypeImage.sprite = ((data.SubCount == 0) && (data.NextLVSubCount == 0)) ? KitchenwareInfoObj.SubEffetTypeSpriteArray[1] : KitchenwareInfoObj.SubEffetTypeSpriteArray[0];
        // Count and time are added as numbers, so SubCount 2 with SubTime 3 shows 5.
        KitchenwareInfoObj.CurrentSubEffetText.text = (data.SubCount + data.SubTime).ToString();
        KitchenwareInfoObj.NextSubEffetText.text = (data.NextLVSubCount + data.NextLVSubTime).ToString();
        // SubFix 15 shows as -15%.
        KitchenwareInfoObj.CurrentSubFixPriceText.text = "-" + data.SubFix.ToString() + "%";
        KitchenwareInfoObj.NextSubFixPriceText.text = "-" + data.NextLVSubFix.ToString() + "%";
    }

    /// <summary>
    /// These overloads store the model and write only the name and prices, leaving detail sections
    /// and stars as they were.
    /// </summary>
    [Obsolete]
    public void SetInfoPanelStatus(RecipeItemDataModel data)
    {
        recipeItemData = data;
        RecipeInfoObj.ItemName.text = data.ItemName;
        RecipeInfoObj.DiamondPriceText.text = data.DiamondPrice.ToString();
        RecipeInfoObj.MoneyPriceText.text = data.MoneyPrice.ToString();
    }

    [Obsolete]
    public void SetInfoPanelStatus(ApplianceItemDataModel data)
    {
        applianceItemData = data;
        KitchenwareInfoObj.ItemName.text = data.ItemName;
        KitchenwareInfoObj.DiamondPriceText.text = data.DiamondPrice.ToString();
        KitchenwareInfoObj.MoneyPriceText.text = data.MoneyPrice.ToString();
    }

    [Obsolete]
    public void SetInfoPanelStatus(DecorationItemDataModel data)
    {
        decorationItemData = data;
        DecorationInfoObj.ItemName.text = data.ItemName;
        DecorationInfoObj.DiamondPriceText.text = data.DiamondPrice.ToString();
        DecorationInfoObj.MoneyPriceText.text = data.MoneyPrice.ToString();
    }

    [Obsolete]
    public void SetInfoPanelStatus(CardItemDataModel data)
    {
        cardItemData = data;
        CardInfoObj.ItemName.text = data.ItemName;
        CardInfoObj.DiamondPriceText.text = data.DiamondPrice.ToString();
        CardInfoObj.MoneyPriceText.text = data.MoneyPrice.ToString();
    }

    [Obsolete]
    public void SetInfoPanelStatus(VIPMealsItemDataModel data)
    {
        vipMealsItemData = data;
        VIPMealsInfoObj.ItemName.text = data.ItemName;
        VIPMealsInfoObj.DiamondPriceText.text = data.DiamondPrice.ToString();
        VIPMealsInfoObj.MoneyPriceText.text = data.MoneyPrice.ToString();
        // The VIP variant also shows star level and amount as plain numbers.
        VIPMealsInfoObj.StarLVText.text = data.StarLV.ToString();
        VIPMealsInfoObj.AmountText.text = data.ItemAmount.ToString();
    }

    [Serializable]
    public class StoreInfo
    {
        public TextMeshProUGUI ItemName;

        public List<Image> StarBGImageList;
        int maxStarLV;
        public int MaxStarLV
        {
            get { return maxStarLV; }
            // Hides every background star, then shows the first maxStarLV of them. Zero or less
            // shows none, and a value above the list size throws ArgumentOutOfRangeException after
            // all stars are already hidden.
            set
            {
                maxStarLV = value;
                foreach (var item in StarBGImageList)
                {
                    item.gameObject.SetActive(false);
                }
                for (int i = 0; i < maxStarLV; i++)
                {
                    StarBGImageList[i].gameObject.SetActive(true);
                }
            }
        }

        public List<Image> StarImageList;
        int starLV;
        public int StarLV
        {
            get { return starLV; }
            // Same pattern for the filled stars; for example, 3 shows StarImageList[0] to [2].
            set
            {
                starLV = value;
                foreach (var item in StarImageList)
                {
                    item.gameObject.SetActive(false);
                }
                for (int i = 0; i < starLV; i++)
                {
                    StarImageList[i].gameObject.SetActive(true);
                }
            }
        }

        public TextMeshProUGUI DiamondPriceText;
        public TextMeshProUGUI MoneyPriceText;
    }

    [Serializable]
    public class RecipeInfo : StoreInfo
    {
        public TextMeshProUGUI CurrentSellPriceText;
        public TextMeshProUGUI NextSellPriceText;
    }

    [Serializable]
    public class KitchenwareInfo : StoreInfo
    {
        public Image SubEffetTypeImage;
        public Sprite[] SubEffetTypeSpriteArray;  //設置:[0]有持續性, [1]無
        public TextMeshProUGUI CurrentSubEffetText;
        public TextMeshProUGUI NextSubEffetText;
        public TextMeshProUGUI CurrentSubFixPriceText;
        public TextMeshProUGUI NextSubFixPriceText;
    }

    [Serializable]
    public class DecorationInfo : StoreInfo
    {

    }

    [Serializable]
    public class CardInfo : StoreInfo
    {

    }

    [Serializable]
    public class VIPMealsInfo : StoreInfo
    {
        public TextMeshProUGUI StarLVText;
        public TextMeshProUGUI AmountText;
    }
}
