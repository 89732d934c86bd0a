/*
 * Drives the panel for buying a new restaurant and upgrading the current one, with every change
 * made through BearClient server requests. Opening the panel chains three steps: fetch the price
 * table, fetch the current restaurant's upgrade price, then fill the buy price, index the building
 * sprites by name, fill the upgrade preview and show the upgrade tab. SwitchBuilding cycles
 * building types with a wrapping index shared by the sprite arrays, TypeString and the price
 * table. Buying and upgrading each ask for confirmation through a HintFrame, and on success
 * refresh the player account and the controller's restaurant.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Resource.Common.Script.DataAccess.BearClient;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BuildPanel : MonoBehaviour
{
    public MyRestaurantShopList ShopList;
    public MyRestaurantController Controller;

    /// <summary>
    /// Keyed by restaurant type without the "TM_" prefix and filled from the server in
    /// SetPriceDictionaryIE.
    /// </summary>
    public Dictionary<string, int> Dic_NamePrice = new Dictionary<string, int>();
    /// <summary>
    /// Keyed by sprite name; SetUpgradeImage looks entries up as RestaurantType followed by floor
    /// level.
    /// </summary>
    public Dictionary<string, Sprite> Dic_NameSprite = new Dictionary<string, Sprite>();

    [Serializable]
    public struct BuildPanelStruct
    {
        public GameObject Panel;
        public Sprite[] level1;
        public Sprite[] level2;
        public Sprite[] level3;
        public string[] TypeString;
        public Image level1Img;
        public Image level2Img;
        public Image level3Img;

        public Image BeforeUpgrade;
        public Image AfterUpgrade;
        public Image BuildingArrow;

        public Toggle BuyToggle;
        public Toggle UpgradeToggle;
        public Button UpgradeButton;

        public TextMeshProUGUI BuildingTypeName;
        public TextMeshProUGUI UpgradePrice;
        public TextMeshProUGUI BuyPrice;

        public GameObject BuyPanel;
        public GameObject UpgradePanel;
    }

    public BuildPanelStruct Items;

    public int currentIndex;
    /// <summary>
    /// Wraps one step at each end rather than taking a modulo. With 4 entries in level1, 4 becomes
    /// 0 and -1 becomes 3, but 6 also becomes 0. Only level1 bounds the index, so level2, level3
    /// and TypeString need at least as many entries.
    /// </summary>
    public int CurrentIndex
    {
        get { return currentIndex; }
        set { if (value >= Items.level1.Length)
            {
                value = 0;
            }
            else if (value < 0)
            {
                value = Items.level1.Length-1;
            }
            currentIndex = value; }
    }

    public void SetDictionary() 
    {
        // Clearing first lets the panel be reopened; Dictionary.Add throws if two sprites across
        // the three levels share a name.
        Dic_NameSprite.Clear();
        foreach (Sprite sp in Items.level1)
        {
            Dic_NameSprite.Add(sp.name, sp);
        }
        foreach (Sprite sp in Items.level2)
        {
            Dic_NameSprite.Add(sp.name, sp);
        }
        foreach (Sprite sp in Items.level3)
        {
            Dic_NameSprite.Add(sp.name, sp);
        }
    }

    public void SwitchBuilding(int addValue)   
    {
        CurrentIndex += addValue;
        
        Items.level1Img.sprite = Items.level1[CurrentIndex];
        Items.level2Img.sprite = Items.level2[CurrentIndex];
        Items.level3Img.sprite = Items.level3[CurrentIndex];

        // TypeString holds text keys such as "TM_X". The full key looks up the display name in
        // GameData.GameTextList, and "X" looks up the price, so Dic_NamePrice must already be
        // loaded.
        Items.BuyPrice.text = "$:" + Dic_NamePrice[Items.TypeString[CurrentIndex].Replace("TM_", string.Empty)];
        Items.BuildingTypeName.text = GameData.GameTextList[Items.TypeString[CurrentIndex]].Text;
    }

    public void BuyNewBuildingAsync()
    {
        // The purchase coroutine only starts from the confirmation frame's action, so declining
        // sends no request.
        var action = new Action(() => { StartCoroutine(BuyNewBuildingIE()); });

        HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Hint", "TM_SureBuy", "TM_Yes", "TM_No", action: action, null);
    }

    public IEnumerator BuyNewBuildingIE()
    {
        var request = new BuyRestaurantRequest();
        request.TypeID = Items.TypeString[CurrentIndex].Replace("TM_",string.Empty); 
        var ie = BearClient.POSTAsync<BuyRestaurantRequest, BuyRestaurantResponse>(request);
        ToolFunction.LoadingPaw_Open();
        yield return ie;
        ToolFunction.LoadingPaw_Close();

        //If the webrequest is successful!
        if (ie.Current.IsSuccess)
        {
            UIManager.instance.UpdatePlayerAccount();
            HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Hint", "TM_BuySuccess", "TM_OK", null);
            Items.Panel.SetActive(false);

            Controller.RefreshRestaurantAfterBuy();
            yield break;
        }
        //else if there's one thing wrong with yout respond (like money is not enough)
        else
        {
            HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Hint", "TM_MoneyNotEnough", "TM_OK", null);
        }

    }

    public void UpgradeRestaurantAsync()
    {
        // Floor level 3 is the top level here and in SetUpgradeImage, so the panel closes without
        // asking for confirmation.
        if (Controller.GetCurrentRestaurantData().FloorLevel == 3)
        {
            HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Alert", "TM_ReachMaxLevel", "TM_OK", null);
            Items.Panel.SetActive(false);
            return;
        }

        var action = new Action(() => { StartCoroutine(UpgradeRestaurantIE()); });

        HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Hint", "TM_SureUpgrade", "TM_Yes", "TM_No", action: action, null);
    }

    public IEnumerator UpgradeRestaurantIE()
    {
        var request = new UpgradeMyRestaurantRequest();
        request.RestaurantIndex = Controller.GetCurrentRestaurantData().Index;
        var ie = BearClient.POSTAsync<UpgradeMyRestaurantRequest, UpgradeMyRestaurantResponse>(request);
        ToolFunction.LoadingPaw_Open();
        yield return ie;
        ToolFunction.LoadingPaw_Close();

        //If the webrequest is successful!
        if (ie.Current.IsSuccess)
        {
            UIManager.instance.UpdatePlayerAccount();
            Controller.RefreshRestaurantAfterBuy();
            HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Hint", "TM_BuySuccess", "TM_OK", null);
            Items.Panel.SetActive(false);

            yield break;
        }
        //else if there's one thing wrong with yout respond (like money is not enough)
        else
        {
            HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Hint", "TM_MoneyNotEnough", "TM_OK", null);
        }
    }

    public void OpenBuildPanel() 
    {
        // act2 runs only after both requests finish, so the price lookup sees the fresh table.
        // SetDictionary must come before SetUpgradeImage, which reads Dic_NameSprite.
        Action act2 = new Action(()=> {
            Items.BuyPrice.text = "$:" + Dic_NamePrice[Items.TypeString[CurrentIndex].Replace("TM_", string.Empty)];
            SetDictionary();
            SetUpgradeImage();
            TurnOnUpgrade(true);
            });

        Action act1 = new Action(()=> {
            GetUpgradePrice(act2);
            });

        Items.Panel.SetActive(true);
        SetPriceDictionary(act1);        
    }

    public void SetPriceDictionary(Action act) 
    {
        StartCoroutine(SetPriceDictionaryIE(act));
    }

    public IEnumerator SetPriceDictionaryIE(Action act)
    {
        var requsest = new GetRestaurantPriceRequest { };
        var ie = BearClient.POSTAsync<GetRestaurantPriceRequest, GetRestaurantPriceResponse>(requsest);
        ToolFunction.LoadingPaw_Open();
        yield return ie;
        ToolFunction.LoadingPaw_Close();
        // Rebuilt on every fetch; Add throws if the response lists the same RestaurantType twice.
        Dic_NamePrice.Clear();
        foreach (RestaurantPriceData data in ie.Current.RestaurantPriceList)
        {
            Dic_NamePrice.Add(data.RestaurantType,data.Price);
        }
        act?.Invoke();
    }

    public void GetUpgradePrice(Action act) 
    {
        StartCoroutine(GetUpgradePriceIE(act));
    }

    public IEnumerator GetUpgradePriceIE(Action act) 
    {       
        // The restaurant index comes from the MyRestaurantController on Camera.main, not from the
        // Controller field.
        var request = new GetRestaurantUpgradeInfoRequest
        {
            RestaurantIndex = Camera.main.GetComponent<MyRestaurantController>().GetCurrentRestaurantData().Index
        };
        var ie = BearClient.POSTAsync<GetRestaurantUpgradeInfoRequest, GetRestaurantUpgradeInfoResponse>(request);
        ToolFunction.LoadingPaw_Open();
        yield return ie;
        ToolFunction.LoadingPaw_Close();
        // An upgrade price of 0 is shown as "MAX".
        if (ie.Current.UpgradePrice!=0)
        {
            Items.UpgradePrice.text = "$:" + ie.Current.UpgradePrice;
        }
        else
        {
            Items.UpgradePrice.text = "MAX";
        }
        act?.Invoke();
    }

    public void SetUpgradeImage() 
    {
        Items.BeforeUpgrade.gameObject.SetActive(true);
        Items.AfterUpgrade.gameObject.SetActive(true);
        Items.BuildingArrow.gameObject.SetActive(true);

        // Example: type "A" at floor 2 shows "A2" before and "A3" after. At floor 3 only "A3" is
        // shown, in the AfterUpgrade slot, and the arrow, the before image and the upgrade button
        // are turned off.
        int nowIntFloorLv = ShopList.CloneCallerRestaurant.FloorLevel;
        string nowType = ShopList.CloneCallerRestaurant.RestaurantType;
        string nowName = nowType + nowIntFloorLv;
        string nextName = nowType + (1 + nowIntFloorLv);

        if (nowIntFloorLv<3)
        {
            Items.BeforeUpgrade.sprite = Dic_NameSprite[nowName];
            Items.AfterUpgrade.sprite = Dic_NameSprite[nextName];
            Items.UpgradeButton.interactable = true;
        }
        else
        {
            Items.AfterUpgrade.sprite = Dic_NameSprite[nowName];
            Items.BeforeUpgrade.gameObject.SetActive(false);
            Items.BuildingArrow.gameObject.SetActive(false);
            Items.UpgradeButton.interactable = false;
        }
    }

    /// <summary>
    /// Shows the buy tab and hides the upgrade tab; the shown tab's toggle becomes non-interactable
    /// while the other becomes selectable.
    /// </summary>
    public void TurnOnBuy(bool active) 
    {
        Items.UpgradePanel.SetActive(false);
        Items.BuyPanel.SetActive(true);
        Items.BuyToggle.interactable = false;
        Items.UpgradeToggle.interactable = true;
    }
    
    /// <summary>
    /// Mirror of TurnOnBuy for the upgrade tab.
    /// </summary>
    public void TurnOnUpgrade(bool active)
    {
        Items.BuyPanel.SetActive(false);
        Items.UpgradePanel.SetActive(true);
        Items.UpgradeToggle.interactable = false;
        Items.BuyToggle.interactable = true;
    }
}
