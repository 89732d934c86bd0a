/*
 * Rebuilds the LevelMap scene by hand, then checks the level map, entering a stage, the mission
 * board, the assistant board and the luggage case. BuildMap wires a LevelManager and its UI on an
 * inactive root, makes the level button and cover photo objects with Kept, adds any land marks,
 * then activates the root and runs one frame. Level then finds a laid-out button by its LEVEL_n
 * name. Expected counts, positions and texts are read from GameData rather than written out, and
 * every test ends with Host.Errors empty.
 */
using Assets.Resource.Parameter;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J13_LevelMapTests : GameTest
{
    // ---------- the LevelMap scene, as the scene file holds it ----------

    private class Map
    {
        /// <summary>
        /// The manager under test, the parent that holds its level buttons and land marks, and the
        /// black-market panel it may open.
        /// </summary>
        public LevelManager Manager;
        public GameObject Parent;
        public GameObject BadBusinessPanel;
    }

    // The LevelManager object (inactive while its Inspector fields are set), then woken: Awake builds the map.
    private static Map BuildMap(params int[] landMarks)
    {
        // The map is built for TW, so the buttons and land marks follow the TW stages.
        MainMenuController._CountryCategory = CountryCategory.TW;
        var map = new Map();
        GameObject root = Make("LevelManager");
        root.SetActive(false);
        Add<UIManager>("UIManager", root.transform);
        GameObject canvas = Make("Canvas_UI", root.transform);
        // Active in the scene: LevelManager finds it by path when stock is missing.
        map.BadBusinessPanel = Make("Info_BadBusiness", canvas.transform);
        var bad = map.BadBusinessPanel.AddComponent<BadBusinessmanManager>();

        // The level button template: an Image, a Button and a LevelControl with a photo slot, a
        // number text and three stars.
        GameObject button = Kept("LevelButton");
        button.AddComponent<Image>();
        button.AddComponent<Button>();
        var control = button.AddComponent<LevelControl>();
        control.LevelObj.PhotoSort = Make("PhotoSort", button.transform);
        control.LevelObj.LevelText = Add<TextMeshProUGUI>("Num", button.transform);
        control.LevelObj.Stars = new[] { Make("S1", button.transform), Make("S2", button.transform), Make("S3", button.transform) };

        GameObject cover = Kept("CoverPhoto");
        var photo = cover.AddComponent<LevelCoverPhoto>();
        photo.CoverPhotoBG = Add<Image>("BG", cover.transform);
        photo.CoverPhoto = Add<Image>("Photo", cover.transform);
        photo.BGType = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);

        var manager = root.AddComponent<LevelManager>();
        // ServerModel is turned on; the stars checked later match the server's data.
        manager.ServerModel = true;
        manager.BadBusiness = bad;
        map.Parent = Make("Levels", root.transform);
        manager.ManagerObj.LevelParent = map.Parent;
        manager.ManagerObj.LevelBtn = control;
        manager.ManagerObj.CoverPhoto = cover;
        manager.ManagerObj.InfoCheck = Make("InfoCheck", canvas.transform);
        // The confirm dialog starts hidden, and a level tap must show it.
        manager.ManagerObj.InfoCheck.SetActive(false);
        manager.ManagerObj.BtnOk = Add<Button>("Ok", manager.ManagerObj.InfoCheck.transform);
        manager.ManagerObj.BtnOk.gameObject.AddComponent<Image>();
        manager.ManagerObj.BtnNO = Add<Button>("No", manager.ManagerObj.InfoCheck.transform);
        manager.ManagerObj.ImageEnergy = Add<Image>("Energy", canvas.transform);
        manager.ManagerObj.TextBlackBoardEnergy = Add<TextMeshProUGUI>("EnergyText", canvas.transform);
        manager.landMarkInfo.TourMask = Make("TourMask", canvas.transform);
        manager.landMarkInfo.TouristGuide = Make("Guide", canvas.transform);
        manager.landMarkInfo.Sprite = Add<Image>("GuideSprite", canvas.transform);
        manager.landMarkInfo.Name = Add<TextMeshProUGUI>("GuideName", canvas.transform);
        manager.landMarkInfo.Content = Add<TextMeshProUGUI>("GuideContent", canvas.transform);
        // Each land mark number gets a button with one mark image under the level parent.
        foreach (int num in landMarks)
        {
            GameObject mark = Make("LandMark" + num, map.Parent.transform);
            mark.AddComponent<Image>();
            mark.AddComponent<Button>();
            var landMark = mark.AddComponent<LevelLandMark>();
            landMark.LandMarkNum = num;
            landMark.LandMarkObject = new[] { Add<Image>("Mark", mark.transform) };
        }
        map.Manager = manager;
        // Activation happens only after every field above is set.
        root.SetActive(true);
        Host.Frame();
        return map;
    }

    private static LevelControl Level(Map map, int num)
    {
        // Buttons are named LEVEL_n, with n starting at 1.
        return map.Parent.transform.Find("LEVEL_" + num).GetComponent<LevelControl>();
    }

    [Fact]
    public void J13_LevelMapShowsServerStarsUnlocksCoverAndLandMarks()
    {
        Map map = BuildMap(1, 3);

        // There is one level entry for each TW stage in the game data.
        int twStages = GameData.StagesDictionary.Values.Count(s => s.Area == "TW");
        Assert.Equal(twStages, map.Manager.levelData.Count);
        // The server: stage 1 with 3 stars, stage 2 with 2 stars: 1 and 2 unlocked, 3 locked (2 stars are not enough).
        LevelControl one = Level(map, 1), two = Level(map, 2), three = Level(map, 3);
        Assert.True(one.LevelPass && two.LevelPass);
        Assert.False(three.LevelPass);
        Assert.Equal(3, one.LevelObj.Stars.Count(s => s.activeSelf));
        Assert.Equal(2, two.LevelObj.Stars.Count(s => s.activeSelf));
        // The stars collected add up to 3 + 2 = 5.
        Assert.Equal(5, UnitySingleton<PlayerData>.Instance.PlayerAchievementData.StarCollect);
        // Each button sits at its stage's PositionX and PositionY.
        Assert.Equal((Vector3)new Vector2(GameData.StagesDictionary[1].PositionX, GameData.StagesDictionary[1].PositionY), one.transform.localPosition);
        // The player's photo sits on the button after the latest stage played (index 2 = LEVEL_3).
        Assert.NotNull(three.LevelObj.PhotoSort.GetComponentInChildren<LevelCoverPhoto>());
        Assert.Null(one.LevelObj.PhotoSort.GetComponentInChildren<LevelCoverPhoto>());
        // Land marks: over their stage, bright when the stage is unlocked, the guide on a tap.
        LevelLandMark mark1 = map.Parent.transform.Find("LandMark1").GetComponent<LevelLandMark>();
        LevelLandMark mark3 = map.Parent.transform.Find("LandMark3").GetComponent<LevelLandMark>();
        // A land mark sits 35 units above its stage's button. An unlocked stage leaves the mark
        // full white and a locked one turns it half grey.
        Assert.Equal(one.transform.localPosition + new Vector3(0, 35, 0), mark1.transform.localPosition);
        Assert.Equal(new Color(1, 1, 1), mark1.LandMarkObject[0].color);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f), mark3.LandMarkObject[0].color);
        // Tapping the mark opens the tour mask and shows the land mark's name from GameData.
        mark1.GetComponent<Button>().onClick.Invoke();
        Assert.True(map.Manager.landMarkInfo.TourMask.activeSelf);
        Assert.Equal(GameData.LandMarkDictionary[1].Name, map.Manager.landMarkInfo.Name.text);
        Assert.Empty(Host.Errors);
    }

    private static List<string> Needs(int level)
    {
        // Lists the distinct ingredient IDs used by the stage's dishes in first-seen order, so an
        // ingredient shared by two dishes appears once.
        return GameData.StagesDictionary[level].StageFoodMenuItemList
            .SelectMany(food => GameData.MenuIngredientDictionary[food.FoodMenuItemID].IngredientList)
            .Select(ing => ing.IngredientID).Distinct().ToList();
    }

    [Fact]
    public void J14_EnterAStageWithStockOrThroughTheBlackMarket()
    {
        Map map = BuildMap();
        // Tapping stage 1 opens the confirm dialog; pressing OK and one second of play carry the
        // entry through.
        Level(map, 1).GetComponent<Button>().onClick.Invoke();
        Assert.True(map.Manager.ManagerObj.InfoCheck.activeSelf);
        map.Manager.ManagerObj.BtnOk.onClick.Invoke();
        Host.Run(1);
        // In stock: the ingredients are deducted on the server, 12 energy, then Loading → Cooking.
        Assert.Contains(Needs(1)[0], Sent("SubPlayerIngredients").Single());
        Assert.Contains("12", Sent("SubPlayerEnergy").Single());
        Assert.Equal("Loading", Host.SceneName);
        Assert.Equal("Cooking", Loading.NextScene);

        // Nothing in stock: the black-market merchant lists what is missing; going on with him costs 6 energy.
        Host.Reset();
        Server.ClearRequests();
        Answer("GetIngredientData", @"{ ""IngredientList"": [] }");
        map = BuildMap();
        Level(map, 1).GetComponent<Button>().onClick.Invoke();
        map.Manager.ManagerObj.BtnOk.onClick.Invoke();
        Host.Run(1);
        Assert.Empty(Sent("SubPlayerIngredients"));
        Assert.True(map.BadBusinessPanel.activeInHierarchy);
        // The merchant lists exactly the ingredients the stage needs, with a positive OriginCount.
        Assert.Equal(Needs(1), map.Manager.BadBusiness.ItemList);
        Assert.True(map.Manager.BadBusiness.OriginCount > 0);
        // Going on with the merchant charges 6 energy and reaches Loading within four seconds.
        map.Manager.TempGoNextForBadBusiness();
        Host.Run(4);
        Assert.Contains("6", Sent("SubPlayerEnergy").Single());
        Assert.Equal("Loading", Host.SceneName);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J15_MissionBoardShowsTheStageDishesStarsAndFriendScore()
    {
        Map map = BuildMap();
        Level(map, 1).GetComponent<Button>().onClick.Invoke();

        // The board in the LevelMap scene: dish rows from a prefab, an adjusting grid, the chopping board, a friend's score.
        GameObject row = Kept("MissionItem");
        var dish = row.AddComponent<DishInfoDisplay>();
        dish.dishImage = Add<Image>("Image", row.transform);
        dish.dishName = Add<TextMeshProUGUI>("Name", row.transform);
        dish.dishDemand = Add<Text>("Demand", row.transform);
        dish.dishPrice = Add<Text>("Price", row.transform);
        dish.New = Make("New", row.transform);
        GameObject board = Make("Info_MissionBoard");
        board.SetActive(false);
        var display = board.AddComponent<MissionMenuDisplay>();
        display.MissionItem = row;
        display.dishesCollection = Make("Dishes", board.transform);
        display.dishesCollection.AddComponent<Image>();
        var grid = display.dishesCollection.AddComponent<GridLayoutGroup>();
        grid.cellSize = new Vector2(100, 80);
        grid.spacing = new Vector2(0, 10);
        // The grid has two columns of 100×80 cells with 10 units between rows, which the height
        // check at the end relies on.
        grid.constraintCount = 2;
        var scroll = display.dishesCollection.AddComponent<AdjustScrollPanel>();
        display.stars = new[] { Make("S1", board.transform), Make("S2", board.transform), Make("S3", board.transform) };
        display.guestCount = Add<TextMeshProUGUI>("Guests", board.transform);
        display.gainMoney = Add<TextMeshProUGUI>("Money", board.transform);
        display.currentLevel = Add<TextMeshProUGUI>("Level", board.transform);
        display.AssistantHead = Add<Image>("Assistant", board.transform);
        display.choppingBoard = Add<ChoppingManager>("Chopping", board.transform);
        display.choppingBoard.IngredientImages = new[] { Add<Image>("I1", board.transform), Add<Image>("I2", board.transform) };
        var friend = Add<FriendScoreDisplay>("Friend", board.transform);
        friend.friendPhoto = Add<Image>("Photo", friend.transform);
        friend.friendName = Add<Text>("Name", friend.transform);
        friend.stars = new[] { Make("F1", friend.transform), Make("F2", friend.transform), Make("F3", friend.transform) };
        friend.numberDisplay = new[] { Add<Image>("D0", friend.transform), Add<Image>("D1", friend.transform) };
        friend.numberSprite = Enumerable.Range(0, 10).Select(i => Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero)).ToArray();
        // Score 47 must show 7 on the first digit image and 4 on the second, with two stars.
        friend.friend = new FriendScoreInfo { friendScore = 47, starCount = 2, friendName = "Lerme" };
        // The friend's stars start hidden, so the two that show are set by the display.
        foreach (GameObject star in friend.stars) star.SetActive(false);

        board.SetActive(true);
        // Three frames are run before the rows are read.
        Host.Frames(3);

        var foods = GameData.StagesDictionary[1].StageFoodMenuItemList;
        DishInfoDisplay[] rows = display.dishesCollection.GetComponentsInChildren<DishInfoDisplay>();
        Assert.Equal(foods.Count, rows.Length);
        Assert.Equal(GameData.MenuIngredientDictionary[foods[0].FoodMenuItemID].FoodMenuItemName, rows[0].dishName.text);
        // For the first dish, the demand text is "x" plus its count and the price text is "$" plus
        // its price.
        Assert.Equal("x" + foods[0].Count.Value, rows[0].dishDemand.text);
        Assert.Equal("$" + foods[0].Price.Value, rows[0].dishPrice.text);
        Assert.Equal("1", display.currentLevel.text);
        Assert.Equal(GameData.StagesDictionary[1].PersonCount.ToString(), display.guestCount.text);
        Assert.Equal(3, display.stars.Count(s => s.activeSelf));
        Assert.Equal(new[] { friend.numberSprite[7], friend.numberSprite[4] }, friend.numberDisplay.Select(d => d.sprite));
        Assert.Equal(2, friend.stars.Count(s => s.activeSelf));
        // Choosing the first dish puts its first ingredient's sprite on the board; the second
        // image shows only if the dish has more than one ingredient.
        rows[0].SetChoppingBoard();
        var needed = GameData.MenuIngredientDictionary[foods[0].FoodMenuItemID].IngredientList;
        Assert.Equal(needed[0].IngredientID, display.choppingBoard.IngredientImages[0].sprite.name);
        Assert.Equal(needed.Count > 1, display.choppingBoard.IngredientImages[1].gameObject.activeSelf);
        // The grid panel grows with its rows when shown again.
        display.dishesCollection.SetActive(false);
        display.dishesCollection.SetActive(true);
        // Rows hold two cells each. For example, 3 dishes give (3+1)/2 = 2 lines and a height of
        // 80·2 + 10·1 = 170.
        int lines = (foods.Count + 1) / 2;
        Assert.Equal(80 * lines + 10 * (lines - 1), scroll.GetPanelHeight());
        Assert.Empty(Host.Errors);
    }

    // The Info_Assistant_<ID> prefab that AssistantManager loads from Resources, one per assistant.
    private static void RegisterAssistantInfo(string id)
    {
        // Registers the prefab under LevelMap/Prefab/Info_Assistant_<id> with every part the info
        // panel uses.
        GameObject go = Kept("Info_Assistant_" + id);
        var info = go.AddComponent<AssistantInfo>();
        var c = info.component;
        c.Mask = Make("Mask", go.transform);
        c.MainInfo = Make("MainInfo", go.transform);
        c.AssistantSprite = Add<Image>("Sprite", go.transform);
        c.AssistantLevelBtn = Add<Button>("LevelUp", go.transform);
        c.LevelText = Add<Text>("Level", go.transform);
        c.LevelNickText = Add<Text>("Nick", go.transform);
        c.LevelSlider = Add<Slider>("LevelSlider", go.transform);
        c.ExpText = Add<Text>("Exp", go.transform);
        c.ExpMaxText = Add<Text>("ExpMax", go.transform);
        c.ExpSlider = Add<Slider>("ExpSlider", go.transform);
        c.WorkText = Add<Text>("Work", go.transform);
        c.FriendText = Add<Text>("Friend", go.transform);
        c.StatusLight = Add<Image>("Light", go.transform);
        c.Light = new[] { Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero), Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero) };
        c.VIPMealLVText = Add<TextMeshProUGUI>("VIPLV", go.transform);
        c.VIPMealSellText = Add<TextMeshProUGUI>("VIPSell", go.transform);
        c.TeaLVText = Add<TextMeshProUGUI>("TeaLV", go.transform);
        info.setting.ScaleMax = Vector3.one;
        info.setting.ScaleSpeed = 0.1f;
        Host.RegisterAsset("LevelMap/Prefab/Info_Assistant_" + id, go);
    }

    [Fact]
    public void J16_AssistantBoardLevelsUpAndSendsOutAnAssistant()
    {
        // Lerme has more EXP than its level holds: it may level up, and shows the level's maximum.
        string data = File.ReadAllText(Path.Combine(Server.DataFolder, "GetAssistantData.json"));
        var json = Newtonsoft.Json.Linq.JObject.Parse(data);
        // The reply is the stored data with the second entry's Exp raised to 130; the IDs read
        // from it decide which prefabs are registered.
        json["AssistantList"][1]["Exp"] = 130;
        Answer("GetAssistantData", json.ToString());
        string[] ids = json["AssistantList"].Select(a => (string)a["AssistantID"]).ToArray();
        foreach (string id in ids) RegisterAssistantInfo(id);
        Map map = BuildMap();
        var manager = Add<AssistantManager>("AssistantManager", map.Manager.transform);
        manager.component.TargetLayer = Make("Layer", manager.transform);
        // With spacing 300, the second info panel sits at x = 300.
        manager.setting.Spacing = 300;
        GameObject window = Make("Info_Assistant", manager.transform);
        Host.Frame();

        AssistantInfo[] infos = manager.component.TargetLayer.GetComponentsInChildren<AssistantInfo>();
        Assert.Equal(ids, infos.Select(i => i.component.AssistantID));
        Assert.Equal(new Vector3(300, 0, 0), infos[1].transform.localPosition);
        // Opening the window shows the mask; the capped EXP text reads 100 and the slider is full.
        manager.InfoOpen(window);
        Host.Run(0.5f);
        AssistantInfo lerme = infos[1];
        Assert.True(lerme.component.Mask.activeSelf);
        Assert.Equal("100", lerme.component.ExpText.text);
        Assert.Equal(1f, lerme.component.ExpSlider.value);
        Assert.True(lerme.component.AssistantLevelBtn.interactable);
        // The first assistant cannot level up.
        Assert.False(infos[0].component.AssistantLevelBtn.interactable);

        int upTimes = UnitySingleton<PlayerData>.Instance.PlayerAchievementData.AssistantLVUpTimes;
        lerme.EXPUp();
        // Spaces are removed from the body before matching ConfigAssistantExpID 2; the achievement
        // count rises by one.
        Assert.Contains("\"ConfigAssistantExpID\":2", Sent("UpgradeAssistant").Single().Replace(" ", ""));
        Assert.Equal(upTimes + 1, UnitySingleton<PlayerData>.Instance.PlayerAchievementData.AssistantLVUpTimes);
        lerme.Equip_Assistant();
        // Equipping sends the same ID and shows a hint frame.
        Assert.Contains("\"ConfigAssistantExpID\":2", Sent("SetAssistantActive").Single().Replace(" ", ""));
        Assert.NotNull(Host.Find("HintFrame"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J17_LuggageCaseMovesCardsBetweenStorageAndEquippedSlots()
    {
        // The luggage case: two storage buttons and two equipped slots (tag "LuggageManager"); the cards come
        // from the gamedata card table at start.
        GameObject root = Make("LuggageCase");
        // The root is inactive and tagged before the manager wakes.
        root.SetActive(false);
        root.tag = "LuggageManager";
        var luggage = root.AddComponent<LuggageManager>();
        Sprite empty = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
        luggage.StorageCardList = new List<Button_CardInLuggageCase>();
        luggage.EquippedCardList = new List<Button_EquippedCard>();
        // Builds two storage buttons with count texts and two equipped slots that use the empty
        // sprite when vacant.
        for (int i = 0; i < 2; i++)
        {
            GameObject stored = Make("Card" + i, root.transform);
            stored.AddComponent<Button>();
            stored.AddComponent<Animator>();
            var storage = stored.AddComponent<Button_CardInLuggageCase>();
            storage.buttonImage = stored.AddComponent<Image>();
            storage.text_CardCount = Add<Text>("Count", stored.transform);
            luggage.StorageCardList.Add(storage);
            GameObject slotObj = Make("Slot" + i, root.transform);
            slotObj.AddComponent<Animator>();
            var slot = slotObj.AddComponent<Button_EquippedCard>();
            slot.BTN = slotObj.AddComponent<Button>();
            slot.cardImg = Add<Image>("Image", slotObj.transform);
            slot.sellMachineSprite = empty;
            luggage.EquippedCardList.Add(slot);
        }
        root.SetActive(true);
        Host.Frame();

        Button_CardInLuggageCase time = luggage.StorageCardList[0], money = luggage.StorageCardList[1];
        Button_EquippedCard first = luggage.EquippedCardList[0], second = luggage.EquippedCardList[1];
        for (int i = 0; i < 2; i++)
        {
            // Each storage button holds the card at the same index in GameData.EffectCardList,
            // with its count shown.
            Assert.Equal(GameData.EffectCardList[i].CardID, luggage.StorageCardList[i].currentCard.CardID);
            Assert.Equal(GameData.EffectCardList[i].Count.ToString(), luggage.StorageCardList[i].text_CardCount.text);
            Assert.NotNull(luggage.StorageCardList[i].buttonImage.sprite);
        }
        int timeCount = time.Count;
        // Tapping a storage card fills the first slot and lowers the count by one; tapping the
        // slot returns the card, restoring the count and the empty sprite.
        time.BTN.onClick.Invoke();
        Assert.Same(time.currentCard, first.GetCurrentCard());
        Assert.Equal((timeCount - 1).ToString(), time.text_CardCount.text);

        first.BTN.onClick.Invoke();
        Assert.Null(first.GetCurrentCard());
        Assert.Same(empty, first.cardImg.sprite);
        Assert.Equal(timeCount.ToString(), time.text_CardCount.text);

        // Money tapped twice fills both slots, so the time tap that follows leaves the time count
        // unchanged.
        money.BTN.onClick.Invoke();
        money.BTN.onClick.Invoke();
        time.BTN.onClick.Invoke();
        Assert.Same(money.currentCard, first.GetCurrentCard());
        Assert.Same(money.currentCard, second.GetCurrentCard());
        Assert.Equal(timeCount, time.Count);
        Assert.Equal(timeCount.ToString(), time.text_CardCount.text);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J13_ALandMarkBeyondTheCountrysStagesStaysAsPlaced()
    {
        // A land mark numbered one past the last TW stage has no stage above which to sit, so it
        // keeps the zero position it was made with.
        int twStages = GameData.StagesDictionary.Values.Count(s => s.Area == "TW");
        Map map = BuildMap(twStages + 1);
        Transform mark = map.Parent.transform.Find("LandMark" + (twStages + 1));
        Assert.Equal(Vector3.zero, mark.localPosition);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J14_AnOverflowingFridgeKeepsThePlayerOnTheMap()
    {
        // With an overflowing fridge, entry stops: the overflow hint shows, no ingredients or
        // energy are taken and the scene stays.
        Answer("CheckIfFridgeOverflow", @"{ ""IsOverflow"": true }");
        Map map = BuildMap();
        Level(map, 1).GetComponent<Button>().onClick.Invoke();
        map.Manager.ManagerObj.BtnOk.onClick.Invoke();
        Host.Run(1);
        Assert.Equal(GameData.GameTextList["TM_IngredientOverflow"].Text, Host.Find("HintFrameLong/Content").GetComponent<Text>().text);
        Assert.Empty(Sent("SubPlayerIngredients"));
        Assert.Empty(Sent("SubPlayerEnergy"));
        Assert.NotEqual("Loading", Host.SceneName);
        Assert.Empty(Host.Errors);
    }
}
