/*
 * On Awake, reads the stage the player picked from the game data and pushes its settings into the
 * scene's cooking manager and outdoor controller. These settings are the scenery strings, the food
 * menu with its bill entries and sprites, the kuso event and its odds, the timer start, and
 * kitchenware data from a server request whose response is used straight away. A static instance
 * exposes the loader so other code can roll KusoHappen and read KusoID.
 */
using Assets.Resource.Common.Script.DataAccess.BearClient;
using UnityEngine;

/// <summary>
/// 料理時間資料讀取
/// </summary>
public class CookingDataLoader : MonoBehaviour
{
  
    #region Variable

    /// <summary>
    /// Assigned in Awake, so it is valid only after this component wakes; a second loader
    /// overwrites it.
    /// </summary>
    public static CookingDataLoader instance;
    public CookingManager cookingManager;
    public OutDoorController outDoorController;
    /// <summary>
    /// Key into GameData.StagesDictionary used by every loader below.
    /// </summary>
    public int stageIndex;
    /// <summary>
    /// The stage index clamped to the last landmark entry of the chosen country.
    /// </summary>
    public int stageOutDoorIndex;
    public int kusoTypeIndex;
    /// <summary>
    /// Chance in percent that KusoHappen returns true.
    /// </summary>
    public int kusoRate;

    #endregion
    #region Unity Method
    public void Awake()
    {
       
        instance = this;
        // Must run before the loaders, which all index the stage dictionary with it.
        stageIndex = (int)LevelManager.PlayerSelectLevel;
        DataLoad_OutDoor();
        DataLoad_Foods();
        DataLoad_Kuso();
        DataLoad_Setting();
        DataLoad_Kitchenware();

       
    }

    #endregion

    #region 搞怪事件

    public void DataLoad_Kuso()
    {
        // The stage's odds are truncated to an int.
        kusoRate = (int)GameData.StagesDictionary[stageIndex].KusoEventOdds;

        // An event ID of 10000 makes the event random, so one entry of KusoEventList is picked
        // instead of a fixed ID.
        if (GameData.StagesDictionary[stageIndex].KusoEventID == 10000)
        {
            // The int overload of Random.Range excludes the upper bound, so any index from 0 to
            // Count-1 can be drawn.
            kusoTypeIndex =(int) GameData.KusoEventList[UnityEngine.Random.Range(0, GameData.KusoEventList.Count)].KusoEventID;
        }
        else
        {
            kusoTypeIndex = (int)GameData.StagesDictionary[stageIndex].KusoEventID;
        }    
    }

    /// <summary> 目前的搞怪事件是否會發生 </summary>
    public bool KusoHappen
    {
        get
        {
            // Draws 1 to 100 on every read, so repeated reads can differ; with kusoRate 30, values
            // 1 to 30 (30 of 100) return true, 0 never does, and 100 or more always does.
            int temp = UnityEngine.Random.Range(1, 100 + 1);
            if (temp <= kusoRate)
            {
                
                return true;
            }
            return false;
        }

    }

    /// <summary> 目前的搞怪事件ID </summary>
    public int KusoID
    {
        get { return kusoTypeIndex; }
    }

    #endregion

    #region Function

    public void DataLoad_Foods()
    {
        int nomenuCount = GameData.StagesDictionary[stageIndex].StageFoodMenuItemList.Count;
        cookingManager.AssholeCtrl = new StageAssholeItem();
        // Both arrays are sized by the stage's menu list; BillInfo is static on CookingManager, so
        // it is shared rather than per instance.
        cookingManager.Foodmenu = new FoodMenu[nomenuCount];
        CookingManager.BillInfo = new Bill_Info[nomenuCount];

        for (int i = 0; i < nomenuCount; i++)
        {
            cookingManager.Foodmenu[i].Name = GameData.StagesDictionary[stageIndex].StageFoodMenuItemList[i].FoodMenuItemID;
            cookingManager.Foodmenu[i].Name_EN = GameData.StagesDictionary[stageIndex].StageFoodMenuItemList[i].FoodMenuItemID;
            cookingManager.Foodmenu[i].Count = (int)GameData.StagesDictionary[stageIndex].StageFoodMenuItemList[i].Count;
            cookingManager.Foodmenu[i].Price = (int)GameData.StagesDictionary[stageIndex].StageFoodMenuItemList[i].Price;

            CookingManager.BillInfo[i].Name = cookingManager.Foodmenu[i].Name;
            CookingManager.BillInfo[i].Name_EN = cookingManager.Foodmenu[i].Name_EN;

            // Load 圖片
            string filename = "Cooking/Sprite/" + (string)CookingManager.BillInfo[i].Name;
            // The sprite is loaded from Resources at Cooking/Sprite/ plus the menu item ID;
            // Unity's Resources.Load returns null when no asset has that path.
            CookingManager.BillInfo[i].Sprite = Resources.Load<Sprite>(filename);
        }

        // Only the first entry of the stage's asshole item list is read, so the list needs at
        // least one item.
        cookingManager.AssholeCtrl.AssholeID = GameData.StagesDictionary[stageIndex].StageAssholeItemList[0].AssholeID;
        cookingManager.AssholeCtrl.AssholeNum = GameData.StagesDictionary[stageIndex].StageAssholeItemList[0].AssholeNum;
        


    }

    public void DataLoad_Setting()
    {
        

        // The timer's start value comes from the stage's Time field.
        cookingManager.TimerController.StartTimeNumber = GameData.StagesDictionary[stageIndex].Time;


    }

    public void DataLoad_OutDoor()
    {
        CountryCategory countryType = MainMenuController._CountryCategory;

        // Winter variants map to their base country for outdoor data, and values that are not
        // listed keep the original category.
        switch (MainMenuController._CountryCategory)
        {
            case CountryCategory.TW:
                countryType = CountryCategory.TW;
                break;

            case CountryCategory.UK:
                countryType = CountryCategory.UK;
                break;

            case CountryCategory.TW_Winter:
                countryType = CountryCategory.TW;
                break;

            case CountryCategory.UK_Winter:
                countryType = CountryCategory.UK;
                break;

        }
        stageOutDoorIndex = stageIndex;
        // With 5 landmarks and stage 7, the index becomes 4; the street object list is indexed
        // with this same clamped value.
        if (stageOutDoorIndex >= MainMenuData._CountryDictionary[countryType].LandMarkItemList.Count)
        {
            stageOutDoorIndex = MainMenuData._CountryDictionary[countryType].LandMarkItemList.Count - 1;
        }

        outDoorController.OutDoorCountryCategory = countryType;
        outDoorController.OutDoorDriveDirection = MainMenuData._CountryDictionary[countryType].RoadDriveDirection;
        outDoorController.RepresentTransportationStr = MainMenuData._CountryDictionary[countryType].RepresentTransportationStr;
        outDoorController.CurrentStreetObjStr = MainMenuData._CountryDictionary[countryType].StreetObjItemList[stageOutDoorIndex].CurrentStreetObjStr;
        outDoorController.PreviousStreetObjStr = MainMenuData._CountryDictionary[countryType].StreetObjItemList[stageOutDoorIndex].PreviousStreetObjStr;
        outDoorController.NextLandMarkObjStr = MainMenuData._CountryDictionary[countryType].LandMarkItemList[stageOutDoorIndex].NextLandMarkStr;
        outDoorController.CurrentLandMarkObjStr = MainMenuData._CountryDictionary[countryType].LandMarkItemList[stageOutDoorIndex].CurrentLandMarkStr;
        outDoorController.PreviousLandMarkObjStr = MainMenuData._CountryDictionary[countryType].LandMarkItemList[stageOutDoorIndex].PreviousLandMarkStr;
        outDoorController.PrePreviousLandMarkObjStr = MainMenuData._CountryDictionary[countryType].LandMarkItemList[stageOutDoorIndex].PrePreviousLandMarkStr;
    }

    public void DataLoad_Kitchenware()
    {
        GetKitchenwareDataRequest _request = new GetKitchenwareDataRequest();
        // Collects the kitchenware types of all menu items in the stage, each type once, to send
        // in one request.
        _request.TypeList = new System.Collections.Generic.List<string>();
        
        // 先去重飯包的廚具類型
        foreach (StageFoodMenuItem sfmi in GameData.StagesDictionary[stageIndex].StageFoodMenuItemList)
        {
            var temp = GameData.MenuIngredientDictionary[sfmi.FoodMenuItemID].KitchenwareTypeList;

            // Menu items with no kitchenware list add nothing.
            if (temp != null)
            {

                foreach (KitchenwareType type in temp)
                {
                    // Keeps the first-seen order without duplicates, so two dishes that both need
                    // the same type add it once.
                    if (!_request.TypeList.Contains(type.Type))
                    {
                        _request.TypeList.Add(type.Type);
                    }
                }

            }
        }
        //執行
        GetKitchenwareDataResponse _response = BearClient.POST<GetKitchenwareDataRequest, GetKitchenwareDataResponse>(_request);

        // On a null or failed response, KitchenwareDataList keeps its previous value and only a
        // warning is logged.
        if (_response != null && _response.IsSuccess)
        {
            cookingManager.KitchenwareDataList = _response.KitchenwareDataList;
        }
        else
        {
            Debug.LogWarning("取得廚具資料失敗!!");
        }
        
    }
    #endregion
}
