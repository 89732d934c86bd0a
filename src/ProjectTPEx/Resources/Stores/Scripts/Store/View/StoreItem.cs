/*
 * Displays one store item. The SetItemStatus overloads copy recipe data, kitchenware data or a
 * store model into the Main widget group, which holds the type icon, stars, sprite, prices and
 * status. With autoRefresh, the RecipeData and KitchenwareData overloads also make this item
 * StoreController's current item through its static fields, and all overloads that take the flag
 * refresh the StoreInfoPanel singleton. The latest data of each kind stays in a field, so
 * SendItemData can pass it to the panel overload that matches Main.ItemType.
 */
using Assets.Resource.Common.Script.DataAccess.BearClient;
using CodeStage.AntiCheat.ObscuredTypes;
using Mono.Data.Sqlite;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class StoreItem : MonoBehaviour
{
    /// <summary>
    /// Main is a struct edited in place through this field, so a copy held in a local would not
    /// update the component.
    /// </summary>
    public MainComponent Main;

    public Sprite ItemInfoSprite;

    public Animator ItemAni;

    /// <summary>
    /// Kept from the last RecipeData or KitchenwareData call so that SendItemData can send it
    /// again.
    /// </summary>
    private RecipeData recipeData;

    private KitchenwareData kitchenwareData;

    private RecipeItemDataModel recipeItemData;
    private ApplianceItemDataModel applianceItemData;
    private DecorationItemDataModel decorationItemData;
    private CardItemDataModel cardItemData;
    private VIPMealsItemDataModel vipMealsItemData;
    private StoreItemDataModel storeItemData;

    private void Start()
    {
    }
    public void OnMouseUp()
    {
    }

    /// <summary>
    /// The label shows the TM_Upgrade game text only while a next level exists, and both prices are
    /// next-level costs.
    /// </summary>
    public void SetItemStatus(RecipeData data, bool autoRefresh = false)
    {
        recipeData = data;
        Main.ItemID = data.RecipeID;
        Main.ItemType = StoreItemCategory.Recipe;
        Main.ItemTypeImage.sprite = Main.ItemTypeList[(int)Main.ItemType];//設置物件類別

        Main.ItemNameText.text = (!data.IsHasNextLV) ? string.Empty: GameData.GameTextList["TM_Upgrade"].Text;//設置文字內容

        Main.StarLV = data.LV;
        Main.MaxStarLV = data.MaxLV;

        Main.ItemImage.sprite = ResourcesLoadingManager.Instance().LoadingDynaGameObject<Sprite>(GameConfig.FoofSpriteResource, data.RecipeID);//設置簡圖

        // The #,0 format groups thousands, so 12345 shows as 12,345 under a culture that uses
        // commas; SendItemToController reads the ObscuredInt copy.
        Main.DiamondPriceText.text = data.NextLVCostD.ToString("#,0");
        Main.DiamondPrice = data.NextLVCostD;

        Main.MoneyPriceText.text = data.NextLVCostM.ToString("#,0");
        Main.MoneyPrice = data.NextLVCostM;

        if (autoRefresh) {
            SendItemToController(this.gameObject);
            SendItemData();
        }
    }

    /// <summary>
    /// Same flow for kitchenware, keyed by Type. It also records ConfigKitchenwareID, loads the
    /// sprite from Store/Sprite/&lt;Type&gt; in Resources and names the button after the type.
    /// </summary>
    public void SetItemStatus(KitchenwareData data, bool autoRefresh = false)
    {
        kitchenwareData = data;
        Main.ItemID = data.Type;
        Main.ItemConfigID = data.ConfigKitchenwareID;
        Main.ItemType = StoreItemCategory.Kitchenware;
        Main.ItemTypeImage.sprite = Main.ItemTypeList[(int)Main.ItemType];//設置物件類別

        Main.ItemNameText.text = (!data.IsHasNextLV) ? string.Empty : GameData.GameTextList["TM_Upgrade"].Text;//設置文字內容

        Main.StarLV = data.LV;
        Main.MaxStarLV = data.MaxLV;

        Main.ItemImage.sprite = Resources.Load<Sprite>("Store/Sprite/" + data.Type);//設置簡圖

        Main.DiamondPriceText.text = data.NextLVCostD.ToString("#,0");
        Main.DiamondPrice = data.NextLVCostD;

        Main.MoneyPriceText.text = data.NextLVCostM.ToString("#,0");
        Main.MoneyPrice = data.NextLVCostM;

        Main.ItemBtn.name = "Item_Button_" + data.Type;

        if (autoRefresh)
        {
            SendItemToController(this.gameObject);
            SendItemData();
        }
    }

    /// <summary>
    /// The type icon is ItemTypeList indexed by the enum value, so the list must follow the enum's
    /// order. Prices print without grouping. ItemID, ItemConfigID, the ObscuredInt prices and the
    /// stars are left unchanged, so SendItemToController would send values from an earlier call.
    /// </summary>
    public void SetItemStatus(RecipeItemDataModel data)
    {
        storeItemData = data;
        recipeItemData = data;
        Main.ItemType = data.ItemType;
        Main.ItemTypeImage.sprite = Main.ItemTypeList[(int)data.ItemType];//設置物件類別
        Main.ItemImage.sprite = data.ItemSprite;
        Main.DiamondPriceText.text = data.DiamondPrice.ToString();
        Main.MoneyPriceText.text = data.MoneyPrice.ToString();
        Main.ItemStatus = data.StoreItemStatus;

        CheckItem();
    }

    public void SetItemStatus(ApplianceItemDataModel data)
    {
        storeItemData = data;
        applianceItemData = data;
        Main.ItemType = data.ItemType;
        Main.ItemTypeImage.sprite = Main.ItemTypeList[(int)data.ItemType];//設置物件類別
        Main.ItemImage.sprite = data.ItemSprite;
        Main.DiamondPriceText.text = data.DiamondPrice.ToString();
        Main.MoneyPriceText.text = data.MoneyPrice.ToString();
        Main.ItemStatus = data.StoreItemStatus;

        CheckItem();
    }

    public void SetItemStatus(DecorationItemDataModel data)
    {
        storeItemData = data;
        decorationItemData = data;
        Main.ItemType = data.ItemType;
        Main.ItemTypeImage.sprite = Main.ItemTypeList[(int)data.ItemType];//設置物件類別
        Main.ItemImage.sprite = data.ItemSprite;
        Main.DiamondPriceText.text = data.DiamondPrice.ToString();
        Main.MoneyPriceText.text = data.MoneyPrice.ToString();
        Main.ItemStatus = data.StoreItemStatus;

        CheckItem();
    }

    public void SetItemStatus(CardItemDataModel data)
    {
        storeItemData = data;
        cardItemData = data;
        Main.ItemType = data.ItemType;
        Main.ItemTypeImage.sprite = Main.ItemTypeList[(int)data.ItemType];//設置物件類別
        Main.ItemImage.sprite = data.ItemSprite;
        Main.DiamondPriceText.text = data.DiamondPrice.ToString();
        Main.MoneyPriceText.text = data.MoneyPrice.ToString();
        Main.ItemStatus = data.StoreItemStatus;

        CheckItem();
    }

    /// <summary>
    /// Also logs star level and amount; with autoRefresh it refreshes only the info panel and does
    /// not touch the controller.
    /// </summary>
    public void SetItemStatus(VIPMealsItemDataModel data, bool autoRefresh = false)
    {
        storeItemData = data;
        vipMealsItemData = data;
        Main.ItemType = data.ItemType;
        Main.ItemTypeImage.sprite = Main.ItemTypeList[(int)data.ItemType];//設置物件類別
        Main.ItemImage.sprite = data.ItemSprite;
        Main.DiamondPriceText.text = data.DiamondPrice.ToString();
        Main.MoneyPriceText.text = data.MoneyPrice.ToString();
        Main.ItemStatus = data.StoreItemStatus;

        Debug.Log("VIP強化等級: " + data.StarLV);
        Debug.Log("VIP持有數量: " + data.ItemAmount);

        CheckItem();

        if (autoRefresh) {
            SendItemData();
        }
    }

    /// <summary>
    /// The lock object is only ever shown here, for NotOwned, and this method never hides it;
    /// unknown statuses leave the label unchanged.
    /// </summary>
    private void CheckItem()
    {
        switch (Main.ItemStatus)
        {
            //物件尚未取得
            case StoreItemStatus.NotOwned:
                Main.ItemStatusText.text = "Buy";
                Main.LockSpriteObj.SetActive(true);
                break;
            //可升級
            case StoreItemStatus.CanBeUpgraded:
                Main.ItemStatusText.text = "Upgrade";
                break;
            //已擁有
            case StoreItemStatus.AlreadyOwned:
                Main.ItemStatusText.text = "Owned";
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Publishes the given object, a new model built from Main with its prices cast from
    /// ObscuredInt, and this item's world position to StoreController's static fields.
    /// </summary>
    public void SendItemToController(GameObject obj)
    {
        StoreController._ItemStoreObj = obj;

        StoreItemDataModel tempStoreItemData = new StoreItemDataModel();
        tempStoreItemData.ItemID = Main.ItemID;
        tempStoreItemData.ItemConfigID = Main.ItemConfigID;
        tempStoreItemData.ItemType = Main.ItemType;
        tempStoreItemData.DiamondPrice = (int)Main.DiamondPrice;
        tempStoreItemData.MoneyPrice = (int)Main.MoneyPrice;
        StoreController._StoreItemData = tempStoreItemData;

        StoreController._VendingMachineInfoItemData._ItemAnchoredPos = base.transform.position;
    }

    /// <summary>
    /// Turns on the shared selection marker if it is off and moves it onto this item.
    /// </summary>
    public void GetSelectStatus()
    {
        if (!StoreController._ItemSelectObj.activeSelf)
        {
            StoreController._ItemSelectObj.SetActive(true);
        }

        StoreController._ItemSelectObj.transform.position = base.gameObject.transform.position;
    }

    /// <summary>
    /// Recipe and kitchenware send their raw data; decoration, card and VIP send their obsolete
    /// models, and any other category sends nothing. If the matching SetItemStatus was never
    /// called, the field is null and the panel throws when it reads the first member.
    /// </summary>
    public void SendItemData()
    {
        switch (Main.ItemType) {
            case StoreItemCategory.Recipe:
                StoreInfoPanel._Instance.SetInfoPanelStatus(recipeData);
                break;
            case StoreItemCategory.Kitchenware:
                StoreInfoPanel._Instance.SetInfoPanelStatus(kitchenwareData);
                break;
            case StoreItemCategory.Decoration:
                StoreInfoPanel._Instance.SetInfoPanelStatus(decorationItemData);
                break;
            case StoreItemCategory.Card:
                StoreInfoPanel._Instance.SetInfoPanelStatus(cardItemData);
                break;
            case StoreItemCategory.VIPMeals:
                StoreInfoPanel._Instance.SetInfoPanelStatus(vipMealsItemData);
                break;
        }
    }

    void SetItemStatus()
    {

    }

    /// <summary>
    /// Widgets assigned in the Inspector plus the item's current values. Each star setter hides its
    /// whole list, then shows the first N images, so N must not exceed the list size.
    /// </summary>
    [System.Serializable]
    public struct MainComponent
    {
        public string ItemID;
        public int ItemConfigID;

        public StoreItemCategory ItemType;
        public Image ItemTypeImage;
        public List<Sprite> ItemTypeList;

        public TextMeshProUGUI ItemNameText;

        public List<Image> StarBGImageList;

        private int maxStarLV;
        public int MaxStarLV
        {
            get { return maxStarLV; }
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
        private int starLV;
        public int StarLV
        {
            get { return starLV; }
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

        public Image ItemImage;

        public TextMeshProUGUI DiamondPriceText;
        /// <summary>
        /// ObscuredInt from the anti-cheat library keeps the value masked in memory, and it is cast
        /// to int when sent to the controller.
        /// </summary>
        public ObscuredInt DiamondPrice;

        public TextMeshProUGUI MoneyPriceText;
        public ObscuredInt MoneyPrice;

        public StoreItemStatus ItemStatus;
        public TextMeshProUGUI ItemStatusText;//物件裝態文字        
        public GameObject LockSpriteObj;//鎖

        public GameObject ItemBtn;
    }
}
