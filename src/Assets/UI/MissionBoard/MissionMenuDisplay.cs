/*
 * Fills the mission board for the level in LevelManager.PlayerSelectLevel. Each enable clears old
 * dish rows and shows the active assistant's portrait, the level number, the stars earned, and the
 * stage's money target and guest count from GameData. After delayTime seconds it builds a
 * MenuFoods for each dish on the stage menu and spawns a MissionItem row for it under
 * dishesCollection. Rows call SetChopping to pass a dish's ingredients on to the ChoppingManager.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// (主廚廚房信息列)
/// 功能：
/// 設定各道菜的內容（e.g.要做幾道菜、賣多少錢等等等）
/// 依照玩家過關星數顯示的START數
/// </summary>
public class MissionMenuDisplay : MonoBehaviour
{
    [Tooltip("請拉入各道菜Info的父物件PANEL(各個DishPanel的父物件)")]
    public GameObject dishesCollection;
    [Tooltip("請拉進每一顆星星提示物")]
    public GameObject[] stars;
    [Tooltip("請拉入用於顯示客人人數的UI物件")]
    public TextMeshProUGUI guestCount;
    [Tooltip("請拉入用於顯示獲得金錢的UI物件")]
    public TextMeshProUGUI gainMoney;
    [Tooltip("請拉入當前關卡顯示文字")]
    public TextMeshProUGUI currentLevel;
    [Tooltip("請拉入MissionItem的預製物")]
    public GameObject MissionItem;
    [Tooltip("從朋友排行切換到過關條件的延遲時間")]
    public float delayTime;

    public int starCount;
    public ChoppingManager choppingBoard;
    public Image AssistantHead;
    private int stageIndex;
    public StageInfo stageInfo;
    public MenuBear menuBear;
    private List<MenuFoods> dishes;

    public void SetChopping(MenuIngredient menu)
    {
        choppingBoard.SetChopping(menu);
    }

    /// <summary>
    /// Start runs after the first OnEnable, so on first activation the level number and stage
    /// condition are written twice from the same stageIndex.
    /// </summary>
    public void Start()
    {
        stageIndex = (int)LevelManager.PlayerSelectLevel;
        currentLevel.text = stageIndex.ToString();
        DisplayStageCondition();
    }

    private void OnEnable()
    {
        ClearDisplay();
        PlayerData.DataStruct_Assistant assistantData = UnitySingleton<PlayerData>.Instance.Data_Assistant;
        Debug.Log(assistantData.ActiveAssistant.AssistantID);
        AssistantHead.sprite = Resources.Load<Sprite>("LevelMap/Sprite/BlackBoard/"+ UnitySingleton<PlayerData>.Instance.Data_Assistant.ActiveAssistant.AssistantID);
        stageIndex = (int)LevelManager.PlayerSelectLevel;
        starCount = 0;
        // Stages are numbered from 1 and levelData is indexed from 0. For example, stage 3 reads
        // levelData[2], and only when Count is at least 3; otherwise starCount stays 0.
        if (LevelManager.instance.levelData.Count > stageIndex - 1)
        {
            starCount = LevelManager.instance.levelData[stageIndex - 1].LevelStar;
        }

        

        currentLevel.text = stageIndex.ToString();

        foreach (GameObject star in stars)
        {
            star.SetActive(false);
        }

        // All stars were hidden just above, so only the first starCount are shown. For example,
        // starCount 2 leaves stars[0] and stars[1] active.
        for (int i = 0; i < starCount; i++)
        {
            stars[i].SetActive(true);
        }
        DisplayStageCondition();
        // Invoke calls the method by name, so the dish rows appear delayTime seconds after
        // enabling, and renaming TurnDishPanel would stop them without any compile error.
        Invoke("TurnDishPanel", delayTime);
    }

    public void ClearDisplay()
    {
        // Destroy takes effect at the end of the frame, so childCount and the child indices stay
        // fixed while this loop runs.
        for(int i = 0; i < dishesCollection.transform.childCount; i++)
        {
            Destroy(dishesCollection.transform.GetChild(i).gameObject);
        }
    }

    public void SetDishesByGameData()
    {
        foreach (var food in GameData.StagesDictionary[stageIndex].StageFoodMenuItemList)
        {
            MenuFoods newMenu = new MenuFoods();
            newMenu.price = food.Price.Value;
            if (food.Rank == "NEW")
            {
                newMenu.isnew = true;
            }
            else
            {
                newMenu.isnew = false;
            }
            // A dish missing from MenuIngredientDictionary gets no row, and an ingredient missing
            // from IngredientDictionary is left out of the list.
            if (GameData.MenuIngredientDictionary.ContainsKey(food.FoodMenuItemID))
            {
                newMenu.menuIngredient = GameData.MenuIngredientDictionary[food.FoodMenuItemID];
                newMenu.foodSprite = ResourcesLoadingManager.Instance().LoadingDynaGameObject<Sprite>(GameConfig.FoofSpriteResource, GameData.MenuIngredientDictionary[food.FoodMenuItemID].FoodMenuItemID);
                newMenu.foodName = GameData.MenuIngredientDictionary[food.FoodMenuItemID].FoodMenuItemName;
                newMenu.FoodDemand = food.Count.Value;
                newMenu.ingredientDemandList = new List<CookingMenu_Ingredient>();
                foreach (var ingredient in GameData.MenuIngredientDictionary[food.FoodMenuItemID].IngredientList)
                {
                    if (GameData.IngredientDictionary.ContainsKey(ingredient.IngredientID))
                    {
                        CookingMenu_Ingredient newCook = new CookingMenu_Ingredient();
                        // Only the ingredient's ID is stored, as ingredientName; the other fields
                        // keep their defaults.
                        newCook.ingredientName = GameData.IngredientDictionary[ingredient.IngredientID].IngredientID;
                        newMenu.ingredientDemandList.Add(newCook);
                    }
                }
                SetDishInfo(newMenu);
            }       
        }
    }
    public void TurnDishPanel()
    {
        SetDishesByGameData();
    }

    public void SetDishInfo(MenuFoods meal)
    {
        GameObject info = Instantiate(MissionItem, new Vector2(0, 0), Quaternion.identity);
        // SetDish runs right after Instantiate and before the row's Start, which reads the dish in
        // LoadDishInfo.
        info.GetComponent<DishInfoDisplay>().SetDish(meal);
        info.transform.SetParent(dishesCollection.transform, worldPositionStays: false);
    }

    public void DisplayInfo(PlayerInfo player, StageInfo stage)
    {
        gainMoney.text = stage.gainMoney.ToString();
        guestCount.text = stage.guestCount.ToString();
    }

    public void DisplayStageCondition()
    {
        // Concatenating with string.Empty turns the number into text. stageIndex must be a key of
        // StagesDictionary, or the lookup throws.
        gainMoney.text = string.Empty + GameData.StagesDictionary[stageIndex].AdvancedMoney;
        guestCount.text = string.Empty + GameData.StagesDictionary[stageIndex].PersonCount;
    }
}
