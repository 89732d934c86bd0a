using Assets.Resource.Common;
using Assets.Resource.MainMenu;
using Assets.Resource.MiniGame;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J54_MiniGamesTests : GameTest
{
    const string PlayTimes = "{\"MiniGameEnergy\": 0, \"EnergyRecoverTime\": \"{0}\", \"VitaminBQty\": 2, \"RemainWatchADTimes\": 3}";

    // An inactive root: the scene's objects get their Inspector fields before Awake; Activate runs Awake.
    static GameObject Root(string name = "Scene")
    {
        var root = new GameObject(name);
        root.SetActive(false);
        return root;
    }

    static GameObject Child(GameObject parent, string name)
    {
        return Make(name, parent.transform);
    }

    static T Child<T>(GameObject parent, string name) where T : Component
    {
        return Child(parent, name).AddComponent<T>();
    }

    static Sprite Art(string name)
    {
        return Resources.Load<Sprite>(name);
    }

    static string PlayTimesAnswer(int energy, DateTime recover)
    {
        return PlayTimes.Replace("0,", energy + ",").Replace("{0}", recover.ToString("yyyy-MM-ddTHH:mm:ss"));
    }

    // The mini-game menu: the menu controller with its sky and recipe notepad, the play-times panel and the
    // hunting button.
    class Menu
    {
        public MiniGameMenuController Controller;
        public PlayTimesInfo PlayTimes;
        public SetMiniGameBtn HuntingButton;
        public Image[] RecipeImages;
    }

    static Menu BuildMenu()
    {
        var menu = new Menu();
        var root = Root();

        var sky = Child<SkyController>(root, "Sky");
        sky.Sky.SkyObj = Child(root, "SkyImage");
        sky.Cloud.CloudObj = Child(root, "Cloud");
        sky.Cloud.CloudObj.AddComponent<Animator>();
        sky.Cloud.StarObj = Child(root, "Star");
        sky.Cloud.CloudObjList = new List<GameObject>();

        var notepad = Child<RecipeNotepadController>(root, "RecipeNotepad");
        notepad.gameObject.SetActive(false);

        menu.RecipeImages = new[] { Child<Image>(root, "Recipe1"), Child<Image>(root, "Recipe2"), Child<Image>(root, "Recipe3") };
        var controller = Child<MiniGameMenuController>(root, "MiniGameMenuController");
        controller.SkyController = sky;
        controller.RecipeNotepad.RecipeNotepadObj = notepad.gameObject;
        controller.RecipeNotepad.CurrentPlayerRecipeImageArray = menu.RecipeImages;
        controller.HunterBtnStatus.TypeImage = Child<Image>(root, "HunterType");
        controller.HunterBtnStatus.TypeSpriteArray = new[] { Art("Car0"), Art("Car1"), Art("Car2"), Art("Car3") };
        menu.Controller = controller;

        var timer = Child<TimerInfo>(root, "PlayTimesTimer");
        timer.timer = timer.GetComponent<TimerFunc>();
        timer.timer.NextSceneName = "";
        timer.TimerText = Child<TextMeshProUGUI>(timer.gameObject, "Time");
        var info = Child<PlayTimesInfo>(root, "PlayTimesInfo");
        info.Main.TimerInfo = timer;
        info.Main.TimerInfoObj = timer.gameObject;
        info.Main.TargetPanelBtn = Child<Button>(root, "VitaminPanelButton");
        info.Main.LastPlayTimesText = Child<TextMeshProUGUI>(root, "LastPlayTimes");
        menu.PlayTimes = info;

        var change = Child<ChangeScene>(root, "HuntingButton");
        change.SceneName = "HuntingAnimal";
        change.ChangeButtonOption = ChangeButtonOption.OnMouseUp;
        var button = change.gameObject.AddComponent<SetMiniGameBtn>();
        button.RecipeNotepadController = notepad;
        button.ChangeScene = change;
        button.MiniGameBtnImage = change.gameObject.AddComponent<Image>();
        button.MiniGameCategory = MiniGameCategory.HuntingGame;
        button.IngredientTypeList = new List<string> { "Meat" };
        menu.HuntingButton = button;

        root.SetActive(true);
        return menu;
    }

    [Fact]
    public void J54_MenuChecksTheRecipesAndSpendsAPlayToEnterTheGame()
    {
        var menu = BuildMenu();
        Host.Frame();

        Assert.All(menu.RecipeImages, image => Assert.NotNull(image.sprite));
        Assert.Equal(Color.white, menu.HuntingButton.MiniGameBtnImage.color);
        Assert.Equal("5", menu.PlayTimes.Main.LastPlayTimesText.text);
        Assert.False(menu.PlayTimes.Main.TimerInfoObj.activeSelf);

        menu.HuntingButton.PressBtn();
        Host.Frames(2);

        Assert.Contains("\"MiniGameID\":\"HuntingGame\"", Assert.Single(Sent("SubPlayerMiniGamePlayTimes")));
        Assert.Equal("HuntingAnimal", Loading.NextScene);
        Assert.Equal("Loading", Host.SceneName);
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData(true, 5, "TM_IngredientOverflow")]
    [InlineData(false, 0, "TM_TimesNotEnough")]
    public void J54_AFullFridgeOrNoPlayLeftShowsAHintInsteadOfThePlay(bool overflow, int energy, string hint)
    {
        Server.SetResponse("CheckIfFridgeOverflow", "{\"IsOverflow\": " + overflow.ToString().ToLower() + "}");
        Server.SetResponse("GetPlayerMiniGamePlayTimes", PlayTimesAnswer(energy, DateTime.Now.AddMinutes(10)));
        try
        {
            var menu = BuildMenu();
            Host.Frame();
            menu.HuntingButton.PressBtn();
            Host.Frames(2);

            Assert.Equal(GameData.GameTextList[hint].Text, Host.Find("HintFrame/Content").GetComponent<Text>().text);
            Assert.Empty(Sent("SubPlayerMiniGamePlayTimes"));
            Assert.NotEqual("Loading", Host.SceneName);
        }
        finally
        {
            Server.SetResponse("CheckIfFridgeOverflow", null);
            Server.SetResponse("GetPlayerMiniGamePlayTimes", null);
        }
    }

    [Fact]
    public void J54_NoPlayLeftStartsTheRecoveryTimerAndItsEndReadsThePlaysAgain()
    {
        Server.SetResponse("GetPlayerMiniGamePlayTimes", PlayTimesAnswer(0, DateTime.Now.AddSeconds(5)));
        try
        {
            var menu = BuildMenu();
            Host.Frame();
            Assert.Equal("0", menu.PlayTimes.Main.LastPlayTimesText.text);
            Assert.True(menu.PlayTimes.Main.TimerInfoObj.activeSelf);
            Assert.True(menu.PlayTimes.Main.TargetPanelBtn.interactable);

            Server.SetResponse("GetPlayerMiniGamePlayTimes", null);
            Host.Run(7);

            Assert.Equal("5", menu.PlayTimes.Main.LastPlayTimesText.text);
            Assert.False(menu.PlayTimes.Main.TimerInfoObj.activeSelf);
            Assert.Empty(Host.Errors);
        }
        finally
        {
            Server.SetResponse("GetPlayerMiniGamePlayTimes", null);
        }
    }

    [Theory]
    [InlineData(2, "AddMiniGamePlayTimesByVitaminB")]
    [InlineData(0, "BuyVitaminB")]
    public void J54_VitaminBRefillsAPlayOrIsBoughtFirst(int vitamins, string request)
    {
        Server.SetResponse("GetPlayerMiniGamePlayTimes", PlayTimesAnswer(0, DateTime.Now.AddMinutes(10)).Replace("\"VitaminBQty\": 2", "\"VitaminBQty\": " + vitamins));
        try
        {
            var root = Root();
            var vitamin = Child<VitaminController>(root, "Vitamin");
            vitamin.Main.AssistantImage = Child<Image>(root, "Assistant");
            vitamin.Main.DiamondImage = Child<Image>(root, "Diamond");
            vitamin.Main.AssistantSpriteArray = new[] { Art("Telly"), Art("Lerme") };
            vitamin.Main.LastPlayTimesText = Child<TextMeshProUGUI>(root, "LastPlayTimes");
            vitamin.Main.VitaminAmountText = Child<TextMeshProUGUI>(root, "VitaminAmount");
            vitamin.Main.VitaminMethodText = Child<TextMeshProUGUI>(root, "VitaminMethod");
            vitamin.Main.LastWatchAdTimesText = Child<TextMeshProUGUI>(root, "LastWatchAd");
            vitamin.Main.VitaminBtn = Child<Button>(root, "VitaminButton");
            vitamin.Main.WatchAdBtn = Child<Button>(root, "WatchAdButton");
            vitamin.Main.ExitBtn = Child<Button>(root, "ExitButton");
            var timer = Child<TimerInfo>(root, "Timer");
            timer.timer = timer.GetComponent<TimerFunc>();
            vitamin.Main.Timer = timer;
            int closed = 0;
            vitamin.Main.ExitBtn.onClick.AddListener(() => closed++);
            root.SetActive(true);
            Host.Frame();

            Assert.Equal("0", vitamin.Main.LastPlayTimesText.text);
            Assert.Equal(vitamins.ToString(), vitamin.Main.VitaminAmountText.text);
            Assert.Equal(vitamins == 0, vitamin.Main.DiamondImage.enabled);
            Assert.Equal(0, closed);

            Server.SetResponse("GetPlayerMiniGamePlayTimes", null);
            vitamin.Main.VitaminBtn.onClick.Invoke();

            Assert.Single(Sent(request));
            Assert.Equal("5", vitamin.Main.LastPlayTimesText.text);
            Assert.Equal(1, closed);
            Assert.Empty(Host.Errors);
        }
        finally
        {
            Server.SetResponse("GetPlayerMiniGamePlayTimes", null);
        }
    }

    // The MiniGameScore scene: the score controller with its stars, texts, number images, ingredient panel and
    // golden card.
    static MiniGameScoreController BuildScore()
    {
        var root = Root();
        var score = Child<MiniGameScoreController>(root, "MiniGameScoreController");
        var main = score.Main;
        main.AssistantImage = Child<Image>(root, "Assistant");
        main.CommentsSpriteList = new List<MiniGameScoreController.CommentsSprtie>();
        for (int a = 0; a < 2; a++)
        {
            main.CommentsSpriteList.Add(new MiniGameScoreController.CommentsSprtie { SpriteList = Enumerable.Range(0, 4).Select(i => Art("Comment" + a + i)).ToList() });
        }
        main.StageLVText = Child<TextMeshProUGUI>(root, "StageLV");
        main.CommentsText = Child<TextMeshProUGUI>(root, "Comments");
        main.ScoreText = Child<TextMeshProUGUI>(root, "Score");
        main.IngredientPanel = Child(root, "IngredientPanel");
        main.IngredientPanel.AddComponent<Image>();
        main.IngredientPanel.AddComponent<GridLayoutGroup>();
        main.IngredientPanel.AddComponent<AdjustScrollPanel>();
        main.IngredientAmountText = Child<TextMeshProUGUI>(root, "IngredientAmount");
        main.BonusText = Child<TextMeshProUGUI>(root, "Bonus");
        main.MoneyText = Child<TextMeshProUGUI>(root, "Money");
        main.StarLVImageArray = Enumerable.Range(1, 3).Select(i => Child<Image>(root, "Star" + i)).ToArray();
        foreach (Image star in main.StarLVImageArray)
        {
            star.gameObject.SetActive(false);
        }
        main.ComboScoreObj = Child(root, "Combo");
        score.Main = main;

        var holder = Root("Prefabs");
        var ingredient = Child<IngredientItem>(holder, "Ingredient");
        ingredient.IngredientImage = ingredient.gameObject.AddComponent<Image>();
        ingredient.IngredientNumText = Child<TextMeshProUGUI>(ingredient.gameObject, "Num");
        score.IngredientPrefab = ingredient.gameObject;

        score.Number.NumberImageArray = Enumerable.Range(0, 10).Select(i => Art("Number" + i)).ToArray();
        score.Number.Score_Thousand = Child<Image>(root, "Score1000");
        score.Number.Score_Hundred = Child<Image>(root, "Score100");
        score.Number.Score_Ten = Child<Image>(root, "Score10");
        score.Number.Score_Unit = Child<Image>(root, "Score1");
        score.Number.Combo_Hundred = Child<Image>(root, "Combo100");
        score.Number.Combo_Ten = Child<Image>(root, "Combo10");
        score.Number.Combo_Unit = Child<Image>(root, "Combo1");
        score.BonusGiftObj = Child<EasingFunc>(root, "BonusGift").gameObject;
        score.BonusBgObj = Child(root, "BonusBg");
        score.BonusBgObj.SetActive(false);

        root.SetActive(true);
        return score;
    }

    // A seed of the stand-in's seeded generator whose first Random.Range(0, 100) gives (or not) the golden card.
    static int SeedForGoldenCard(bool golden)
    {
        return Enumerable.Range(1, 1000).First(seed => new System.Random(seed).Next(0, 100) < 15 == golden);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void J59_ResultGivesStarsAndSendsTheIngredientRewardWithTheGoldenCard(bool golden)
    {
        int plays = PlayerData.Instance.PlayerAchievementData.PlayHuntingTimes;
        int tellyPlays = PlayerData.Instance.PlayerAchievementData.PlayMiniGameByTellyTimes;
        MiniGameScoreController.SetMiniGameScoreStatus(MiniGameCategory.HuntingGame, 350, 0);
        var score = BuildScore();
        UnityEngine.Random.InitState(SeedForGoldenCard(golden));
        Host.Frame();
        Host.Run(4);

        Assert.Equal(2, (int)score.Main.StageLV);
        Assert.Equal(new[] { true, true, false }, score.Main.StarLVImageArray.Select(s => s.gameObject.activeSelf));
        Assert.Equal("350", score.Main.ScoreText.text);
        var reward = Newtonsoft.Json.Linq.JObject.Parse(Assert.Single(Sent("AddPlayerMiniGameReward")));
        Assert.Equal("HuntingGame", (string)reward["MiniGameID"]);
        Assert.Equal(2, (int)reward["Star"]);
        Assert.Equal(golden, (bool)reward["ExtraBonus"]);
        Assert.Subset(new HashSet<string> { "Beef", "Pork" }, reward["AddIngredientIDs"].Select(t => (string)t).ToHashSet());
        Assert.Equal(4 * (golden ? 2 : 1), reward["AddQuantities"].Sum(t => int.Parse((string)t)));
        var items = score.Main.IngredientPanel.GetComponentsInChildren<IngredientItem>();
        Assert.Equal(4, items.Length);
        Assert.All(items, item => Assert.Equal(golden ? "x2" : "", item.IngredientNumText.text));
        Assert.Equal(plays + 1, PlayerData.Instance.PlayerAchievementData.PlayHuntingTimes);
        Assert.Equal(tellyPlays + 1, PlayerData.Instance.PlayerAchievementData.PlayMiniGameByTellyTimes);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J59_APlayWithoutAFittingIngredientIsStillCounted()
    {
        int plays = PlayerData.Instance.PlayerAchievementData.PlayFishingTimes;
        MiniGameScoreController.SetMiniGameScoreStatus(MiniGameCategory.FishingGame, 350, 0);
        BuildScore();
        Host.Frame();

        Assert.Empty(Sent("AddPlayerMiniGameReward"));
        Assert.Equal(plays + 1, PlayerData.Instance.PlayerAchievementData.PlayFishingTimes);
        Assert.Empty(Host.Errors);
    }
}
