/*
 * Runs a recipe notepad screen in two modes: picking up to three recipes for a mini game, or
 * picking one recipe to list in the player's restaurant. InitRecipeNotepad hands its work to the
 * ClearRecipeNotepad coroutine. That coroutine resets the shared static state, destroys old item
 * objects and waits one frame. It then loads the player's recipe IDs, sets the selection limit and
 * groups the menu data by country into countryRecipeDic. Item prefabs are built for the first
 * region tab at once, and for other tabs only when SetRecipeItemData is called. Picks come back
 * through ReciveRecipeChoiceStatus, which keeps per-country counters and badges; ExitRecipeNotepad
 * and then SaveOrCancelChoice show the chosen recipes, post them through BearClient and raise
 * OnRecipeNotepadChange.
 */
using Assets.Resource.Common.Script.DataAccess.BearClient;
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Selection state lives in public static fields, so every instance of this component, and any
/// other code, shares one set of lists; only countryRecipeDic and the event belong to a single
/// instance.
/// </summary>
public class RecipeNotepadController : MonoBehaviour
{
    /// <summary>
    /// Inspector references for the main screen; the three arrays are indexed by region tab, 0 to 4
    /// standing for TW, UK, JP, IT and US as mapped in SetRecipeItemData and ShowRecipeAmountInfo,
    /// so each array must follow that order.
    /// </summary>
    [System.Serializable]
    public struct MainComponent
    {
        public NotepadCategory NotepadCategory;
        public GameObject[] RecipeContentArray;
        public GameObject[] CountryTipsArray;
        public TextMeshProUGUI[] CountryRecipeAmountArray;
        public Button ExitBtn;
    }

    /// <summary>
    /// Confirm dialog references; FoodMenuSpriteArray and FoodMenuTextArray are filled slot by slot
    /// from the current selection, so each needs at least as many entries as the largest selection.
    /// </summary>
    [System.Serializable]
    public struct ConfirmPanelComponent
    {
        public GameObject PanelObj;
        public Image[] FoodMenuSpriteArray;
        public TextMeshProUGUI[] FoodMenuTextArray;
        public Sprite NoneFoodSprite;
        public Button CancelBtn;
        public Button SaveBtn;
        public GameObject TipsSelectOneObj;
        public GameObject TipsSelectFullObj;
        public TextMeshProUGUI TipsSelectOneText;
        public TextMeshProUGUI TipsSelectFullText;
    }

    [System.Serializable]
    public class RecipeDataModel
    {
        public string RecipeID;
    }

    [System.Serializable]
    public class PlayerRecipeData
    {
        public List<RecipeDataModel> PlayerRecipeList;
    }

    [Header("[遊戲物件]")]
    public MainComponent Main;
    public ConfirmPanelComponent ConfirmPanel;
    [Header("[食譜預製物]"), Tooltip("食譜筆記本中的食譜")]
    public GameObject ItemRecipePrefab;

    /// <summary>
    /// IDs already chosen for the current mode, used to mark recipes as selected or in use;
    /// GetPlayerRecipeInfo swaps in another list by reference, so the three empty strings here are
    /// only a starting value.
    /// </summary>
    public static List<string> _PlayerRecipeIDList = new List<string>() { string.Empty, string.Empty, string.Empty }; //玩家擁有的食譜
    /// <summary>
    /// IDs of the recipes picked right now; ExitRecipeNotepad needs at least one, and
    /// SavePlayerRecipeInfo sends a copy of all of them in mini game mode or only the first in
    /// restaurant mode.
    /// </summary>
    public static List<string> _CurrentRecipeIDList = new List<string>(); //當下擁有的食譜
    /// <summary>
    /// SortRecipeItem moves each object in turn to sibling index 0, so with a list A, B, C the
    /// order at the top becomes C, B, A.
    /// </summary>
    public static List<GameObject> _CurrentRecipeObjList = new List<GameObject>();
    /// <summary>
    /// Region ID to the number of picked recipes there; a region is present only when at least one
    /// recipe of that country is listed, and the count drives the badge set by
    /// ShowRecipeAmountInfo.
    /// </summary>
    public static Dictionary<string, int> _CountryRecipeAmountDic = new Dictionary<string, int>();
    /// <summary>
    /// Maximum number of picks: 3 in mini game mode, 1 in restaurant mode and 0 right after a
    /// clear.
    /// </summary>
    public static ObscuredInt _SelectMaxLimit;
    /// <summary>
    /// One args object is reused for every raise of OnRecipeNotepadChange, with RecipeIDList
    /// replaced by a fresh copy of the selection each time, so it must be set before a save.
    /// </summary>
    public RecipeNotepadChangeEventArgs RecipeNotepadEventArgs;

    /// <summary>
    /// Region ID to the recipes listed under that region's tab, in insertion order;
    /// CreateRecipeItem turns one entry into item objects.
    /// </summary>
    private Dictionary<string, CountryRecipe> countryRecipeDic = new Dictionary<string, CountryRecipe>();
    private EventHandler<RecipeNotepadChangeEventArgs> _onRecipeNotepadChange;
    /// <summary>
    /// Custom accessors only let others subscribe; the event is raised from the save delegate in
    /// SaveOrCancelChoice.
    /// </summary>
    public event EventHandler<RecipeNotepadChangeEventArgs> OnRecipeNotepadChange
    {
        add => _onRecipeNotepadChange += value;
        remove => _onRecipeNotepadChange -= value;
    }

    /// <summary>
    /// In mini game mode the notepad loads itself on start; restaurant mode is only loaded when
    /// InitRecipeNotepad is called.
    /// </summary>
    void Start()
    {
        if(Main.NotepadCategory == NotepadCategory.MiniGameRecipe)
        {
            InitRecipeNotepad();
            CreateRecipeItem(0, GameConfig.RegionID_TW);
        }
    }

    /// <summary>
    /// inUseList matters only in restaurant mode. A non-null assignFood skips the country grouping
    /// and lists just that one menu item under the TW tab, whatever its own country, and it must be
    /// a key of MenuIngredientDictionary or the lookup throws. The body sits in a delegate so it
    /// runs only after ClearRecipeNotepad has waited a frame.
    /// </summary>
    public void InitRecipeNotepad(List<string> inUseList = null, string assignFood = null)
    {
        Action del = delegate
        {
            //取得玩家食譜資訊
            GetPlayerRecipeInfo(inUseList);

            //設定選項上限
            switch (Main.NotepadCategory)
            {
                case NotepadCategory.MiniGameRecipe: //迷你遊戲中募集食譜
                    _SelectMaxLimit = 3;
                    ConfirmPanel.TipsSelectOneText.text = GameData.GameTextList["TM_TipsSelectOne"].Text;
                    ConfirmPanel.TipsSelectFullText.text = GameData.GameTextList["TM_TipsSelectFull"].Text;

                    //迷你遊戲食譜 → 取得食譜書數值
                    if (_PlayerRecipeIDList != null)
                    {
                        // Saved non-empty IDs seed the current selection, so recipes chosen
                        // earlier count as picked; empty strings are skipped.
                        foreach (var item in _PlayerRecipeIDList)
                        {
                            if (!string.IsNullOrEmpty(item))
                            {
                                _CurrentRecipeIDList.Add(item);
                            }
                        }
                    }
                    else
                    {
                        // A null list is replaced with an empty one because InitCountryRecipe
                        // calls Contains on it.
                        _PlayerRecipeIDList = new List<string>();
                    }

                    break;
                case NotepadCategory.MyRestaurantRecipe: //店內上架食譜
                    // Restaurant mode starts with no current selection; the in-use recipes are
                    // flagged InUse rather than picked.
                    _SelectMaxLimit = 1;
                    ConfirmPanel.TipsSelectOneText.text = GameData.GameTextList["TM_TipsSelectOneRestaurant"].Text;
                    ConfirmPanel.TipsSelectFullText.text = GameData.GameTextList["TM_TipsSelectFullRestaurant"].Text;

                    break;
            }

            if (assignFood == null)
            {
                //國家數量分類
                InitCountryRecipe();

                CreateRecipeItem(0, GameConfig.RegionID_TW);
            }
            else
            {
                var data = GameData.MenuIngredientDictionary[assignFood];
                // The single entry gets no IsSelect flag, and its counter starts at 0 so
                // ReciveRecipeChoiceStatus can add to it; no badge is refreshed in this branch.
                countryRecipeDic.Add(GameConfig.RegionID_TW, new CountryRecipe()
                {
                    CountryRecipeList = new List<CountryRecipeDataModel>()
                    {
                        new CountryRecipeDataModel()
                        {
                            RecipeID = data.FoodMenuItemID,
                            RecipeName = data.FoodMenuItemName,
                            CountryID = GameConfig.RegionID_TW
                        }
                    }
                });
                _CountryRecipeAmountDic.Add(GameConfig.RegionID_TW, 0);
                CreateRecipeItem(0, GameConfig.RegionID_TW);
            }
        };

        //開始前先清空筆記本上的食譜
        StartCoroutine(ClearRecipeNotepad(del));
    }

    /// <summary>
    /// Builds countryRecipeDic and _CountryRecipeAmountDic from the full menu data in several
    /// passes per mode, so within a country the recipes already in the player's list come first.
    /// Menu keys containing "_HARD" in any letter case are left out of every pass except the first.
    /// Example in mini game mode: saved A (TW) and B (UK), with menu A and C (TW), B (UK) and
    /// D_HARD (JP), gives TW [A selected, C] with count 1, UK [B selected] with count 1, and no JP
    /// entry.
    /// </summary>
    private void InitCountryRecipe()
    {
        NotepadCategory notepadCategory = Main.NotepadCategory;
        switch (notepadCategory)
        {
            case NotepadCategory.MiniGameRecipe: //迷你遊戲中募集食譜
                var getPlayerData = GameData.MenuIngredientDictionary.Where(data => _PlayerRecipeIDList.Contains(data.Key));
                foreach (var countryData in getPlayerData)
                {
                    if (!countryRecipeDic.ContainsKey(countryData.Value.CountryID))
                    {
                        countryRecipeDic.Add(countryData.Value.CountryID, new CountryRecipe()
                        {
                            CountryRecipeList = new List<CountryRecipeDataModel>()
                            {
                                new CountryRecipeDataModel()
                                {
                                    RecipeID = countryData.Value.FoodMenuItemID,
                                    RecipeName = countryData.Value.FoodMenuItemName,
                                    CountryID = countryData.Value.CountryID, //顯示國家資料
                                    IsSelect = true
                                }
                            }
                        });
                        // Each saved recipe adds 1 to its country's count, so the badges show the
                        // saved picks as soon as the notepad opens.
                        _CountryRecipeAmountDic.Add(countryData.Value.CountryID, 1);
                    }
                    else
                    {
                        countryRecipeDic[countryData.Value.CountryID].CountryRecipeList.Add(new CountryRecipeDataModel()
                        {
                            RecipeID = countryData.Value.FoodMenuItemID,
                            RecipeName = countryData.Value.FoodMenuItemName,
                            CountryID = countryData.Value.CountryID, //顯示國家資料
                            IsSelect = true
                        });
                        _CountryRecipeAmountDic[countryData.Value.CountryID] += 1;
                    }
                }

                // The remaining non-hard recipes are listed unselected; a country first seen here
                // gets count 0.
                var getUnlock = GameData.MenuIngredientDictionary.Where(data => !_PlayerRecipeIDList.Contains(data.Key) && !data.Key.ToUpper().Contains("_HARD"));
                foreach (var countryData in getUnlock)
                {
                    if (!countryRecipeDic.ContainsKey(countryData.Value.CountryID))
                    {
                        countryRecipeDic.Add(countryData.Value.CountryID, new CountryRecipe()
                        {
                            CountryRecipeList = new List<CountryRecipeDataModel>()
                            {
                                new CountryRecipeDataModel()
                                {
                                    RecipeID = countryData.Value.FoodMenuItemID,
                                    RecipeName = countryData.Value.FoodMenuItemName,
                                    CountryID = countryData.Value.CountryID, //顯示國家資料
                                }
                            }
                        });
                        _CountryRecipeAmountDic.Add(countryData.Value.CountryID, 0);
                    }
                    else
                    {
                        countryRecipeDic[countryData.Value.CountryID].CountryRecipeList.Add(new CountryRecipeDataModel()
                        {
                            RecipeID = countryData.Value.FoodMenuItemID,
                            RecipeName = countryData.Value.FoodMenuItemName,
                            CountryID = countryData.Value.CountryID, //顯示國家資料
                        });
                    }
                }
                break;
            case NotepadCategory.MyRestaurantRecipe: //店內上架食譜
                //種類、數量
                var getPlayerData_S = GameData.MenuIngredientDictionary.Where(data => _PlayerRecipeIDList.Contains(data.Key));
                // In-use recipes are flagged InUse but their countries are counted as 0, since
                // nothing is picked yet in this mode.
                foreach (var countryData in getPlayerData_S)
                {
                    if (!countryRecipeDic.ContainsKey(countryData.Value.CountryID))
                    {
                        countryRecipeDic.Add(countryData.Value.CountryID, new CountryRecipe()
                        {
                            CountryRecipeList = new List<CountryRecipeDataModel>()
                            {
                                new CountryRecipeDataModel()
                                {
                                    RecipeID = countryData.Value.FoodMenuItemID,
                                    RecipeName = countryData.Value.FoodMenuItemName,
                                    CountryID = countryData.Value.CountryID, //顯示國家資料
                                    InUse = true
                                }
                            }
                        });
                        _CountryRecipeAmountDic.Add(countryData.Value.CountryID, 0);
                    }
                    else
                    {
                        countryRecipeDic[countryData.Value.CountryID].CountryRecipeList.Add(new CountryRecipeDataModel()
                        {
                            RecipeID = countryData.Value.FoodMenuItemID,
                            RecipeName = countryData.Value.FoodMenuItemName,
                            CountryID = countryData.Value.CountryID, //顯示國家資料
                            InUse = true
                        });
                    }
                }

                //種類
                var serverData = UnitySingleton<PlayerData>.Instance.Data_Recipe;
                // IDs from PlayerData.Data_Recipe mark which of the remaining recipes the player
                // owns; GetPlayerRecipeInfo calls GetRecipeData just before this runs.
                List<string> playerRecipeStrList = new List<string>();
                foreach (var item in serverData)
                {
                    playerRecipeStrList.Add(item.RecipeID);
                }
                // Second pass: owned recipes that are not in use, listed without extra flags.
                var getUnlock_S = GameData.MenuIngredientDictionary.Where(data => !_PlayerRecipeIDList.Contains(data.Key) && !data.Key.ToUpper().Contains("_HARD") && playerRecipeStrList.Contains(data.Key));
                foreach (var countryData in getUnlock_S)
                {
                    if (!countryRecipeDic.ContainsKey(countryData.Value.CountryID))
                    {
                        countryRecipeDic.Add(countryData.Value.CountryID, new CountryRecipe()
                        {
                            CountryRecipeList = new List<CountryRecipeDataModel>()
                            {
                                new CountryRecipeDataModel()
                                {
                                    RecipeID = countryData.Value.FoodMenuItemID,
                                    RecipeName = countryData.Value.FoodMenuItemName,
                                    CountryID = countryData.Value.CountryID, //顯示國家資料
                                }
                            }
                        });
                        _CountryRecipeAmountDic.Add(countryData.Value.CountryID, 0);
                    }
                    else
                    {
                        countryRecipeDic[countryData.Value.CountryID].CountryRecipeList.Add(new CountryRecipeDataModel()
                        {
                            RecipeID = countryData.Value.FoodMenuItemID,
                            RecipeName = countryData.Value.FoodMenuItemName,
                            CountryID = countryData.Value.CountryID, //顯示國家資料
                        });
                    }
                }

                // Third pass: the rest of the non-hard menu, flagged IsOwend false, which
                // CreateRecipeItem passes to each item through SetItemStatus.
                var getOwendUnlock_S = GameData.MenuIngredientDictionary.Where(data => !_PlayerRecipeIDList.Contains(data.Key) && !data.Key.ToUpper().Contains("_HARD") && !playerRecipeStrList.Contains(data.Key));
                foreach (var countryData in getOwendUnlock_S)
                {
                    if (!countryRecipeDic.ContainsKey(countryData.Value.CountryID))
                    {
                        countryRecipeDic.Add(countryData.Value.CountryID, new CountryRecipe()
                        {
                            CountryRecipeList = new List<CountryRecipeDataModel>()
                            {
                                new CountryRecipeDataModel()
                                {
                                    RecipeID = countryData.Value.FoodMenuItemID,
                                    RecipeName = countryData.Value.FoodMenuItemName,
                                    CountryID = countryData.Value.CountryID, //顯示國家資料
                                    IsOwend = false
                                }
                            }
                        });
                        _CountryRecipeAmountDic.Add(countryData.Value.CountryID, 0);
                    }
                    else
                    {
                        countryRecipeDic[countryData.Value.CountryID].CountryRecipeList.Add(new CountryRecipeDataModel()
                        {
                            RecipeID = countryData.Value.FoodMenuItemID,
                            RecipeName = countryData.Value.FoodMenuItemName,
                            CountryID = countryData.Value.CountryID, //顯示國家資料
                            IsOwend = false
                        });
                    }
                }
                break;
        }

        // Refreshes the badge of every region that got an entry; regions with no listed recipes
        // keep whatever their badge showed before.
        foreach (var data in _CountryRecipeAmountDic)
        {
            ShowRecipeAmountInfo(data.Key);
        }
    }

    /// <summary>
    /// Resets the notepad, then runs act one frame later, between opening and closing the loading
    /// overlay. Destroy only takes effect at the end of the frame, so the wait also lets
    /// CreateRecipeItem and SetRecipeItemData see empty content panels; without it their childCount
    /// check would skip rebuilding.
    /// </summary>
    IEnumerator ClearRecipeNotepad(Action act)
    {
        //載入中...
        ToolFunction.LoadingPaw_Open();

        // The static lists are emptied in place, so any other reference to the same list objects
        // sees them emptied too.
        _PlayerRecipeIDList.Clear();
        if (_PlayerRecipeIDList == null)
            print("等於null");
        _CurrentRecipeIDList.Clear();
        _CurrentRecipeObjList.Clear();
        _CountryRecipeAmountDic.Clear();
        _SelectMaxLimit = 0;
        countryRecipeDic.Clear();

        foreach (var item in Main.RecipeContentArray)
        {
            for (int i = 0; i < item.transform.childCount; i++)
            {
                GameObject obj = item.transform.GetChild(i).gameObject;
                Destroy(obj);
            }
        }

        //Wait a frame so empty content can be reflected in the UI panel height
        yield return null;

        // An exception thrown from act ends the coroutine before LoadingPaw_Close runs.
        act.Invoke();

        ToolFunction.LoadingPaw_Close();
    }

    /// <summary>
    /// Builds the items for a region tab on demand, with tab 0 TW, 1 UK, 2 JP, 3 IT and 4 US. A
    /// panel that already has children is left as it is, so switching back to a tab does not
    /// duplicate items.
    /// </summary>
    public void SetRecipeItemData(int itemType)
    {
        string key = string.Empty;
        if(Main.RecipeContentArray[itemType].transform.childCount == 0)
        {
            switch (itemType)
            {
                case 0:
                    key = GameConfig.RegionID_TW;
                    break;
                case 1:
                    key = GameConfig.RegionID_UK;
                    break;
                case 2:
                    key = GameConfig.RegionID_JP;
                    break;
                case 3:
                    key = GameConfig.RegionID_IT;
                    break;
                case 4:
                    key = GameConfig.RegionID_US;
                    break;
            }

            CreateRecipeItem(itemType, key);
        }
    }

    /// <summary>
    /// Nothing happens if the region has no entry in countryRecipeDic or its panel already has
    /// children. Each item gets the price and sell time stored for it in PlayerData.dic_Recipe, or
    /// 0 and 0 when there is no entry for that recipe.
    /// </summary>
    private void CreateRecipeItem(int itemType, string regionID)
    {
        if (countryRecipeDic.ContainsKey(regionID) && Main.RecipeContentArray[itemType].transform.childCount == 0)
        {
            foreach(var item in countryRecipeDic[regionID].CountryRecipeList)
            {
                int price = 0;
                int sellTime = 0;
                if (UnitySingleton<PlayerData>.Instance.dic_Recipe.ContainsKey(item.RecipeID))
                {
                    price = UnitySingleton<PlayerData>.Instance.dic_Recipe[item.RecipeID].Price;
                    sellTime = UnitySingleton<PlayerData>.Instance.dic_Recipe[item.RecipeID].SellTime;
                }

                GameObject go = Instantiate<GameObject>(ItemRecipePrefab, new Vector2(0, 0), Quaternion.identity);
                // worldPositionStays false keeps the prefab's local position, rotation and scale
                // under the content panel instead of preserving its world transform.
                go.transform.SetParent(Main.RecipeContentArray[itemType].transform, false);
                go.GetComponent<MiniGameRecipeItem>().SetItemStatus(item, Main.NotepadCategory, price, sellTime, item.IsOwend);
                // The item reports picks through this handler with its country ID and the new
                // state, or with the "SelectFull" ID, which only opens the full tip.
                go.GetComponent<MiniGameRecipeItem>().OnSelect += ReciveRecipeChoiceStatus;
            }

            // Recomputes the scroll content height once all items exist.
            Main.RecipeContentArray[itemType].GetComponent<AdjustScrollPanel>().SetPanelHeight();
        }
    }

    /// <summary>
    /// Region IDs outside the five known ones fall back to index 0. The badge is visible only for a
    /// count above zero, while its text is always set: a count of 2 shows "2", and a count of 0
    /// hides the badge.
    /// </summary>
    private void ShowRecipeAmountInfo(string regionID)
    {
        int getIndex = 0;
        switch (regionID)
        {
            case GameConfig.RegionID_TW:
                getIndex = 0;
                break;
            case GameConfig.RegionID_UK:
                getIndex = 1;
                break;
            case GameConfig.RegionID_JP:
                getIndex = 2;
                break;
            case GameConfig.RegionID_IT:
                getIndex = 3;
                break;
            case GameConfig.RegionID_US:
                getIndex = 4;
                break;
        }

        bool isActive = _CountryRecipeAmountDic[regionID] <= 0 ? false : true;
        Main.CountryTipsArray[getIndex].SetActive(isActive);
        Main.CountryRecipeAmountArray[getIndex].text = _CountryRecipeAmountDic[regionID].ToString();
    }

    /// <summary>
    /// A countryID of "SelectFull" with isSelect true only opens the full tip. Otherwise the
    /// country's count goes up by one for a pick and down by one for a drop, and then its badge is
    /// refreshed; the country must already be a key of _CountryRecipeAmountDic, which holds for
    /// every region that has listed recipes.
    /// </summary>
    private void ReciveRecipeChoiceStatus(string countryID , bool isSelect)
    {
        if (countryID.Equals("SelectFull"))
        {
            if(isSelect == true)
            {
                ConfirmPanel.TipsSelectFullObj.SetActive(true);
                return;
            }
        }

        if (isSelect == true)
        {
            _CountryRecipeAmountDic[countryID] += 1;
        }
        else
        {
            _CountryRecipeAmountDic[countryID] -= 1;
        }

        ShowRecipeAmountInfo(countryID);
    }

    /// <summary>
    /// 取得玩家食譜書資訊
    /// </summary>
    private void GetPlayerRecipeInfo(List<string> inUseList)
    {
        // Mini game mode takes PlayerData's MiniGameRecipeIDs list itself, not a copy. Restaurant
        // mode uses the caller's in-use list, or an empty one, and calls RefreshIngredientData and
        // GetRecipeData before InitCountryRecipe reads Data_Recipe and CreateRecipeItem reads
        // dic_Recipe.
        switch (Main.NotepadCategory)
        {
            case NotepadCategory.MiniGameRecipe: //迷你遊戲募集
                _PlayerRecipeIDList = UnitySingleton<PlayerData>.Instance.MiniGameRecipeIDs;
                break;
            case NotepadCategory.MyRestaurantRecipe: //店內上架食譜
                if (inUseList != null)
                {
                    _PlayerRecipeIDList = inUseList;
                }
                else
                {
                    _PlayerRecipeIDList = new List<string>();
                }

                UnitySingleton<PlayerData>.Instance.RefreshIngredientData();
                UnitySingleton<PlayerData>.Instance.GetRecipeData();

                break;
        }
    }

    /// <summary>
    /// 存取玩家選取的食譜
    /// </summary>
    private void SavePlayerRecipeInfo(Action func)
    {
        // The POST call returns the response directly, and func runs on success and on failure
        // alike, so the notepad closes and the change event fires even when the server rejects the
        // request or returns nothing; a failure is only logged.
        NotepadCategory notepadCategory = Main.NotepadCategory;
        switch (notepadCategory)
        {
            case NotepadCategory.MiniGameRecipe: //保存迷你遊戲食譜
                var miniGameRecipe = new SetMiniGameRecipeRequest();
                miniGameRecipe.RecipeIDs = new List<string>(_CurrentRecipeIDList);
                var result = BearClient.POST<SetMiniGameRecipeRequest, SetMiniGameRecipeResponse>(miniGameRecipe);
                if (result != null && result.IsSuccess)
                {
                    func.Invoke();
                }
                else
                {
                    func.Invoke();
                    Debug.LogWarning("MiniGameRecipe存取失敗: " + result?.ErrorMessage);
                }
                break;
            case NotepadCategory.MyRestaurantRecipe:
                var restaurantRecipe = new SetRestaurantRecipeRequest();
                // Restaurant mode sends only the first picked ID; ExitRecipeNotepad opens the
                // confirm panel only when there is at least one.
                restaurantRecipe.RecipeID = _CurrentRecipeIDList[0];
                var result_S = BearClient.POST<SetRestaurantRecipeRequest, SetRestaurantRecipeResponse>(restaurantRecipe);
                if (result_S != null && result_S.IsSuccess)
                {
                    func.Invoke();
                }
                else
                {
                    func.Invoke();
                    Debug.LogWarning("RestaurantRecipe存取失敗: " + result_S?.ErrorMessage);
                }
                break;
        }
    }

    /// <summary>
    /// 退出筆記本
    /// </summary>
    public void ExitRecipeNotepad()
    {
        // With nothing picked, only the select-one tip appears and the confirm panel stays closed.
        if (_CurrentRecipeIDList.Count < 1)
        {
            ConfirmPanel.TipsSelectOneObj.SetActive(true);
        }
        else
        {
            ConfirmPanel.PanelObj.SetActive(true);

            // Every slot is reset first so that slots past the current selection show the empty
            // sprite and no name: with two picks and three slots, the third stays blank.
            foreach(var item in ConfirmPanel.FoodMenuSpriteArray)
            {
                item.sprite = ConfirmPanel.NoneFoodSprite;
            }
            foreach(var item in ConfirmPanel.FoodMenuTextArray)
            {
                item.text = string.Empty;
            }

            int count = 0;

            foreach (var item in _CurrentRecipeIDList)
            {
                // Slot count shows the sprite loaded by that recipe's ID and its menu name; the ID
                // must be a key of MenuIngredientDictionary.
                ConfirmPanel.FoodMenuSpriteArray[count].sprite = ResourcesLoadingManager.Instance().LoadingDynaGameObject<Sprite>(GameConfig.FoofSpriteResource, _CurrentRecipeIDList[count]);
                ConfirmPanel.FoodMenuTextArray[count].text = GameData.MenuIngredientDictionary[_CurrentRecipeIDList[count]].FoodMenuItemName;

                count++;
            }
        }
    }

    /// <summary>
    /// Saving posts the selection and then, through the delegate, raises OnRecipeNotepadChange with
    /// a copy of it and hides both the confirm panel and this notepad's GameObject. Cancelling only
    /// hides the confirm panel and leaves the picks as they were.
    /// </summary>
    public void SaveOrCancelChoice(bool isSave)
    {
        if(isSave == true)
        {
            Action func = delegate
            {
                RecipeNotepadEventArgs.RecipeIDList = new List<string>(_CurrentRecipeIDList);
                _onRecipeNotepadChange?.Invoke(this, RecipeNotepadEventArgs);

                ConfirmPanel.PanelObj.SetActive(false);
                gameObject.SetActive(false);
            };
            SavePlayerRecipeInfo(func);
        }
        else
        {
            ConfirmPanel.PanelObj.SetActive(false);
        }
    }

    public void SortRecipeItem()
    {
        foreach(var item in _CurrentRecipeObjList)
        {
            item.transform.SetSiblingIndex(0);
        }
    }
}
