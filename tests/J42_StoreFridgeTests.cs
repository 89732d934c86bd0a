/*
 * Builds the Home scene's store, purchase panel, diamond shop, tutorial masks, fridge and recipe
 * notepad from bare GameObjects and checks them against scripted server answers. Each Build helper
 * wires the serialized fields the controller reads and registers the prefabs it clones with
 * Host.RegisterAsset. It keeps the root inactive until the wiring is done, then opens it through
 * OpenStore, UIManager.UI_Open or plain activation. Answer sets a server reply by request name
 * before the panel asks for it, and Sent returns the bodies sent under a name. Each test therefore
 * checks both what the panel shows and what, if anything, went to the server.
 */
using Assets.Resource.Common.Script.DataAccess.AD_Log;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class J42_StoreFridgeTests : GameTest
{
    // ---------- shared scene pieces ----------

    static TextMeshProUGUI Tmp(string name, Transform parent)
    {
        // Adds a TextMeshProUGUI child named name under parent.
        return Add<TextMeshProUGUI>(name, parent);
    }

    static List<Image> Images(string name, Transform parent, int count)
    {
        // Creates count images named name0, name1 and so on under parent, returned in that order.
        return Enumerable.Range(0, count).Select(i => Add<Image>(name + i, parent)).ToList();
    }

    static List<Sprite> Sprites(int count)
    {
        // Returns count blank sprites.
        return Enumerable.Range(0, count).Select(_ => new Sprite()).ToList();
    }

    /// <summary>
    /// Fills the fields every StoreInfo kind shares, including five star backgrounds and five
    /// stars. It returns the same object so the caller can go on to set the fields of its own kind.
    /// </summary>
    static T Info<T>(T info, Transform parent) where T : StoreInfoPanel.StoreInfo
    {
        info.ItemName = Tmp("Name", parent);
        info.StarBGImageList = Images("StarBG", parent, 5);
        info.StarImageList = Images("Star", parent, 5);
        info.DiamondPriceText = Tmp("Diamond", parent);
        info.MoneyPriceText = Tmp("Money", parent);
        return info;
    }

    // The vending machine canvas as the Home scene holds it (inactive until CreateStore opens it).
    static StoreController BuildStore()
    {
        Add<UIManager>("UIManager");
        var store = Make("Canvas_Store");
        // The canvas stays off while it is wired, so StoreController's start-up runs only after
        // every field below is set.
        store.SetActive(false);
        var sc = store.AddComponent<StoreController>();
        Transform t = store.transform;

        var item = Make("ItemStore");
        var si = item.AddComponent<StoreItem>();
        // The shelf item gets five type sprites and five star images, enough for one sprite per
        // category and a five-star level.
        si.Main = new StoreItem.MainComponent
        {
            ItemTypeImage = Add<Image>("Type", item.transform),
            ItemTypeList = Sprites(5),
            ItemNameText = Tmp("Name", item.transform),
            StarBGImageList = Images("StarBG", item.transform, 5),
            StarImageList = Images("Star", item.transform, 5),
            ItemImage = Add<Image>("Image", item.transform),
            DiamondPriceText = Tmp("Diamond", item.transform),
            MoneyPriceText = Tmp("Money", item.transform),
            ItemStatusText = Tmp("Status", item.transform),
            LockSpriteObj = Make("Lock", item.transform),
            ItemBtn = Make("Button", item.transform),
        };
        // The item is registered as Store/ItemStore. Each shelf holds one clone per item, which
        // the recipe count check relies on.
        Host.RegisterAsset("Store/ItemStore", item);

        var infoRoot = Make("InfoPanel", t);
        var info = infoRoot.AddComponent<StoreInfoPanel>();
        // Five info objects and two detail objects sit directly under the info panel.
        info.InfoObjArray = Enumerable.Range(0, 5).Select(i => Make("Info" + i, infoRoot.transform)).ToArray();
        info.InfoDetailObjArray = Enumerable.Range(0, 2).Select(i => Make("Detail" + i, infoRoot.transform)).ToArray();
        // Info returns the same RecipeInfo object, so the sell price texts can be added to it
        // here.
        var recipe = Info(new StoreInfoPanel.RecipeInfo(), Make("Recipe", infoRoot.transform).transform);
        recipe.CurrentSellPriceText = Tmp("Sell", infoRoot.transform);
        recipe.NextSellPriceText = Tmp("NextSell", infoRoot.transform);
        info.RecipeInfoObj = recipe;
        var kitchenware = Info(new StoreInfoPanel.KitchenwareInfo(), Make("Kitchenware", infoRoot.transform).transform);
        kitchenware.SubEffetTypeImage = Add<Image>("SubType", infoRoot.transform);
        kitchenware.SubEffetTypeSpriteArray = Sprites(2).ToArray();
        kitchenware.CurrentSubEffetText = Tmp("Sub", infoRoot.transform);
        kitchenware.NextSubEffetText = Tmp("NextSub", infoRoot.transform);
        kitchenware.CurrentSubFixPriceText = Tmp("Fix", infoRoot.transform);
        kitchenware.NextSubFixPriceText = Tmp("NextFix", infoRoot.transform);
        info.KitchenwareInfoObj = kitchenware;
        info.DecorationInfoObj = Info(new StoreInfoPanel.DecorationInfo(), Make("Decoration", infoRoot.transform).transform);

        // One scroll panel per store category, five in all, each a 3-column grid of 300 by 400
        // cells. The tests index them by StoreItemCategory: 0 for recipes, 1 for kitchenware and 2
        // for decorations.
        sc.ScrollPanelArray = Enumerable.Range(0, 5).Select(i =>
        {
            var panel = Make("ScrollPanel" + i, t);
            panel.AddComponent<Image>();
            var grid = panel.AddComponent<GridLayoutGroup>();
            grid.cellSize = new Vector2(300, 400);
            grid.constraintCount = 3;
            panel.AddComponent<AdjustScrollPanel>();
            return panel;
        }).ToArray();
        sc.StoreUICanvasObj = Make("StoreUI", t);
        sc.StoreVMGlassObj = Make("Glass", t);
        sc.StoreUIPanel = Make("BlockPanel", t);
        sc.TransactionPanel = Make("TransactionPanel", t);
        sc.BuyAreaPos = Make("BuyArea", t).GetComponent<RectTransform>();
        sc.BuyAreaPos.anchoredPosition = new Vector2(0, -600);
        sc.TransactBtnAni = Add<Animator>("TransactButton", t);
        sc.VendingMachineInfoAni = new[] { Add<Animator>("InfoScreen", t) };
        sc.VMGlassesAni = sc.StoreVMGlassObj.AddComponent<Animator>();
        sc.VMFallingAreaAni = Add<Animator>("FallingArea", t);
        sc.ScrollPanelGroupAni = Add<Animator>("ScrollGroup", t);
        sc.ItemStore = item;
        sc.ItemSelectObj = Make("Select", t);
        sc.StoreInfoPanel = info;
        sc.VendingMachineInfoItemImage = Add<Image>("InfoItemImage", t);
        sc.ResultInfoText = Tmp("ResultInfo", sc.TransactionPanel.transform);
        sc.Store_AD_Log = Add<AD_Log>("AD_Log", t);
        sc.TestSpriteList = Sprites(5);
        sc.BtnPrevious = Make("Previous", t);
        sc.BtnNext = Make("Next", t);
        return sc;
    }

    // Taps a shelf item as its button does.
    static StoreItem Tap(StoreController sc, int category, int index)
    {
        // The index counts children of that category's scroll panel, in the order the store filled
        // it. The three calls then run on the chosen item one after another.
        var item = sc.ScrollPanelArray[category].transform.GetChild(index).GetComponent<StoreItem>();
        item.SendItemToController(item.gameObject);
        item.GetSelectStatus();
        item.SendItemData();
        return item;
    }

    static string Text(string key)
    {
        // Expected messages are read from GameTextList by key, so the assertions follow whatever
        // text the data holds.
        return GameData.GameTextList[key].Text;
    }

    // ---------- J42 store ----------

    [Fact]
    public void J42_StoreUpgradesTheChosenRecipeOnTheServer()
    {
        var sc = BuildStore();
        // OpenStore on a CreateStore activates the store canvas, and one frame lets it fill its
        // shelves.
        Add<CreateStore>("StoreButton").OpenStore(sc.gameObject);
        Host.Frame();

        var shelf = sc.ScrollPanelArray[(int)StoreItemCategory.Recipe].transform;
        // The recipe shelf holds exactly one item per recipe in the player's Data_Recipe.
        Assert.Equal(UnitySingleton<PlayerData>.Instance.Data_Recipe.Count, shelf.childCount);
        var hamburger = Tap(sc, 0, 0);
        Assert.Equal("Hamburger", sc.StoreInfoPanel.RecipeInfoObj.ItemName.text);
        // Hamburger starts at star level 1. After DecideTransaction and 3 seconds, both the shelf
        // item and the info panel read 2.
        Assert.Equal(1, hamburger.Main.StarLV);

        sc.DecideTransaction();
        Host.Run(3f);

        // Exactly one UpgradeRecipe request is sent, and it names Hamburger.
        Assert.Contains("\"RecipeID\":\"Hamburger\"", Assert.Single(Sent("UpgradeRecipe")));
        Assert.Equal(2, hamburger.Main.StarLV);
        Assert.Equal(2, sc.StoreInfoPanel.RecipeInfoObj.StarLV);
        Assert.True(sc.TransactionPanel.activeSelf);
        // The transaction panel stays open and shows the purchase-result text.
        Assert.Equal(Text("TM_PurchaseResult"), sc.ResultInfoText.text);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J42_KitchenwareUpgradeIsRefusedWhenCashIsShort()
    {
        // The scripted balance is 100 money and no diamonds, which the knife upgrade must not go
        // through with.
        Answer("GetPlayerData", "{\"Diamond\": 0, \"Money\": 100}");
        var sc = BuildStore();
        Add<CreateStore>("StoreButton").OpenStore(sc.gameObject);
        Host.Frame();
        // The store switches to the kitchenware shelf before item 0 there is tapped.
        sc.SetStoreItemData((int)StoreItemCategory.Kitchenware);
        var knife = Tap(sc, 1, 0);
        Assert.Equal("Knife", sc.StoreInfoPanel.KitchenwareInfoObj.ItemName.text);

        sc.DecideTransaction();
        Host.Run(1f);

        // No request is sent, the cash message is shown, and the knife stays at level 1.
        Assert.Empty(Sent("UpgradeKitchenware"));
        Assert.Equal(Text("TM_CashNotEnough"), sc.ResultInfoText.text);
        Assert.Equal(1, knife.Main.StarLV);
    }

    // slips D.3: a press on a category without a transaction must not lock the machine.
    [Fact]
    public void J42_APressOnADecorationDoesNotLockTheMachine()
    {
        var sc = BuildStore();
        // One upgradable decoration is set before opening, so the decoration shelf has an item at
        // index 0 to tap.
        sc.ResultDecoration = new List<DecorationItemDataModel>
        {
            new DecorationItemDataModel { ItemType = StoreItemCategory.Decoration, ItemName = "Lamp", StoreItemStatus = StoreItemStatus.CanBeUpgraded }
        };
        Add<CreateStore>("StoreButton").OpenStore(sc.gameObject);
        Host.Frame();

        sc.SetStoreItemData((int)StoreItemCategory.Decoration);
        Tap(sc, 2, 0);
        // Deciding on the decoration sends nothing. The recipe purchase that follows must still be
        // accepted.
        sc.DecideTransaction();
        Host.Run(1f);

        sc.SetStoreItemData((int)StoreItemCategory.Recipe);
        Tap(sc, 0, 1);
        sc.DecideTransaction();
        Host.Run(3f);

        // Item 1 of the recipe shelf is BeefNoodle, and exactly one upgrade request names it.
        Assert.Contains("\"RecipeID\":\"BeefNoodle\"", Assert.Single(Sent("UpgradeRecipe")));
    }

    // ---------- J43 VIP meal and tea shop ----------

    static PurchaseController BuildPurchase(PurchaseCategory category)
    {
        Add<UIManager>("UIManager");
        var go = Make("Canvas_Purchase");
        go.SetActive(false);
        var pc = go.AddComponent<PurchaseController>();
        Transform t = go.transform;
        // The category decides which of the two roots, VIPMeal or Tea, the tests read texts from.
        pc.Main = new PurchaseController.MainComponent
        {
            PurchaseCategory = category,
            MainObjArray = new[] { Make("VIPMeal", t), Make("Tea", t) },
            InfoPanelObj = Make("InfoPanel", t),
            ResultInfoText = Tmp("ResultInfo", t),
            VIPMeal = new PurchaseController.VIPMealComponent
            {
                VipLVText = Tmp("VipLV", t),
                VipAmountText = Tmp("VipAmount", t),
                DiamondUpgradeText = Tmp("DiamondUpgrade", t),
                MoneyUpgradeText = Tmp("MoneyUpgrade", t),
                DiamondBuyText = Tmp("DiamondBuy", t),
                MoneyBuyText = Tmp("MoneyBuy", t),
                VipNextLvEffectText = Tmp("NextEffect", t),
                SellPriceHintObj = Make("SellPriceHint", t),
            },
            Tea = new PurchaseController.TeaComponent
            {
                TeaLVText = Tmp("TeaLV", t),
                DiamondUpgradeText = Tmp("TeaDiamondUpgrade", t),
                MoneyUpgradeText = Tmp("TeaMoneyUpgrade", t),
                NameText = Tmp("TeaName", t),
                WattingTimeText = Tmp("TeaTime", t),
            },
        };
        // The info panel starts closed, so a later open state shows that the panel reported a
        // failure.
        pc.Main.InfoPanelObj.SetActive(false);
        // UI_Open opens the panel. The assertions right after it read texts with no frame run in
        // between, so those texts are filled during opening.
        UIManager.instance.UI_Open(go);
        return pc;
    }

    [Fact]
    public void J43_VIPMealBoughtWithMoneyRaisesTheStock()
    {
        var pc = BuildPurchase(PurchaseCategory.VIPMeal);
        // With the default player data the stock shows "x 3".
        Assert.Equal("x 3", pc.Main.VIPMeal.VipAmountText.text);

        // Pay type 1 is money, as the VIPMealPayType field of the request and the money hint in
        // the short-cash test show.
        pc.BuyItem(1);

        Assert.Contains("\"VIPMealPayType\":1", Assert.Single(Sent("BuyVIPMeal")));
        // The stock goes from 3 to 4 in PlayerData and on the label, and the info panel stays
        // closed on success.
        Assert.Equal(4, (int)UnitySingleton<PlayerData>.Instance.VIPData.VIP_Amount);
        Assert.Equal("x 4", pc.Main.VIPMeal.VipAmountText.text);
        Assert.False(pc.Main.InfoPanelObj.activeSelf);
    }

    [Fact]
    public void J43_TeaUpgradedWithDiamonds()
    {
        var pc = BuildPurchase(PurchaseCategory.Tea);
        Assert.Equal("Lv 1", pc.Main.Tea.TeaLVText.text);

        // Pay type 2 is diamonds. The tea goes from Lv 1 to Lv 2 and takes the level 2 name.
        pc.UpgradeItem(2);

        Assert.Contains("\"UpgradePayType\":2", Assert.Single(Sent("UpgradeTea")));
        Assert.Equal("Lv 2", pc.Main.Tea.TeaLVText.text);
        Assert.Equal("Oolong Tea", pc.Main.Tea.NameText.text);
    }

    [Theory]
    [InlineData(1, "TM_MoneyNotEnough")]
    [InlineData(2, "TM_DiamondNotEnough")]
    public void J43_ShortCashShowsTheHintAndSendsNothing(int payType, string hint)
    {
        // With zero of both, either pay type fails before any request: 1 shows the money hint and
        // 2 the diamond hint, and the info panel opens to show it.
        Answer("GetPlayerData", "{\"Diamond\": 0, \"Money\": 0}");
        var pc = BuildPurchase(PurchaseCategory.VIPMeal);
        pc.UpgradeItem(payType);

        Assert.Empty(Sent("UpgradeVIPMeal"));
        Assert.True(pc.Main.InfoPanelObj.activeSelf);
        Assert.Equal(Text(hint), pc.Main.ResultInfoText.text);
    }

    // ---------- J44 buy diamonds ----------

    static PurchaseManager BuildDiamondShop()
    {
        Add<UIManager>("UIManager");
        // The shop is activated only after BuyTipsPanel and BuyTips are set. One frame runs so
        // PurchaseManager has started before any click.
        var go = Make("DiamondShop");
        go.SetActive(false);
        var pm = go.AddComponent<PurchaseManager>();
        pm.BuyTipsPanel = Make("BuyTipsPanel", go.transform);
        pm.BuyTipsPanel.SetActive(false);
        pm.BuyTips = Tmp("BuyTips", pm.BuyTipsPanel.transform);
        go.SetActive(true);
        Host.Frame();
        return pm;
    }

    static string HintContent()
    {
        // Returns the Content text of the last hint frame, or null when no hint frame exists.
        return LastHintFrame()?.transform.Find("Content").GetComponent<Text>().text;
    }

    [Fact]
    public void J44_UnpaidPurchaseShowsTheFailureHintAndCreditsNothing()
    {
        var pm = BuildDiamondShop();

        // No paid purchase was arranged, so the click ends with the failure hint, no
        // AddPlayerDiamond request and the tips panel still off.
        pm.OnPurchaseClicked("oblevia.chefbear.90nt");

        Assert.Equal(Text("TM_BuyFail"), HintContent());
        Assert.Empty(Sent("AddPlayerDiamond"));
        Assert.False(pm.BuyTipsPanel.activeSelf);
    }

    [Fact]
    public void J44_PaidPurchaseSendsTheReceiptAndShowsTheDiamonds()
    {
        var pm = BuildDiamondShop();
        // Marks the next purchase as paid, so the click completes with a transaction id.
        UnityPurchasing.PayNextPurchaseForTest();

        pm.OnPurchaseClicked("oblevia.chefbear.90nt");

        string body = Assert.Single(Sent("AddPlayerDiamond"));
        Assert.Contains("\"ProductID\":\"oblevia.chefbear.90nt\"", body);
        // The body carries both the product id and the transaction id TEST-TRANSACTION-1.
        Assert.Contains("TEST-TRANSACTION-1", body);
        Assert.True(pm.BuyTipsPanel.activeSelf);
        // The tips panel shows the exact credited text, which names 60 diamonds, and no hint frame
        // appears.
        Assert.Equal("本次購買共獲得60鑽石", pm.BuyTips.text);
        Assert.Null(HintContent());
    }

    // ---------- J45 store tutorial overlay ----------

    static Color Pixel(TextureMask mask, int x, int y)
    {
        // Reads the mask's private texture field. GetPixels returns rows bottom to top, so (x, y)
        // is index x + y * width; for example, (50, 50) in a 200-wide texture is 10050.
        var texture = Get<Texture2D>(mask, "texture");
        return texture.GetPixels()[x + y * texture.width];
    }

    [Fact]
    public void J45_TutorialMaskCutsOutEachStepAndATapAdvances()
    {
        // isTutorial is static. It is set before the run and set again at the end, because the
        // last tutorial step clears it.
        StoreController.isTutorial = true;
        var go = Make("StoreTutorial");
        // A 200 by 100 area holds two 40 by 20 cut-outs, one at x 50 and one at x 150.
        go.GetComponent<RectTransform>().sizeDelta = new Vector2(200, 100);
        var tutorial = go.AddComponent<StoreTutorialManager>();
        tutorial.aryRect = new[] { new Rect(50, 50, 40, 20), new Rect(150, 50, 40, 20) };
        tutorial.toturialTipContent = new[] { "Pick a recipe", "Press to buy" };
        tutorial.tutorialTipText = Tmp("Tip", go.transform);
        Host.Frame();

        Assert.Equal("Pick a recipe", tutorial.tutorialTipText.text);
        // The first step cuts out only the first rectangle: (50, 50) has the mask colour and (150,
        // 50) the background.
        Assert.Equal(tutorial.colorMask, Pixel(tutorial, 50, 50));
        Assert.Equal(tutorial.colorBackground, Pixel(tutorial, 150, 50));

        // Each pointer-down moves on one step. The tip text changes and the cut-out moves to the
        // second rectangle, while the flag stays set.
        tutorial.OnPointerDown(new PointerEventData());
        Assert.Equal("Press to buy", tutorial.tutorialTipText.text);
        Assert.Equal(tutorial.colorBackground, Pixel(tutorial, 50, 50));
        Assert.Equal(tutorial.colorMask, Pixel(tutorial, 150, 50));
        Assert.True(StoreController.isTutorial);

        // A tap past the last step turns the object off and clears the static flag.
        tutorial.OnPointerDown(new PointerEventData());
        Assert.False(go.activeSelf);
        Assert.False(StoreController.isTutorial);
        StoreController.isTutorial = true;
    }

    // The plain mask clears the whole rectangle; the circle and the rounded one leave its corners covered.
    [Theory]
    [InlineData(typeof(TextureMask), true)]
    [InlineData(typeof(TextureMask_Circle), false)]
    [InlineData(typeof(TextureMask_RoundedRectangle), false)]
    public void J45_MaskVariantsShapeTheCutOut(Type type, bool cornerCleared)
    {
        var go = Make("Mask");
        go.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
        // The object is off while the type and shape are set, so the mask draws with them when it
        // is activated.
        go.SetActive(false);
        var mask = (TextureMask)go.AddComponent(type);
        // The assertions read the rectangle as centred on (50, 50), so its edges are at x 30 and
        // 70 and y 40 and 60. (32, 50) is just inside the left edge, and (30, 40) is its
        // lower-left corner, which only the plain mask clears.
        mask.aryRect = new[] { new Rect(50, 50, 40, 20) };
        if (mask is TextureMask_RoundedRectangle rounded)
        {
            // Corner radius 5, set only on the rounded variant.
            rounded.rounded = 5;
        }
        go.SetActive(true);
        Host.Frame();

        Assert.Equal(mask.colorMask, Pixel(mask, 50, 50));
        Assert.Equal(mask.colorMask, Pixel(mask, 32, 50));
        Assert.Equal(mask.colorBackground, Pixel(mask, 10, 10));
        Assert.Equal(cornerCleared ? mask.colorMask : mask.colorBackground, Pixel(mask, 30, 40));
        // The Image's sprite must use the very texture object the mask draws into, not a copy.
        Assert.Same(Get<Texture2D>(mask, "texture"), Get<Texture2D>(go.GetComponent<Image>().sprite, "texture"));
    }

    // ---------- J46 fridge ----------

    const string FridgeStock = "{\"IngredientList\": [{\"IngredientID\": \"Bread\", \"Qty\": 120}, {\"IngredientID\": \"Beef\", \"Qty\": 30}, "
        + "{\"IngredientID\": \"Rice\", \"Qty\": 10}, {\"IngredientID\": \"Lettuce\", \"Qty\": 5}]}";

    // The fridge answers for a player with five stacks on two shelves.
    static void SetFridgeAnswers()
    {
        // The stock has four ingredients: Bread 120, Beef 30, Rice 10 and Lettuce 5.
        Answer("GetIngredientData", FridgeStock);
        // The answer gives five used slots on two shelves and 1000 as the cost of a third.
        Answer("CheckIfFridgeOverflow", "{\"UsedSlot\": 5, \"IsOverflow\": false, \"FridgeLayer\": 2, \"NextLayerCost\": 1000}");
        // The sell answer is the stock without Beef, which the sell test then expects on the
        // shelves.
        Answer("SellPlayerIngredient", "{\"IngredientList\": [{\"IngredientID\": \"Bread\", \"Qty\": 120}, "
            + "{\"IngredientID\": \"Rice\", \"Qty\": 10}, {\"IngredientID\": \"Lettuce\", \"Qty\": 5}]}");
    }

    static GameObject ToggleCollection(string name, Transform parent)
    {
        // Returns a parent with a ToggleGroup, used for both the country and the type toggles.
        var go = Make(name, parent);
        go.AddComponent<ToggleGroup>();
        return go;
    }

    // The fridge panel of the Home scene ("Info_Refrigerator"), opened by activating it.
    static RefrigeratorSortting BuildFridge()
    {
        Add<UIManager>("UIManager");
        var root = Make("Info_Refrigerator");
        root.SetActive(false);
        // Both fridge components sit on the root. The tab test reads RefrigeratorController back
        // with GetComponent.
        var sort = root.AddComponent<RefrigeratorSortting>();
        var control = root.AddComponent<RefrigeratorController>();
        Transform t = root.transform;

        var board = Make("Board");
        board.AddComponent<GridLayoutGroup>();
        // Each prefab below is registered under its Refrigerator/ path before the root is
        // activated.
        Host.RegisterAsset("Refrigerator/Board", board);

        var stack = Make("Ingredient");
        var icon = Make("Icon", stack.transform);
        icon.AddComponent<Image>();
        var ib = icon.AddComponent<IngredientButton>();
        ib.CountText = Tmp("Count", icon.transform);
        ib.NameText = Tmp("Name", icon.transform);
        ib.ItemAnimator = icon.AddComponent<Animator>();
        Host.RegisterAsset("Refrigerator/Ingredient", stack);

        var menu = Make("Menu");
        var mib = menu.AddComponent<MenuIngredientButton>();
        mib.TM = Tmp("Count", menu.transform);
        mib.CurrentImage = Add<Image>("Image", menu.transform);
        Host.RegisterAsset("Refrigerator/Menu", menu);

        var category = Make("Category");
        category.AddComponent<Image>();
        category.AddComponent<Toggle>();
        category.AddComponent<RefrigeratorCategoryButton>();
        Host.RegisterAsset("Refrigerator/Category", category);

        var extend = Make("Extend");
        extend.AddComponent<Button>();
        // The extend button carries a cost text, which the expansion test reads as 1000 and then
        // 2000.
        extend.AddComponent<RefrigeratorButtonFunctions>().Text = Tmp("Cost", extend.transform);
        Host.RegisterAsset("Refrigerator/Extend", extend);

        var row = Make("NeedRow");
        var need = row.AddComponent<IngredientNeedInfo>();
        need.IngredientImage = Add<Image>("Image", row.transform);
        need.Have = Tmp("Have", row.transform);
        need.Need = Tmp("Need", row.transform);
        need.RedFrame = Make("RedFrame", row.transform);
        need.Name = Add<ScrollText>("Name", row.transform);
        need.Name.TextPro = Tmp("Text", need.Name.transform);
        need.Name.ScrollBar = Add<Scrollbar>("Bar", need.Name.transform);
        need.Name.TextLimit = 20;
        Host.RegisterAsset("Refrigerator/NeedRow", row);

        var infoPanel = Add<SetPanel_FoodIngredientInfo>("InfoPanel", t);
        // The info panel clones this need row once per ingredient of a recipe.
        infoPanel.Prefab_IngredientNeedInfo = row;

        var back = Make("BackButton", t);
        back.AddComponent<Button>();
        back.AddComponent<RefrigeratorButtonFunctions>();

        sort.Items = new RefrigeratorSortting.SortingItems
        {
            BoardCollection = Make("Boards", t),
            MenuCollection = Make("MenuBoards", t),
            Uncategory = Make("Uncategory", t),
            InfoPanel = infoPanel,
            ExtendButton = extend,
            BackButton = back,
            Prefab_Board = board,
            Prefab_Ingredient = stack,
            Prefab_MenuIngredient = menu,
            Prefab_CountryButton = category,
            Scroll_Menu = Make("Scroll_Menu", t),
            Scroll_Ingredient = Make("Scroll_Ingredient", t),
            CountryCollection = ToggleCollection("Countries", t),
            TypeCollection = ToggleCollection("Types", t),
            SellToggle = Add<Toggle>("SellToggle", t),
            SellButton = Add<Button>("SellButton", t),
            IngredientScrollRect = Add<LoopVerticalScrollRect>("IngredientScroll", t),
            MenuScrollRect = Add<LoopVerticalScrollRect>("MenuScroll", t),
        };
        // Each loop scroll rect gets a Content child as its content.
        sort.Items.IngredientScrollRect.content = Make("Content", sort.Items.IngredientScrollRect.transform).GetComponent<RectTransform>();
        sort.Items.MenuScrollRect.content = Make("Content", sort.Items.MenuScrollRect.transform).GetComponent<RectTransform>();
        sort.BackBTN = Make("BackBTN", t);

        // The controller's type and country panels are the same two toggle collections the sorter
        // uses.
        control.Panel_Type = sort.Items.TypeCollection;
        control.Panel_Country = sort.Items.CountryCollection;
        control.Button_Type = Add<Button>("TypeTab", t);
        control.Button_Type.gameObject.AddComponent<Image>();
        control.Button_Country = Add<Button>("CountryTab", t);
        control.Button_Country.gameObject.AddComponent<Image>();
        // Two blank sprites; the tab test compares the tab images against them by reference.
        control.Items = new RefrigeratorController.PrepareItemForRefrigerator { Sprite_CurrentCategory = new Sprite(), Sprite_UnpressedCategory = new Sprite() };

        // The answers are set before activation, because opening the panel asks for them. Three
        // frames then let those requests complete.
        SetFridgeAnswers();
        root.SetActive(true);
        Host.Frames(3);
        return sort;
    }

    static List<IngredientButton> OnShelves(RefrigeratorSortting sort)
    {
        // Collects the buttons in board order and then child order, across every shelf.
        return sort.BoardList.SelectMany(b => b.GetComponentsInChildren<IngredientButton>()).ToList();
    }

    [Fact]
    public void J46_FridgeShowsStacksFiltersByTypeAndSellsTheChosenOnes()
    {
        var sort = BuildFridge();

        Assert.Equal(2, sort.BoardList.Count);
        // Bread's 120 is split into a stack of 99 and one of 21, so four ingredients make five
        // stacks on two shelves.
        Assert.Equal(new[] { "Bread:99", "Bread:21", "Beef:30", "Rice:10", "Lettuce:5" },
            OnShelves(sort).Select(b => b.ID + ":" + b.Count));
        // Each type is listed once, though Bread and Rice are both grains.
        Assert.Equal(new[] { "Grains", "Meat", "Vegetables" }, sort.TypeList);

        // Turning the Grains toggle on filters the shelves to the two Bread stacks and Rice.
        sort.TypeToggleObjs[sort.TypeList.IndexOf("Grains")].GetComponent<Toggle>().isOn = true;
        Assert.Equal(new[] { "Bread", "Bread", "Rice" }, OnShelves(sort).Select(b => b.ID));

        // The back button clears the filter, and all five stacks return.
        sort.Items.BackButton.GetComponent<RefrigeratorButtonFunctions>().Func_ButtonBack();
        Assert.Equal(5, OnShelves(sort).Count);

        var beef = OnShelves(sort).Single(b => b.ID == "Beef");
        beef.Press();
        // Pressing the Beef stack shows the sell button.
        Assert.True(sort.Items.SellButton.gameObject.activeSelf);
        sort.SellIngredient();
        // Selling asks for confirmation first; pressing Yes on the hint frame sends the request.
        LastHintFrame().transform.Find("Yes").GetComponent<Button>().onClick.Invoke();
        Host.Frames(2);

        string body = Assert.Single(Sent("SellPlayerIngredient"));
        // Ids and quantities go as parallel lists, Beef with its 30. The shelves are then rebuilt
        // from the answer.
        Assert.Contains("\"SellIngredientIDList\":[\"Beef\"]", body);
        Assert.Contains("\"SellQtyList\":[30]", body);
        Assert.Equal(new[] { "Bread", "Bread", "Rice", "Lettuce" }, OnShelves(sort).Select(b => b.ID));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J46_ExpandingAddsAShelfAfterTheServerAgrees()
    {
        var sort = BuildFridge();
        // The extend button sits among the boards as ExtendBTN and shows the 1000 from the
        // overflow answer.
        var extend = sort.Items.BoardCollection.transform.Find("ExtendBTN");
        Assert.Equal("1000", extend.GetComponent<RefrigeratorButtonFunctions>().Text.text);

        extend.GetComponent<Button>().onClick.Invoke();
        // Yes on the hint frame confirms the expansion.
        LastHintFrame().transform.Find("Yes").GetComponent<Button>().onClick.Invoke();
        Host.Frames(2);

        Assert.Single(Sent("ExpandPlayerFridgeLayer"));
        // After the server agrees, a third shelf appears and the next expansion shows 2000, while
        // the five stacks stay as they were.
        Assert.Equal(3, sort.BoardList.Count);
        Assert.Equal("2000", sort.Items.BoardCollection.transform.Find("ExtendBTN").GetComponent<RefrigeratorButtonFunctions>().Text.text);
        Assert.Equal(5, OnShelves(sort).Count);
    }

    [Fact]
    public void J46_ARecipeShowsWhatItNeedsAndWhatIsInStock()
    {
        var sort = BuildFridge();
        // Menu mode shows every country toggle.
        sort.SetMode_MenuIngredientMode();
        Assert.True(sort.CountryToggleObjs.All(c => c.activeSelf));

        var hamburger = sort.StockMenuIngredient.Single(m => m.CurrentMenuIngridient.FoodMenuItemID == "Hamburger");
        Assert.Equal("x0", hamburger.TM.text);
        // Opening the recipe fills the info panel with one need row per ingredient, in the
        // recipe's order.
        hamburger.SortRefrigerate();

        var rows = sort.Items.InfoPanel.GetComponentsInChildren<IngredientNeedInfo>();
        // Each row reads name, stock and need, such as Bread 120/1. Tomato is not in stock, so it
        // shows 0/1 and only its row gets the red frame.
        Assert.Equal(new[] { "Bread 120/1", "Beef 30/1", "Lettuce 5/1", "Tomato 0/1" },
            rows.Select(r => r.Name.TextDetail + " " + r.Have.text + "/" + r.Need.text));
        Assert.True(rows[3].RedFrame.activeSelf);
        Assert.False(rows[0].RedFrame.activeSelf);
    }

    // slips D.1 and D.2: the fridge opens on ingredients with the type tab current, and going back in
    // ingredient mode keeps the country buttons hidden.
    [Fact]
    public void J46_IngredientModeKeepsTheCountryButtonsHidden()
    {
        var sort = BuildFridge();
        var control = sort.GetComponent<RefrigeratorController>();
        // The type tab is current: it is not interactable and shows the current sprite, the
        // country tab shows the unpressed sprite, and only the type panel is active.
        Assert.False(control.Button_Type.interactable);
        Assert.Same(control.Items.Sprite_CurrentCategory, control.Button_Type.image.sprite);
        Assert.Same(control.Items.Sprite_UnpressedCategory, control.Button_Country.image.sprite);
        Assert.True(control.Panel_Type.activeSelf);
        Assert.False(control.Panel_Country.activeSelf);

        sort.TypeToggleObjs[0].GetComponent<Toggle>().isOn = true;
        sort.BackButtonAction();

        // The layout is still ingredient mode after going back.
        Assert.Equal(LayoutMode_Rifrigerator.IngredientMode, sort.LayoutMode);
        Assert.All(sort.CountryToggleObjs, c => Assert.False(c.activeSelf));
        Assert.All(sort.TypeToggleObjs, c => Assert.True(c.activeSelf));
    }

    // A recipe answer without its list still ends the refresh and runs the queued callback.
    [Fact]
    public void J46_ARecipeRefreshWithoutAListStillRunsItsCallback()
    {
        // The answer is an empty object, with no recipe list in it.
        Answer("GetRecipeData", "{}");
        bool ran = false;
        UnitySingleton<PlayerData>.Instance.RefreshRecipeDataAsync(() => ran = true);
        Host.Frames(2);
        Assert.True(ran);
        // TransportingMissionCount is back at 0, so the refresh counted as finished.
        Assert.Equal(0, UnitySingleton<PlayerData>.Instance.TransportingMissionCount);
    }

    // ---------- J47 recipe notepad ----------

    static GameObject Content(string name, Transform parent)
    {
        var go = Make(name, parent);
        go.AddComponent<Image>();
        // Three recipe items per row.
        go.AddComponent<GridLayoutGroup>().constraintCount = 3;
        go.AddComponent<AdjustScrollPanel>();
        return go;
    }

    static RecipeNotepadController BuildNotepad(NotepadCategory category)
    {
        var item = Make("ItemRecipe");
        var ri = item.AddComponent<MiniGameRecipeItem>();
        Transform it = item.transform;
        ri.Main = new MiniGameRecipeItem.MainComponent
        {
            FoodMenuText = Tmp("Name", it),
            FoodMenuSprite = Add<Image>("Food", it),
            SelectFrameSprite = Add<Image>("SelectFrame", it),
            InUseSprite = Add<Image>("InUse", it),
            RecipeBtn = Add<Button>("Button", it),
        };
        ri.Info = new MiniGameRecipeItem.InfoComponent
        {
            RecipeCountObj = Make("CountObj", it),
            RecipeCountText = Tmp("Count", it),
            RecipeDataObj = Make("DataObj", it),
            RecipeDataPriceText = Tmp("Price", it),
            RecipeDataSellTimeText = Tmp("SellTime", it),
        };
        Host.RegisterAsset("Notepad/ItemRecipe", item);

        var go = Make("RecipeNotepad");
        // The notepad stays inactive until its fields are set; it is activated only at the end of
        // the build.
        go.SetActive(false);
        var np = go.AddComponent<RecipeNotepadController>();
        Transform t = go.transform;
        np.ItemRecipePrefab = item;
        // There are five tabs, each with its own content, tip and amount text. The tests use tab 0
        // for BeefNoodle and BraisedPorkRice, tab 1 for FishAndChips and tab 2 for Sushi.
        np.Main = new RecipeNotepadController.MainComponent
        {
            NotepadCategory = category,
            RecipeContentArray = Enumerable.Range(0, 5).Select(i => Content("Content" + i, t)).ToArray(),
            CountryTipsArray = Enumerable.Range(0, 5).Select(i => Make("Tips" + i, t)).ToArray(),
            CountryRecipeAmountArray = Enumerable.Range(0, 5).Select(i => Tmp("Amount" + i, t)).ToArray(),
            ExitBtn = Add<Button>("Exit", t),
        };
        var confirm = Make("ConfirmPanel", t);
        confirm.SetActive(false);
        // Three food slots on the confirm panel, one per recipe kept, plus a blank sprite. Both
        // tips objects start hidden.
        np.ConfirmPanel = new RecipeNotepadController.ConfirmPanelComponent
        {
            PanelObj = confirm,
            FoodMenuSpriteArray = Images("Food", confirm.transform, 3).ToArray(),
            FoodMenuTextArray = Enumerable.Range(0, 3).Select(i => Tmp("FoodName" + i, confirm.transform)).ToArray(),
            NoneFoodSprite = new Sprite(),
            CancelBtn = Add<Button>("Cancel", confirm.transform),
            SaveBtn = Add<Button>("Save", confirm.transform),
            TipsSelectOneObj = Make("TipsOne", t),
            TipsSelectFullObj = Make("TipsFull", t),
            TipsSelectOneText = Tmp("TipsOneText", t),
            TipsSelectFullText = Tmp("TipsFullText", t),
        };
        np.ConfirmPanel.TipsSelectOneObj.SetActive(false);
        np.ConfirmPanel.TipsSelectFullObj.SetActive(false);
        go.SetActive(true);
        return np;
    }

    static MiniGameRecipeItem Recipe(RecipeNotepadController np, int tab, string id)
    {
        // Single requires the recipe to appear exactly once in that tab.
        return np.Main.RecipeContentArray[tab].GetComponentsInChildren<MiniGameRecipeItem>().Single(r => r.Main.RecipeID == id);
    }

    [Fact]
    public void J47_MiniGameNotepadKeepsThreeRecipesAndSavesThem()
    {
        var np = BuildNotepad(NotepadCategory.MiniGameRecipe);
        List<string> saved = null;
        // Captures the id list the notepad raises when it saves.
        np.OnRecipeNotepadChange += (sender, e) => saved = e.RecipeIDList;
        Host.Frames(2);

        // Tab 0 starts with two chosen recipes. Unchoosing BeefNoodle clears its frame and lowers
        // the count to 1.
        Assert.Equal("2", np.Main.CountryRecipeAmountArray[0].text);
        var beefNoodle = Recipe(np, 0, "BeefNoodle");
        Assert.True(beefNoodle.Main.SelectFrameSprite.enabled);
        beefNoodle.Main.RecipeBtn.onClick.Invoke();
        Assert.False(beefNoodle.Main.SelectFrameSprite.enabled);
        Assert.Equal("1", np.Main.CountryRecipeAmountArray[0].text);

        // SetRecipeItemData fills the given tab before its items are looked up.
        np.SetRecipeItemData(2);
        Recipe(np, 2, "Sushi").Main.RecipeBtn.onClick.Invoke();
        np.SetRecipeItemData(1);
        Recipe(np, 1, "FishAndChips").Main.RecipeBtn.onClick.Invoke();
        // With Sushi added, the three slots are full again, so FishAndChips is refused and the
        // full tip shows.
        Assert.True(np.ConfirmPanel.TipsSelectFullObj.activeSelf);
        Assert.False(Recipe(np, 1, "FishAndChips").Main.SelectFrameSprite.enabled);

        np.ExitRecipeNotepad();
        // The confirm panel lists display names, while the request and the event carry ids, such
        // as BraisedPorkRice for Braised Pork Rice.
        Assert.Equal(new[] { "Hamburger", "Braised Pork Rice", "Sushi" }, np.ConfirmPanel.FoodMenuTextArray.Select(x => x.text));
        np.SaveOrCancelChoice(true);

        Assert.Contains("\"RecipeIDs\":[\"Hamburger\",\"BraisedPorkRice\",\"Sushi\"]", Assert.Single(Sent("SetMiniGameRecipe")));
        Assert.Equal(new[] { "Hamburger", "BraisedPorkRice", "Sushi" }, saved);
        // Saving sends one SetMiniGameRecipe request and closes the notepad.
        Assert.False(np.gameObject.activeSelf);
    }

    [Fact]
    public void J47_RestaurantNotepadTakesOneRecipeAndNeedsOne()
    {
        var np = BuildNotepad(NotepadCategory.MyRestaurantRecipe);
        // BeefNoodle is the recipe the restaurant is using.
        np.InitRecipeNotepad(new List<string> { "BeefNoodle" });
        Host.Frame();

        np.ExitRecipeNotepad();
        // Exiting at this point shows the pick-one tip and leaves the confirm panel closed.
        Assert.True(np.ConfirmPanel.TipsSelectOneObj.activeSelf);
        Assert.False(np.ConfirmPanel.PanelObj.activeSelf);

        var inUse = Recipe(np, 0, "BeefNoodle");
        Assert.True(inUse.Main.InUseSprite.enabled);
        // Tapping BeefNoodle drops it and BraisedPorkRice takes the one slot, so Sushi is then
        // refused as full.
        inUse.Main.RecipeBtn.onClick.Invoke();
        Recipe(np, 0, "BraisedPorkRice").Main.RecipeBtn.onClick.Invoke();
        np.SetRecipeItemData(2);
        Recipe(np, 2, "Sushi").Main.RecipeBtn.onClick.Invoke();
        Assert.True(np.ConfirmPanel.TipsSelectFullObj.activeSelf);

        np.ExitRecipeNotepad();
        np.SaveOrCancelChoice(true);

        // Only BraisedPorkRice goes in the single SetRestaurantRecipe request.
        Assert.Contains("\"RecipeID\":\"BraisedPorkRice\"", Assert.Single(Sent("SetRestaurantRecipe")));
    }
}
