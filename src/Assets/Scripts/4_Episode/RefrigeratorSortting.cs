/*
 * Builds and manages a refrigerator screen that shows the player's ingredients as stacks and their
 * owned recipes as buttons, laid out three per shelf board. On enable it asks the server whether
 * the fridge overflows, sets the board count, refreshes player data and then rebuilds everything
 * through InitAll. Two layout modes switch between an ingredient view filtered by type toggles and
 * a recipe view filtered by country toggles. Both views reuse the same stock lists and park
 * unshown buttons under an uncategorised holder. Selling and shelf expansion each confirm through
 * a hint frame, post to the server in a coroutine and then rebuild the boards from the fresh data.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Assets.Resource.Common.Script.DataAccess.BearClient;
using System;
using UnityEngine.UI;


public class RefrigeratorSortting : MonoBehaviour
{
    /// <summary>
    /// Signature for listeners told when the sell toggle changes or when the screen is rebuilt.
    /// </summary>
    public delegate void SellTogglePress();

    /// <summary>
    /// Backing delegate for SellTogglePressEvent; invoked by InitAll and SellTogglePressHandle, and
    /// null while nobody has subscribed.
    /// </summary>
    private SellTogglePress sellTogglePressHandler;

    /// <summary>
    /// The explicit accessors combine into and remove from the private delegate, so only this class
    /// can raise it.
    /// </summary>
    public event SellTogglePress SellTogglePressEvent
    {
        add { sellTogglePressHandler = (SellTogglePress)Delegate.Combine(sellTogglePressHandler, value); }
        remove { sellTogglePressHandler = (SellTogglePress)Delegate.Remove(sellTogglePressHandler, value); }
    }

    /// <summary>
    /// Set to true by InitAll; nothing else in this class reads it.
    /// </summary>
    public bool SellMode;

    /// <summary>
    /// Number of ingredient shelf boards to create; overwritten by each server response and, on
    /// overflow, by the used slot count.
    /// </summary>
    [Header("[冰箱層數]")]
    public int BoardCount = 10;
    /// <summary>
    /// One entry per stack created by InitIngredientButton, so one ingredient can appear several
    /// times; each entry is the child component, whose parent is the stack's root object.
    /// </summary>
    [Header("[食材庫存清單]")]
    public List<IngredientButton> StockIngredient = new List<IngredientButton>();
    [Header("[擁有的食譜清單]")]
    public List<MenuIngredientButton> StockMenuIngredient = new List<MenuIngredientButton>();
    /// <summary>
    /// Shared result list returned by the SortIngredient methods; every sort clears it first, so a
    /// caller's reference changes on the next sort.
    /// </summary>
    [Header("[整理過的食材清單]")]
    public List<IngredientButton> CategoryIngredient = new List<IngredientButton>();
    [Header("[整理過的食譜清單]")]
    public List<MenuIngredientButton> CategoryMenuIngredient = new List<MenuIngredientButton>();
    /// <summary>
    /// Country and type lists only grow through AddCountry and AddType and are not cleared by
    /// ClearRefrigerator; toggle indices index into them.
    /// </summary>
    [Header("[國家清單]")]
    public List<string> CountryList = new List<string>();
    [Header("種類清單")]
    public List<string> TypeList = new List<string>();


    /// <summary>
    /// Shelf objects for ingredients and recipes; a button at position i in a sorted list is
    /// parented to board i / 3.
    /// </summary>
    public List<GameObject> BoardList = new List<GameObject>();
    public List<GameObject> MenuBoardList = new List<GameObject>();
    [SerializeField] private LayoutMode_Rifrigerator layoutMode;
    public GameObject BackBTN;
    [HeaderAttribute("[本類別使用物件總匯]")]
    public SortingItems Items;

    /// <summary>
    /// Setting the mode also updates the view at once; the getter just returns the stored field, so
    /// TurnOnBoard(LayoutMode) reads the value just set.
    /// </summary>
    public LayoutMode_Rifrigerator LayoutMode
    {
        set
        {
            layoutMode = value;
            switch (layoutMode)
            {
                case LayoutMode_Rifrigerator.MenuIngredientMode:
                    Items.InfoPanel.gameObject.SetActive(false);
                    TurnOnBoard(LayoutMode);
                    break;
                case LayoutMode_Rifrigerator.IngredientMode:
                    Items.InfoPanel.gameObject.SetActive(false);
                    // Ingredient mode re-lays every stack before the panels swap, while recipe
                    // mode keeps its current arrangement.
                    SetIngredientOnBoard(SortIngredient_All());
                    TurnOnBoard(LayoutMode);
                    break;
            }
        }
        get
        {
            return layoutMode;
        }
    }

    public List<GameObject> CountryToggleObjs = new List<GameObject>();
    public List<GameObject> TypeToggleObjs = new List<GameObject>();

    /// <summary>
    /// Parallel lists filled by SellItemCategory and sent by SellAsync: the count at index k
    /// belongs to the ID at index k.
    /// </summary>
    public List<string> IngredientNameSellList = new List<string>();
    public List<int> IngredientSellCount = new List<int>();

    private GameObject ExtendButtonObj;

    /// <summary>
    /// Next expansion price, shown on the extend button.
    /// </summary>
    int BoardCost;
    /// <summary>
    /// Used slot count and overflow flag from CheckOverflowIE, read only in OnEnable.
    /// </summary>
    int SlotNum;
    bool IsOverflow;
    public void OnEnable()
    {
        // Runs after the overflow check finishes; both branches refresh data and then call
        // InitAll, but on overflow the board count is first raised to fit every used slot at three
        // per board.
        Action act = () => {
            if (IsOverflow)
            {
                // Ceiling of SlotNum / 3: 9 slots give 3 boards, 10 slots give 4.
                if(SlotNum%3 == 0)
                {
                    BoardCount = (SlotNum / 3);
                }
                else
                {
                    BoardCount = (SlotNum / 3) + 1;
                }

                Action act2 = () => {
                    InitAll();
                };
                

                RefreshData(act2);
            }
            else
            {
                Action act3 = () => {
                    InitAll();
                };
   
                RefreshData(act3);
            }
        };

        // Starts the server round trip; nothing is built until its callback runs.
        CheckOverflow(act);

    }

    /// <summary>
    /// Creates one toggle per entry in CountryList, in list order, inside the country toggle group
    /// so at most one stays on.
    /// </summary>
    public void InitCountryToggle()
    {

        for (int i = 0; i < CountryList.Count; i++)
        {

            GameObject countryToggle = GameObject.Instantiate(Items.Prefab_CountryButton, Vector3.zero, Quaternion.identity);

            // The index is read back from the component inside the listener rather than captured
            // from the loop variable i.
            countryToggle.GetComponent<RefrigeratorCategoryButton>().CountryIndex = i;

             CountryToggleObjs.Add(countryToggle);

            countryToggle.GetComponent<Image>().sprite = Resources.Load<Sprite>("LevelMap/Sprite/Country/" + CountryList[i]);
            countryToggle.GetComponent<Toggle>().group = Items.CountryCollection.GetComponent<ToggleGroup>();
            countryToggle.transform.SetParent(Items.CountryCollection.transform, false);
            // Turning a toggle on shows only recipes of that country and reveals BackBTN; turning
            // it off restores every recipe. Switching between toggles in the group fires off for
            // one and on for the other.
            countryToggle.GetComponent<Toggle>().onValueChanged.AddListener((on) => {
                if (on)
                {
                    SetMenuOnBoard(SortMenuIngredient_Country(countryToggle.GetComponent<RefrigeratorCategoryButton>().CountryIndex));
                    BackBTN.SetActive(true);
                }
                else
                {
                    SetMenuOnBoard(SortMenuIngredient_All());
                }
            });

        
        }
    }


    /// <summary>
    /// Mirrors InitCountryToggle for ingredient types, using the same button prefab but type
    /// sprites and the type toggle group; on filters stacks by TypeList[index], off shows all
    /// stacks.
    /// </summary>
    public void InitTypeToggle()
    {
        for (int i = 0; i < TypeList.Count; i++)
        {
            GameObject typeToggle = GameObject.Instantiate(Items.Prefab_CountryButton, Vector3.zero, Quaternion.identity);
            typeToggle.GetComponent<RefrigeratorCategoryButton>().TypeIndex = i;
            TypeToggleObjs.Add(typeToggle);
            typeToggle.GetComponent<Image>().sprite = Resources.Load<Sprite>("LevelMap/Sprite/Refrigerator/" + TypeList[i]);
            typeToggle.GetComponent<Toggle>().group = Items.TypeCollection.GetComponent<ToggleGroup>();
            typeToggle.transform.SetParent(Items.TypeCollection.transform, false);

            typeToggle.GetComponent<Toggle>().onValueChanged.AddListener((on) =>
            {
                if (on)
                {
                    SetIngredientOnBoard(SortIngredient_Type(typeToggle.GetComponent<RefrigeratorCategoryButton>().TypeIndex));
                }
                else
                {
                    SetIngredientOnBoard(SortIngredient_All());
                }
            });
        }
    }


    /// <summary>
    /// Shows only the toggles and scroll panel belonging to the given mode; any other enum value
    /// changes nothing.
    /// </summary>
    public void TurnOnBoard(LayoutMode_Rifrigerator layoutMode)
    {

        switch (layoutMode)
        {
            case LayoutMode_Rifrigerator.MenuIngredientMode:

                SetTypeButton(false);
                SetCountryButton(true);
                Items.Scroll_Ingredient.SetActive(false);
                Items.Scroll_Menu.SetActive(true);
                break;
            case LayoutMode_Rifrigerator.IngredientMode:
                SetCountryButton(false);
                SetTypeButton(true);
                Items.Scroll_Menu.SetActive(false);
                Items.Scroll_Ingredient.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Full rebuild used after a data refresh; the event fires before the boards exist, and the
    /// sell button starts hidden.
    /// </summary>
    public void InitAll()
    {

        SellMode = true;

        if (sellTogglePressHandler != null)
        {
            sellTogglePressHandler();
        }
        

        InitBoard();
        InitCountryToggle();
        InitTypeToggle();
        TurnOnBoard(LayoutMode);

        Items.SellButton.gameObject.SetActive(false);

    }


    /// <summary>
    /// Only the ingredient refresh carries the callback; the recipe refresh is started with none,
    /// so the callback is tied to ingredient data alone.
    /// </summary>
    public void RefreshData(Action act)
    {
        UnitySingleton<PlayerData>.Instance.RefreshIngredientDataAsync(act);
        UnitySingleton<PlayerData>.Instance.RefreshRecipeDataAsync(null);
    }

    /// <summary>
    /// Destroys the old layout, then builds recipe boards and buttons, ingredient boards, the
    /// extend button and finally the ingredient stacks from the given list. Recipe data always
    /// comes from PlayerData, whatever list is passed in.
    /// </summary>
    public void InitBoard(List<IngredientData> ing)
    {

        ClearRefrigerator();
        BackBTN.SetActive(false);
        GameObject BB;



        int RecipeCount = UnitySingleton<PlayerData>.Instance.data_Recipe.Count;
        int RecipeBoardNum;


        // At least six recipe boards; above 18 recipes, count / 3 + 1 boards, so 19 recipes give 7
        // boards and 21 give 8, enough for indices up to count - 1 at three per board.
        if(RecipeCount > 18)
        {
            RecipeBoardNum = (RecipeCount / 3) +1 ;
        }
        else
        {
            RecipeBoardNum = 6;
        }


        for (int i = 0; i < RecipeBoardNum; i++)
        {
            BB = GameObject.Instantiate(Items.Prefab_Board, Vector3.zero, Quaternion.identity);
            // Recipe boards get their own grid layout while using the same board prefab.
            BB.GetComponent<GridLayoutGroup>().padding.left = 75;
            BB.GetComponent<GridLayoutGroup>().padding.top = -100;
            BB.GetComponent<GridLayoutGroup>().cellSize = new Vector2(175f, 175f);
            BB.GetComponent<GridLayoutGroup>().spacing = new Vector2(40.72f, 0);
            BB.name = "Board[" + i + "]";
            BB.transform.SetParent(Items.MenuCollection.transform, false);
            MenuBoardList.Add(BB);
        }

        for (int i = 0; i < UnitySingleton<PlayerData>.Instance.data_Recipe.Count; i++)
        {
            GameObject m = GameObject.Instantiate(Items.Prefab_MenuIngredient, Vector3.zero, Quaternion.identity);


            MenuIngredientButton MIB = m.GetComponent<MenuIngredientButton>();

            MIB.CurrentImage.sprite = ResourcesLoadingManager.Instance().LoadingDynaGameObject<Sprite>(GameConfig.FoofSpriteResource, UnitySingleton<PlayerData>.Instance.data_Recipe[i].RecipeID);
            MIB.CountryID = GameData.MenuIngredientDictionary[UnitySingleton<PlayerData>.Instance.data_Recipe[i].RecipeID].CountryID;
            // How many times the recipe can be cooked with current stock, via
            // CalculateMenuIngredient.
            MIB.Count = CalculateMenuIngredient(UnitySingleton<PlayerData>.Instance.data_Recipe[i].RecipeID);

            // Registers the recipe's country so a country toggle exists for it.
            AddCountry(MIB.CountryID);

            if (GameData.MenuIngredientDictionary[UnitySingleton<PlayerData>.Instance.data_Recipe[i].RecipeID] != null)
            {

                var data = GameData.MenuIngredientDictionary[UnitySingleton<PlayerData>.Instance.data_Recipe[i].RecipeID];
                   
                MIB.CurrentMenuIngridient = data ;
            }

            StockMenuIngredient.Add(MIB);


            // Three recipes per board: recipe index 7 goes to board 2.
            m.transform.SetParent(MenuBoardList[i / 3].transform, false);
        }



        // Ingredient boards are built from BoardCount, which the server responses set before this
        // runs.
        for (int i = 0; i < BoardCount; i++)
        {
            BB = GameObject.Instantiate(Items.Prefab_Board, Vector3.zero, Quaternion.identity);
            BB.name = "Board[" + i + "]";
            BB.transform.SetParent(Items.BoardCollection.transform, false);
            BoardList.Add(BB);

        }

        // The extend button is added after the boards, so it sits at the end of the board
        // collection.
        ExtendButtonObj = GameObject.Instantiate(Items.ExtendButton, Vector3.zero, Quaternion.identity);
        ExtendButtonObj.name = "ExtendBTN";

        ExtendButtonObj.gameObject.GetComponent<RefrigeratorButtonFunctions>()
            .SetText(string.Format("{0}", BoardCost));


        ExtendButtonObj.transform.SetParent(Items.BoardCollection.transform, false);

        // Clicking asks for confirmation; on yes it posts the expansion and, only if the server
        // accepts, rebuilds the whole layout and refreshes the account display.
        ExtendButtonObj.GetComponent<Button>().onClick.AddListener(() =>
        {

            Action act = () =>
            {

                Action act2 = () =>
                {
                    InitBoard();

                    InitCountryToggle();

                    InitTypeToggle();

                    TurnOnBoard(LayoutMode);

                    UIManager.instance.UpdatePlayerAccount();
                };


                ExpendRefrigerator(act2);

            };

            HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Hint", "TM_SureBuy", "TM_Yes", "TM_No", act);

        });
        // Stacks are created last because they are parented to boards that must already exist.
        InitIngredientButton(ing);

    }
    /// <summary>
    /// Builds from the player's cached ingredients and hides the sell button.
    /// </summary>
    public void InitBoard()
    {
        InitBoard(UnitySingleton<PlayerData>.Instance.data_Ingredient);

        Items.SellButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Splits each ingredient quantity into stacks of at most 99: a quantity of 250 yields two
    /// stacks of 99 and one of 52, exactly 99 yields a single stack, and 0 yields none.
    /// StockIngredient is cleared first; the old objects are destroyed beforehand by
    /// ClearRefrigerator in InitBoard.
    /// </summary>
    public void InitIngredientButton(List<IngredientData> list)
    {
        StockIngredient.Clear();

        foreach (IngredientData ing in list)
        {

           


            int c = ing.Qty / 99;

            for (int i = 0; i < c; i++)
            {
                GameObject i1 = GameObject.Instantiate(Items.Prefab_Ingredient, Vector3.zero, Quaternion.identity);
                i1.name = "BTN" + ing.IngredientID;
                // The button component lives on the first child of the prefab; the root is what
                // gets moved between boards.
                IngredientButton ib = i1.transform.GetChild(0).GetComponent<IngredientButton>();
                StockIngredient.Add(i1.transform.GetChild(0).GetComponent<IngredientButton>());

                ib.Name = GameData.IngredientDictionary[ing.IngredientID].IngredientName;
                ib.ID = GameData.IngredientDictionary[ing.IngredientID].IngredientID;
                ib.Count = 99;
                ib.Type = GameData.IngredientDictionary[ing.IngredientID].Classify;
                ib.IngredientSprite = Resources.Load<Sprite>("MiniGame/Ingredient/" + ing.IngredientID);



                // Registers the ingredient's type so a type toggle exists for it.
                AddType(ib.Type);
            }

            if (ing.Qty % 99 != 0)
            {
                GameObject i2 = GameObject.Instantiate(Items.Prefab_Ingredient, Vector3.zero, Quaternion.identity);
                i2.name = "BTN" + ing.IngredientID;
                IngredientButton ib = i2.transform.GetChild(0).GetComponent<IngredientButton>();
                StockIngredient.Add(ib);

                ib.Name = GameData.IngredientDictionary[ing.IngredientID].IngredientName;
                ib.ID = GameData.IngredientDictionary[ing.IngredientID].IngredientID;
                ib.Type = GameData.IngredientDictionary[ing.IngredientID].Classify;


                ib.Count = ing.Qty % 99;
                ib.IngredientSprite = Resources.Load<Sprite>("MiniGame/Ingredient/" + ing.IngredientID);


                AddType(ib.Type);
            }
            // Runs once per ingredient inside the loop, so the full layout is redone after each
            // one; the last pass shows every stack.
            SetIngredientOnBoard(SortIngredient_All());
        }

    }
    /// <summary>
    /// Parks every stack, inactive, under the uncategorised holder, then activates and places the
    /// given ones three per board in list order. BoardList must hold at least ceil(IB.Count / 3)
    /// boards. Both scroll views are reset to the top and stopped.
    /// </summary>
    public void SetIngredientOnBoard(List<IngredientButton> IB)
    {

        foreach (var SB in StockIngredient)
        {
            SB.transform.parent.gameObject.SetActive(false);
            SB.transform.parent.gameObject.transform.SetParent(Items.Uncategory.transform, false);
        }



        for (int i = 0; i < IB.Count; i++)
        {

            IB[i].transform.parent.gameObject.SetActive(true);
            IB[i].transform.parent.gameObject.transform.SetParent(BoardList[i / 3].transform, false);
        }

        Items.IngredientScrollRect.content.anchoredPosition = new Vector2(Items.IngredientScrollRect.content.anchoredPosition.x, 0);
        Items.IngredientScrollRect.velocity = Vector2.zero;
        Items.MenuScrollRect.content.anchoredPosition = new Vector2(Items.MenuScrollRect.content.anchoredPosition.x, 0);
        Items.MenuScrollRect.velocity = Vector2.zero;


    }

    /// <summary>
    /// Replaces the stack view with an info panel. For each ingredient of the recipe, the panel
    /// lists how many are needed and how many the player owns. It then shows the back button and
    /// hides the ingredient scroll panel.
    /// </summary>
    public void SetIngredientOnBoard_Recipe(string id)
    {
        foreach (var SB in StockIngredient)
        {
            SB.transform.parent.gameObject.SetActive(false);
            SB.transform.parent.gameObject.transform.SetParent(Items.Uncategory.transform, false);
        }

        List<IngredientInfo> list = new List<IngredientInfo>();

        foreach (Ingredient ing in GameData.MenuIngredientDictionary[id].IngredientList)
        {
            IngredientInfo info = new IngredientInfo();

            info.ID = ing.IngredientID;
            info.Name = GameData.IngredientDictionary[ing.IngredientID].IngredientName;
            info.Need = ing.Count;
            // Owned quantity comes from PlayerData, not from the stacks on screen.
            info.Have = GetIngredientStock(ing.IngredientID);

            Debug.Log(info.ID + "/" + info.Name + "/" + info.Need + "/" + info.Have);

            list.Add(info);
        }


        Items.InfoPanel.SetInfo(list);
        Items.InfoPanel.gameObject.SetActive(true);
        Items.IngredientScrollRect.content.anchoredPosition = new Vector2(Items.IngredientScrollRect.content.anchoredPosition.x, 0);
        Items.IngredientScrollRect.velocity = Vector2.zero;
        Items.MenuScrollRect.content.anchoredPosition = new Vector2(Items.MenuScrollRect.content.anchoredPosition.x, 0);
        Items.MenuScrollRect.velocity = Vector2.zero;

        Items.BackButton.gameObject.SetActive(true);
        Items.Scroll_Ingredient.SetActive(false);
    }


    /// <summary>
    /// Also reactivates every stack root and hides BackBTN and the country toggles as side effects.
    /// </summary>
    public List<IngredientButton> SortIngredient_All()
    {
        BackBTN.SetActive(false);

        CategoryIngredient.Clear();
        foreach (var i1 in StockIngredient)
        {
            i1.transform.parent.gameObject.SetActive(true);
            CategoryIngredient.Add(i1);
        }
        SetCountryButton(false);
        return CategoryIngredient;
    }

    /// <summary>
    /// Collects every stack whose ID appears in the recipe's ingredient list, grouped in recipe
    /// order, so stacks of one ingredient stay together.
    /// </summary>
    public List<IngredientButton> SortIngredient_Menu(List<Ingredient> ingredients)
    {

        CategoryIngredient.Clear();
        foreach(Ingredient item in ingredients){
            var b = StockIngredient.Where(c => c.ID == item.IngredientID);
            foreach (var i1 in b)
            {
                CategoryIngredient.Add(i1);
            }
        }
        Items.BackButton.SetActive(true);
        SetCountryButton(false);
        return CategoryIngredient;

    }

    public List<IngredientButton> SortIngredient_Type(int index)
    {

        CategoryIngredient.Clear();
        Debug.Log(GameData.IngredientDictionary.Count);
        // Matches on the dictionary's classification for the stack's ID rather than on the stack's
        // own Type field.
        var b = StockIngredient.Where(c => GameData.IngredientDictionary[c.ID].Classify == TypeList[index]);
        Debug.Log(b.Count());
        foreach (var i1 in b)
        {
            Debug.Log(i1.Type);
            CategoryIngredient.Add(i1);
        }
        Items.BackButton.SetActive(true);
        SetCountryButton(false);
        return CategoryIngredient;

    }

    /// <summary>
    /// Returns the stacks currently marked as chosen; SellIngredient and SellSellButton both rely
    /// on it.
    /// </summary>
    public List<IngredientButton> SortIngredient_Sell()
    {

        CategoryIngredient.Clear();

        var b = StockIngredient.Where(c => c.IsChoosed == true);

        foreach (var i1 in b)
        {
            CategoryIngredient.Add(i1);
        }
        return CategoryIngredient;

    }

    /// <summary>
    /// Parks every recipe button under the holder, then places the given ones three per board. On a
    /// null or empty list it returns before placing anything or resetting the scroll, leaving the
    /// recipe view empty.
    /// </summary>
    public void SetMenuOnBoard(List<MenuIngredientButton> menu)
    {

        foreach (var SB in StockMenuIngredient)
        {
            SB.gameObject.SetActive(false);
            SB.gameObject.transform.SetParent(Items.Uncategory.transform, false);
        }

        if(menu ==null || menu.Count == 0)
        {
            Debug.Log("相符合的分類為0");
            return;
        }

        for (int i = 0; i < menu.Count; i++)
        {
            menu[i].gameObject.SetActive(true);
            menu[i].gameObject.transform.SetParent(MenuBoardList[i / 3].transform, false);
        }

        Items.IngredientScrollRect.content.anchoredPosition = new Vector2(Items.IngredientScrollRect.content.anchoredPosition.x, 0);
        Items.MenuScrollRect.content.anchoredPosition = new Vector2(Items.MenuScrollRect.content.anchoredPosition.x, 0);
    }

    /// <summary>
    /// Reactivates every recipe button and hides BackBTN.
    /// </summary>
    public List<MenuIngredientButton> SortMenuIngredient_All()
    {
        BackBTN.SetActive(false);
        CategoryMenuIngredient.Clear();
        foreach (var i1 in StockMenuIngredient)
        {
            i1.gameObject.SetActive(true);
            CategoryMenuIngredient.Add(i1);
        }
        return CategoryMenuIngredient;

    }

    /// <summary>
    /// Filters recipe buttons by the country at CountryList[index].
    /// </summary>
    public List<MenuIngredientButton> SortMenuIngredient_Country(int index)
    {
        CategoryMenuIngredient.Clear();
        var b = StockMenuIngredient.Where(c => c.CountryID == CountryList[index]);
        foreach (var i1 in b)
        {
            CategoryMenuIngredient.Add(i1);
        }
        return CategoryMenuIngredient;
    }

    public void SetMode_IngredientMode()
    {
        LayoutMode = LayoutMode_Rifrigerator.IngredientMode;
    }
    public void SetMode_MenuIngredientMode()
    {
        LayoutMode = LayoutMode_Rifrigerator.MenuIngredientMode;
    }
    /// <summary>
    /// Hides the info panel and restores the unfiltered view of the current mode, clearing that
    /// mode's toggles. Each toggle switched from on to off fires its listener, which lays out the
    /// full list again.
    /// </summary>
    public void BackButtonAction()
    {

        Items.InfoPanel.gameObject.SetActive(false);

        switch (LayoutMode)
        {
            case LayoutMode_Rifrigerator.MenuIngredientMode:
                Items.Scroll_Menu.SetActive(true);
                Items.Scroll_Ingredient.SetActive(false);
                SetMenuOnBoard(SortMenuIngredient_All());
                RecoverCountryButton();
                TurnOnBoard(LayoutMode_Rifrigerator.MenuIngredientMode);
                BackBTN.SetActive(false);
                foreach (GameObject t in CountryToggleObjs)
                {
                    t.SetActive(true);
                }
                break;
            case LayoutMode_Rifrigerator.IngredientMode:
                SetIngredientOnBoard(SortIngredient_All());
                TurnOnBoard(LayoutMode_Rifrigerator.IngredientMode);
                BackBTN.SetActive(false);
                foreach (GameObject t in TypeToggleObjs)
                {
                    t.GetComponent<Toggle>().isOn = false;
                }
                break;
        }
    }


    /// <summary>
    /// Destroys every board, stack, recipe button, toggle and the extend button, and empties their
    /// lists. Unity's Destroy takes effect at the end of the frame, and its overloaded null check
    /// skips entries already destroyed. CountryList and TypeList are kept.
    /// </summary>
    public void ClearRefrigerator()
    {
        foreach (GameObject go in BoardList)
        {
            Destroy(go.gameObject);
        }
        foreach (GameObject go in MenuBoardList)
        {
            Destroy(go.gameObject);
        }
        if (ExtendButtonObj)
        {
            Destroy(ExtendButtonObj);
        }
        foreach (IngredientButton ib in StockIngredient)
        {
            if (ib != null)
            {
                Destroy(ib.transform.parent.gameObject);
            }
        }
        foreach (MenuIngredientButton mib in StockMenuIngredient)
        {
            if (mib != null)
            {
                Destroy(mib.gameObject);
            }
        }
        BoardList.Clear();
        MenuBoardList.Clear();
        StockIngredient.Clear();
        StockMenuIngredient.Clear();
        CategoryIngredient.Clear();
        CategoryMenuIngredient.Clear();

        foreach (GameObject go in CountryToggleObjs)
        {
            Destroy(go);
        }
        foreach (GameObject go in TypeToggleObjs)
        {
            Destroy(go);
        }

        CountryToggleObjs.Clear();
        TypeToggleObjs.Clear();

    }

    public void SetCountryButton(bool active)
    {
        foreach (GameObject CTB in CountryToggleObjs)
        {
            CTB.SetActive(active);
        }
    }
    public void SetTypeButton(bool active)
    {
        foreach (GameObject TTB in TypeToggleObjs)
        {
            TTB.SetActive(active);
        }
    }

    /// <summary>
    /// Appends the ID only if it is not already present, keeping first-seen order so toggle indices
    /// stay stable across rebuilds.
    /// </summary>
    public void AddCountry(string countryID)
    {
        var b = CountryList.Where(c => c == countryID);
        if (b.Count() <= 0)
        {
            CountryList.Add(countryID);
        }
    }
    public void AddType(string typeID)
    {
        var b = TypeList.Where(c => c == typeID);
        if (b.Count() <= 0)
        {
            TypeList.Add(typeID);
        }
    }

    public void RecoverCountryButton()
    {
        foreach (GameObject CTB in CountryToggleObjs)
        {
            CTB.GetComponent<Toggle>().isOn = false;
        }
    }

    public void RecoverTypeButton()
    {
        foreach (GameObject TTB in TypeToggleObjs)
        {
            TTB.GetComponent<Toggle>().isOn = false;
        }
    }

    /// <summary>
    /// Number of full portions possible: the minimum of owned / needed over every ingredient, using
    /// integer division. With needs 3 and 2 and stock 10 and 5, the values are 3 and 2, giving 2.
    /// An empty ingredient list makes Min throw InvalidOperationException, and a need of 0 throws
    /// DivideByZeroException.
    /// </summary>
    public static int CalculateMenuIngredient(string menuID)
    {

        int num = GameData.MenuIngredientDictionary[menuID].IngredientList.Count;

        int[] NeedArray = new int[num];
        int[] HaveArray = new int[num];

        List<int> cal = new List<int>();


        for (int i = 0; i < NeedArray.Length; i++)
        {

            NeedArray[i] = GameData.MenuIngredientDictionary[menuID].IngredientList[i].Count;
            HaveArray[i] = GetIngredientStock(GameData.MenuIngredientDictionary[menuID].IngredientList[i].IngredientID);
            cal.Add(HaveArray[i] / NeedArray[i]);
        }

        int result = cal.Min();
        return result;
    }

    /// <summary>
    /// Returns the quantity of the last PlayerData entry with that ID, or 0 when none matches.
    /// </summary>
    public static int GetIngredientStock(string name)
    {
        int result = 0;
        var v = UnitySingleton<PlayerData>.Instance.data_Ingredient.Where(c => c.IngredientID == name);

        if (v.Count() != 0)
        {
            foreach (IngredientData i in v)
            {
                result = i.Qty;
            }
        }
        return result;

    }


    /// <summary>
    /// Hides the sell button when the toggle is off, leaves it alone when on, then notifies
    /// subscribers.
    /// </summary>
    public void SellTogglePressHandle()
    {
        if(!Items.SellToggle.isOn)
        Items.SellButton.gameObject.SetActive(Items.SellToggle.isOn);

        if (sellTogglePressHandler != null)
        {
            sellTogglePressHandler();
        }
    }

    /// <summary>
    /// After confirmation, merges the chosen stacks into one total per ingredient ID and starts the
    /// sell request; the account display is refreshed right away, before the response arrives.
    /// </summary>
    public void SellIngredient()
    {
        Action act = () => {
            IngredientNameSellList.Clear();
            IngredientSellCount.Clear();
            foreach (var v in SortIngredient_Sell())
            {
                SellItemCategory(v);
            }

            StartCoroutine(SellAsync());
            UIManager.instance.UpdatePlayerAccount();

        };
        HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Hint", "TM_SureSell", "TM_Yes", "TM_No", act);

    }

    /// <summary>
    /// Posts the parallel sell lists and clears them once the response is in. On success it
    /// rebuilds everything from the server's returned ingredient list; on failure the layout stays
    /// as it was.
    /// </summary>
    public IEnumerator SellAsync()
    {

        SellPlayerIngredientRequest request = new SellPlayerIngredientRequest();
        request.SellIngredientIDList = IngredientNameSellList;
        request.SellQtyList = IngredientSellCount;
        IEnumerator<SellPlayerIngredientResponse> response = BearClient.POSTAsync<SellPlayerIngredientRequest, SellPlayerIngredientResponse>(request);

        ToolFunction.LoadingPaw_Open();
        yield return response;
        ToolFunction.LoadingPaw_Close();
        IngredientNameSellList.Clear();
        IngredientSellCount.Clear();
        if (response.Current.IsSuccess)
        {
            InitBoard(response.Current.IngredientList);

            InitCountryToggle();

            InitTypeToggle();

            TurnOnBoard(LayoutMode);

            UIManager.instance.UpdatePlayerAccount();

        }
        else
        {
            Debug.Log("販售失敗");
        }

    }

    /// <summary>
    /// Shows the sell button only while at least one stack is chosen.
    /// </summary>
    public void SellSellButton()
    {

        if (SortIngredient_Sell().Count > 0)
        {
            Items.SellButton.gameObject.SetActive(true);
        }
        else
        {
            Items.SellButton.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Adds a stack's count under its ID, merging duplicates: stacks of 99 and 52 for one
    /// ingredient become a single entry of 151.
    /// </summary>
    public void SellItemCategory(IngredientButton item)
    {
        var b = IngredientNameSellList.Where(c => c == item.ID);
        if (b.Count() == 0)
        {
            IngredientNameSellList.Add(item.ID);
            IngredientSellCount.Add(item.Count);
        }
        else
        {
            IngredientSellCount[IngredientNameSellList.IndexOf(item.ID)] += item.Count;
        }
    }



    public void GetRefrigeratorData(Action act)
    {

        StartCoroutine(GetRefrigeratorDataIE(act));

    }

    /// <summary>
    /// Stores the fridge layer count and next expansion cost, then runs the callback if one was
    /// given.
    /// </summary>
    public IEnumerator GetRefrigeratorDataIE(Action act)
    {

        GetPlayerFridgeLayerRequest request = new GetPlayerFridgeLayerRequest();


        IEnumerator<GetPlayerFridgeLayerResponse> response = BearClient.POSTAsync<GetPlayerFridgeLayerRequest, GetPlayerFridgeLayerResponse>(request);

        ToolFunction.LoadingPaw_Open();
        yield return response;
        ToolFunction.LoadingPaw_Close();

        BoardCount = response.Current.FridgeLayer;
        BoardCost = response.Current.NextLayerCost;

        if(act != null)
        {
            act();
        }

    }

    public void ExpendRefrigerator(Action act)
    {

        StartCoroutine(ExpendRefrigeratorIE(act));

    }

    /// <summary>
    /// Updates board count and cost and runs the callback only on success; otherwise it shows a
    /// purchase-failure alert and leaves the current layout.
    /// </summary>
    public IEnumerator ExpendRefrigeratorIE(Action act)
    {

        ExpandPlayerFridgeLayerRequest request = new ExpandPlayerFridgeLayerRequest();


        IEnumerator<ExpandPlayerFridgeLayerResponse> response = BearClient.POSTAsync<ExpandPlayerFridgeLayerRequest, ExpandPlayerFridgeLayerResponse>(request);

        ToolFunction.LoadingPaw_Open();
        yield return response;
        ToolFunction.LoadingPaw_Close();

        if (response.Current.IsSuccess)
        {

            BoardCost = response.Current.NextLayerCost;
            BoardCount = response.Current.FridgeLayer;

            if(act != null)
            {
                act();
            }
        }
        else
        {
            HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Alert", "TM_BuyFail", null, null);
        }
        
        

    }

    public void CheckOverflow(Action act)
    {
        StartCoroutine(CheckOverflowIE(act));
    }

    /// <summary>
    /// Stores used slots, overflow flag, layer count and cost from the response before the
    /// callback, which OnEnable relies on to size the boards.
    /// </summary>
    public IEnumerator CheckOverflowIE(Action act)
    {
        CheckIfFridgeOverflowRequest request = new CheckIfFridgeOverflowRequest();

        IEnumerator<CheckIfFridgeOverflowResponse> response = BearClient.POSTAsync<CheckIfFridgeOverflowRequest, CheckIfFridgeOverflowResponse>(request);


        ToolFunction.LoadingPaw_Open();
        yield return response;
        ToolFunction.LoadingPaw_Close();

        SlotNum = response.Current.UsedSlot;
        IsOverflow = response.Current.IsOverflow;
        BoardCount = response.Current.FridgeLayer;
        BoardCost = response.Current.NextLayerCost;

        if(act != null)
        {
            act();
        }
    }

    public void OnDisable()
    {
        UnitySingleton<PlayerData>.Instance.ClearDelegateSpace();
    }

    /// <summary>
    /// Inspector-assigned scene objects and prefabs used by the screen, reached through the Items
    /// field.
    /// </summary>
    [System.Serializable]
    public struct SortingItems
    {
        [Tooltip("用以集中放置冰箱層板")]
        [Header("滑條母物件")]
        public GameObject BoardCollection;
        [Tooltip("用以集中放置冰箱層板")]
        public GameObject MenuCollection;
        [Tooltip("未被分類的物品擺放處")]
        public GameObject Uncategory;
        public SetPanel_FoodIngredientInfo InfoPanel;
        [Tooltip("擴展按鈕")]
        public GameObject ExtendButton;
        [Tooltip("返回按鈕")]
        public GameObject BackButton;

        public GameObject MenuPanel;

        [Space(5)]
        [Header("預製物")]
        [Tooltip("層板預製物")]
        public GameObject Prefab_Board;
        [Tooltip("原料預製物")]
        public GameObject Prefab_Ingredient;
        [Tooltip("食譜預製物")]
        public GameObject Prefab_MenuIngredient;
        [Tooltip("國家Toggle預製物")]
        public GameObject Prefab_CountryButton;

        [Tooltip("食譜滑動面板")]
        public GameObject Scroll_Menu;
        [Tooltip("原料滑動面板")]
        public GameObject Scroll_Ingredient;
        [Tooltip("放置國家按鈕的集合")]
        public GameObject CountryCollection;
        [Tooltip("放置分類按鈕的集合")]
        public GameObject TypeCollection;

        public Toggle SellToggle;
        public Button SellButton;

        public LoopVerticalScrollRect IngredientScrollRect;
        public LoopVerticalScrollRect MenuScrollRect;

    }

}
