/*
 * Tests the mini-game screens by building each scene by hand: the menu, the vitamin panel, the
 * score screen, fishing, frisbee, pinball, hunting and the hunting score board. Each builder puts
 * its objects under an inactive root, fills the Inspector fields, registers the prefabs that
 * Resources loads, and only then activates the root, so every Awake sees a wired scene. Server
 * replies are set with Answer before a scene is built and reset with Server.SetResponse mid-test.
 * The checks read the requests sent, the static results on MiniGameScoreController and the scene
 * names after the game clock runs out. Host.Errors must stay empty.
 */
using Assets.Resource.Common;
using Assets.Resource.MainMenu;
using Assets.Resource.MiniGame;
using Stores.CommonData;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J54_MiniGamesTests : GameTest
{
    /// <summary>
    /// Reply template for GetPlayerMiniGamePlayTimes. "{0}" is a plain marker for Replace, not for
    /// string.Format, whose brace parsing would reject the JSON braces. "0," occurs only after
    /// MiniGameEnergy, so one Replace sets the energy.
    /// </summary>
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

    /// <summary>
    /// Adds T to a fresh child. Under an inactive root the component's Awake waits until the root
    /// is activated.
    /// </summary>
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
        // The energy is replaced before the date goes in, so the "0," replace can never touch the
        // date text. Example: energy 0 with a time 10 minutes ahead gives "MiniGameEnergy": 0 and
        // that time formatted as yyyy-MM-ddTHH:mm:ss.
        return PlayTimes.Replace("0,", energy + ",").Replace("{0}", recover.ToString("yyyy-MM-ddTHH:mm:ss"));
    }

    // The mini-game menu: the menu controller with its sky and recipe notepad, the play-times panel and the
    // hunting button.
    class Menu
    {
        /// <summary>
        /// Kept here so the tests can press the button and read the texts after BuildMenu returns.
        /// </summary>
        public MiniGameMenuController Controller;
        public PlayTimesInfo PlayTimes;
        public SetMiniGameBtn HuntingButton;
        /// <summary>
        /// The three images of the player's recipes. The first test expects each of them to get a
        /// sprite.
        /// </summary>
        public Image[] RecipeImages;
    }

    // The play-times timer with its text; its end loads no scene.
    static TimerInfo RecoveryTimer(GameObject root, string name)
    {
        var timer = Child<TimerInfo>(root, name);
        // Links TimerInfo to the TimerFunc on the same object, which it drives.
        timer.timer = timer.GetComponent<TimerFunc>();
        timer.timer.NextSceneName = "";
        // The countdown text is a child, so the tests can compare what it shows before and after a
        // stop.
        timer.TimerText = Child<TextMeshProUGUI>(timer.gameObject, "Time");
        return timer;
    }

    /// <summary>
    /// Wires the sky, the notepad, the recipe images, the hunter type image, the play-times panel
    /// and the hunting button into one root. It activates the root at the end, so the controllers
    /// find all their references when they wake.
    /// </summary>
    static Menu BuildMenu()
    {
        var menu = new Menu();
        var root = Root();

        var sky = Child<SkyController>(root, "Sky");
        sky.Sky.SkyObj = Child(root, "SkyImage");
        sky.Cloud.CloudObj = Child(root, "Cloud");
        sky.Cloud.CloudObj.AddComponent<Animator>();
        sky.Cloud.StarObj = Child(root, "Star");
        // An empty cloud list, so the sky starts with no spawned clouds.
        sky.Cloud.CloudObjList = new List<GameObject>();

        var notepad = Child<RecipeNotepadController>(root, "RecipeNotepad");
        // The notepad starts hidden. SetMiniGameBtn gets a reference to it, which it can show
        // later.
        notepad.gameObject.SetActive(false);

        menu.RecipeImages = new[] { Child<Image>(root, "Recipe1"), Child<Image>(root, "Recipe2"), Child<Image>(root, "Recipe3") };
        var controller = Child<MiniGameMenuController>(root, "MiniGameMenuController");
        controller.SkyController = sky;
        controller.RecipeNotepad.RecipeNotepadObj = notepad.gameObject;
        controller.RecipeNotepad.CurrentPlayerRecipeImageArray = menu.RecipeImages;
        controller.HunterBtnStatus.TypeImage = Child<Image>(root, "HunterType");
        // Four car sprites for the hunter button's type image, in Car0 to Car3 order.
        controller.HunterBtnStatus.TypeSpriteArray = new[] { Art("Car0"), Art("Car1"), Art("Car2"), Art("Car3") };
        menu.Controller = controller;

        var timer = RecoveryTimer(root, "PlayTimesTimer");
        var info = Child<PlayTimesInfo>(root, "PlayTimesInfo");
        // TimerInfo and its object are both given: the object's active state is what the tests
        // read to see if the recovery timer is shown.
        info.Main.TimerInfo = timer;
        info.Main.TimerInfoObj = timer.gameObject;
        info.Main.TargetPanelBtn = Child<Button>(root, "VitaminPanelButton");
        info.Main.LastPlayTimesText = Child<TextMeshProUGUI>(root, "LastPlayTimes");
        menu.PlayTimes = info;

        // The hunting button is a ChangeScene to HuntingAnimal that reacts on mouse up, with
        // SetMiniGameBtn on the same object. PressBtn goes through the checks first and then
        // through this scene change.
        var change = Child<ChangeScene>(root, "HuntingButton");
        change.SceneName = "HuntingAnimal";
        change.ChangeButtonOption = ChangeButtonOption.OnMouseUp;
        var button = change.gameObject.AddComponent<SetMiniGameBtn>();
        button.RecipeNotepadController = notepad;
        button.ChangeScene = change;
        button.MiniGameBtnImage = change.gameObject.AddComponent<Image>();
        button.MiniGameCategory = MiniGameCategory.HuntingGame;
        // This button offers only Meat ingredients for the hunting game.
        button.IngredientTypeList = new List<string> { "Meat" };
        menu.HuntingButton = button;

        // One activation wakes every child together, after all the cross-references are set.
        root.SetActive(true);
        return menu;
    }

    [Fact]
    public void J54_MenuChecksTheRecipesAndSpendsAPlayToEnterTheGame()
    {
        // With no Answer set, the default replies give 5 plays and no running timer. The first
        // four checks rely on that.
        var menu = BuildMenu();
        Host.Frame();

        Assert.All(menu.RecipeImages, image => Assert.NotNull(image.sprite));
        Assert.Equal(Color.white, menu.HuntingButton.MiniGameBtnImage.color);
        Assert.Equal("5", menu.PlayTimes.Main.LastPlayTimesText.text);
        Assert.False(menu.PlayTimes.Main.TimerInfoObj.activeSelf);

        // Two frames after the press let the request and the scene change finish before the
        // checks.
        menu.HuntingButton.PressBtn();
        Host.Frames(2);

        // Spending a play sends exactly one SubPlayerMiniGamePlayTimes naming HuntingGame, and the
        // scene goes through Loading to HuntingAnimal.
        Assert.Contains("\"MiniGameID\":\"HuntingGame\"", Assert.Single(Sent("SubPlayerMiniGamePlayTimes")));
        Assert.Equal("HuntingAnimal", Loading.NextScene);
        Assert.Equal("Loading", Host.SceneName);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Each case blocks the play for one reason. A full fridge with 5 plays gives the overflow
    /// hint, and an empty fridge with 0 plays gives the not-enough hint.
    /// </summary>
    [Theory]
    [InlineData(true, 5, "TM_IngredientOverflow")]
    [InlineData(false, 0, "TM_TimesNotEnough")]
    public void J54_AFullFridgeOrNoPlayLeftShowsAHintInsteadOfThePlay(bool overflow, int energy, string hint)
    {
        // bool.ToString gives "True" or "False", and ToLower turns it into a JSON literal. The
        // answers are set before BuildMenu because the menu reads them when it starts.
        Answer("CheckIfFridgeOverflow", "{\"IsOverflow\": " + overflow.ToString().ToLower() + "}");
        Answer("GetPlayerMiniGamePlayTimes", PlayTimesAnswer(energy, DateTime.Now.AddMinutes(10)));
        var menu = BuildMenu();
        Host.Frame();
        menu.HuntingButton.PressBtn();
        Host.Frames(2);

        // The hint shown must be the text kept under that key in GameData.GameTextList. No play is
        // spent and the scene stays put.
        Assert.Equal(GameData.GameTextList[hint].Text, Host.Find("HintFrame/Content").GetComponent<Text>().text);
        Assert.Empty(Sent("SubPlayerMiniGamePlayTimes"));
        Assert.NotEqual("Loading", Host.SceneName);
    }

    [Fact]
    public void J54_NoPlayLeftStartsTheRecoveryTimerAndItsEndReadsThePlaysAgain()
    {
        // Zero plays with recovery due in 5 seconds: the panel shows "0", shows the timer and lets
        // the vitamin panel be opened.
        Answer("GetPlayerMiniGamePlayTimes", PlayTimesAnswer(0, DateTime.Now.AddSeconds(5)));
        var menu = BuildMenu();
        Host.Frame();
        Assert.Equal("0", menu.PlayTimes.Main.LastPlayTimesText.text);
        Assert.True(menu.PlayTimes.Main.TimerInfoObj.activeSelf);
        Assert.True(menu.PlayTimes.Main.TargetPanelBtn.interactable);

        // Clearing the answer makes the next read return the default reply of 5 plays. The change
        // is visible only if the timer's end really reads the plays again.
        Server.SetResponse("GetPlayerMiniGamePlayTimes", null);
        // 7 seconds passes the 5-second recovery with room to spare.
        Host.Run(7);

        // A full count hides the recovery timer again.
        Assert.Equal("5", menu.PlayTimes.Main.LastPlayTimesText.text);
        Assert.False(menu.PlayTimes.Main.TimerInfoObj.activeSelf);
        Assert.Empty(Host.Errors);
    }

    // PlayTimesInfo stops the recovery timer once the plays are full: counting down or up, it then stands still.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void J54_AStoppedRecoveryTimerNeitherGoesOnNorFinishes(bool reverse)
    {
        var root = Root();
        var timer = RecoveryTimer(root, "Timer");
        timer.IsReverse = reverse;
        int finished = 0;
        // Counts OnTimerFinished calls. Subscribing before activation catches any finish at all.
        timer.OnTimerFinished += (sender, e) => finished++;
        root.SetActive(true);
        // The deadline is 3.5 seconds ahead. After 1.5 seconds the stop comes about 2 seconds
        // early, and the next 5 seconds run well past where it would have ended.
        timer.SetUnitTimeSpan(DateTime.Now.AddSeconds(3.5));
        timer.StartTimer();
        Host.Run(1.5f);

        timer.StopTimer();
        // The text at the stop must still be shown after the extra 5 seconds, in either direction
        // of counting.
        string shown = timer.TimerText.text;
        Host.Run(5);

        Assert.Equal(0, finished);
        Assert.Equal(shown, timer.TimerText.text);
    }

    /// <summary>
    /// With vitamin B in stock the button spends one to add a play. With none it sends a purchase
    /// instead.
    /// </summary>
    [Theory]
    [InlineData(2, "AddMiniGamePlayTimesByVitaminB")]
    [InlineData(0, "BuyVitaminB")]
    public void J54_VitaminBRefillsAPlayOrIsBoughtFirst(int vitamins, string request)
    {
        // The second Replace changes the stock of 2 in the template to the case's count. Example:
        // 0 gives "VitaminBQty": 0.
        Answer("GetPlayerMiniGamePlayTimes", PlayTimesAnswer(0, DateTime.Now.AddMinutes(10)).Replace("\"VitaminBQty\": 2", "\"VitaminBQty\": " + vitamins));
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
        // The panel's timer has no text or scene of its own. It only has to exist for the panel to
        // start.
        vitamin.Main.Timer = timer;
        int closed = 0;
        // Counts exit clicks, so the test can see the panel close itself after the vitamin button.
        vitamin.Main.ExitBtn.onClick.AddListener(() => closed++);
        root.SetActive(true);
        Host.Frame();

        Assert.Equal("0", vitamin.Main.LastPlayTimesText.text);
        Assert.Equal(vitamins.ToString(), vitamin.Main.VitaminAmountText.text);
        // The diamond image is enabled only in the zero-stock case, which marks buying.
        Assert.Equal(vitamins == 0, vitamin.Main.DiamondImage.enabled);
        Assert.Equal(0, closed);

        // Reset before the click, so that the play count read after the refill is the default 5.
        Server.SetResponse("GetPlayerMiniGamePlayTimes", null);
        // onClick.Invoke runs the listeners at once, so the checks below need no frame.
        vitamin.Main.VitaminBtn.onClick.Invoke();

        Assert.Single(Sent(request));
        Assert.Equal("5", vitamin.Main.LastPlayTimesText.text);
        Assert.Equal(1, closed);
        Assert.Empty(Host.Errors);
    }

    // The MiniGameScore scene: the score controller with its stars, texts, number images, ingredient panel and
    // golden card.
    static MiniGameScoreController BuildScore()
    {
        var root = Root();
        var score = Child<MiniGameScoreController>(root, "MiniGameScoreController");
        // Edited as a local and written back to Main at the end. Writing it back is what keeps the
        // edits if Main is a value type.
        var main = score.Main;
        main.AssistantImage = Child<Image>(root, "Assistant");
        main.CommentsSpriteList = new List<MiniGameScoreController.CommentsSprtie>();
        for (int a = 0; a < 2; a++)
        {
            // Two lists of four comment sprites: a=0 gives Comment00 to Comment03, a=1 gives
            // Comment10 to Comment13. ToList runs inside the iteration. A deferred query would
            // read the shared loop variable only after the loop, when a is 2.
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
        // Star1 to Star3 are hidden here. Each star shown after a result is one star earned.
        main.StarLVImageArray = Enumerable.Range(1, 3).Select(i => Child<Image>(root, "Star" + i)).ToArray();
        foreach (Image star in main.StarLVImageArray)
        {
            star.gameObject.SetActive(false);
        }
        main.ComboScoreObj = Child(root, "Combo");
        score.Main = main;

        // A second inactive root, so the template's Awake never runs on the template itself.
        var holder = Root("Prefabs");
        var ingredient = Child<IngredientItem>(holder, "Ingredient");
        ingredient.IngredientImage = ingredient.gameObject.AddComponent<Image>();
        ingredient.IngredientNumText = Child<TextMeshProUGUI>(ingredient.gameObject, "Num");
        score.IngredientPrefab = ingredient.gameObject;

        // Ten digit sprites, Number0 to Number9, indexed by digit. The score uses four places from
        // thousands to units, and the combo uses three from hundreds to units.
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
        // Takes the first seed from 1 to 1000 where (first Next(0, 100) < 15) equals golden. The
        // `<` binds tighter than `==`, so one expression serves both cases. First throws if no
        // seed matches.
        return Enumerable.Range(1, 1000).First(seed => new System.Random(seed).Next(0, 100) < 15 == golden);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void J59_ResultGivesStarsAndSendsTheIngredientRewardWithTheGoldenCard(bool golden)
    {
        // Achievement counters are read before the run, so the check can expect exactly one more
        // of each.
        int plays = PlayerData.Instance.PlayerAchievementData.PlayHuntingTimes;
        int tellyPlays = PlayerData.Instance.PlayerAchievementData.PlayMiniGameByTellyTimes;
        // Set before BuildScore, because the score screen reads this static result when it starts.
        // A score of 350 in the hunting game with combo 0.
        MiniGameScoreController.SetMiniGameScoreStatus(MiniGameCategory.HuntingGame, 350, 0);
        var score = BuildScore();
        // Seeded after activation and before the first frame. The random draws the frames make
        // then start from the chosen seed.
        UnityEngine.Random.InitState(SeedForGoldenCard(golden));
        Host.Frame();
        // Four seconds let the star and number animations play out and the reward be sent.
        Host.Run(4);

        // 350 maps to stage 2, so the first two stars show and the third stays hidden.
        Assert.Equal(2, (int)score.Main.StageLV);
        Assert.Equal(new[] { true, true, false }, score.Main.StarLVImageArray.Select(s => s.gameObject.activeSelf));
        Assert.Equal("350", score.Main.ScoreText.text);
        var reward = Newtonsoft.Json.Linq.JObject.Parse(Assert.Single(Sent("AddPlayerMiniGameReward")));
        Assert.Equal("HuntingGame", (string)reward["MiniGameID"]);
        Assert.Equal(2, (int)reward["Star"]);
        Assert.Equal(golden, (bool)reward["ExtraBonus"]);
        // The hunting reward draws only from Beef and Pork. The golden card doubles the total of 4
        // to 8.
        Assert.Subset(new HashSet<string> { "Beef", "Pork" }, reward["AddIngredientIDs"].Select(t => (string)t).ToHashSet());
        Assert.Equal(4 * (golden ? 2 : 1), reward["AddQuantities"].Sum(t => int.Parse((string)t)));
        var items = score.Main.IngredientPanel.GetComponentsInChildren<IngredientItem>();
        Assert.Equal(4, items.Length);
        // Four items are shown. Each item's text reads "x2" with the golden card and is empty
        // without it.
        Assert.All(items, item => Assert.Equal(golden ? "x2" : "", item.IngredientNumText.text));
        Assert.Equal(plays + 1, PlayerData.Instance.PlayerAchievementData.PlayHuntingTimes);
        Assert.Equal(tellyPlays + 1, PlayerData.Instance.PlayerAchievementData.PlayMiniGameByTellyTimes);
        Assert.Empty(Host.Errors);
    }

    // A prefab kept by Resources under this path (built under an inactive holder: no Awake until instantiated).
    static GameObject Prefab(string path, Action<GameObject> build = null)
    {
        var go = Kept(path.Substring(path.LastIndexOf('/') + 1));
        build?.Invoke(go);
        Host.RegisterAsset(path, go);
        return go;
    }

    static GameObject MainCamera(GameObject root)
    {
        var camera = CookingScene.MainCamera(root.transform).gameObject;
        // A z of -10 puts the camera in front of the scene objects, which all sit at z 0.
        camera.transform.position = new Vector3(0, 0, -10);
        return camera;
    }

    /// <summary>
    /// A game clock of the given seconds with a child Text. The returned TimerFunc names the scene
    /// to load at its end; "" loads none.
    /// </summary>
    static TimerFunc GameTimer(GameObject root, int seconds, string nextScene = "")
    {
        var timer = Child<TimerController>(root, "GameTimer");
        timer.StartTimeNumber = seconds;
        Child<Text>(timer.gameObject, "Text");
        var func = timer.GetComponent<TimerFunc>();
        func.NextSceneName = nextScene;
        return func;
    }

    /// <summary>
    /// A trigger box of the given size. The optional Rigidbody2D is kinematic, so the object gets
    /// trigger contacts without gravity moving it. Unity 2D reports trigger contacts only when one
    /// of the pair has a Rigidbody2D.
    /// </summary>
    static void Trigger(GameObject go, Vector2 size, bool body = false)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = size;
        if (body)
        {
            go.AddComponent<Rigidbody2D>().isKinematic = true;
        }
    }

    [Fact]
    public void J57_AHookedFishIsPulledUpAndCountedForItsKind()
    {
        // One fish spawns, because MaxFishCount is 1, so FindObjectOfType finds the only one.
        var controller = FishPond(true);
        Host.Frame();

        var fish = UnityEngine.Object.FindObjectOfType<Fish>();
        // The enum kind comes from the clone's name. Example: "X(Clone)" parses as X.
        var kind = (FishCategory)Enum.Parse(typeof(FishCategory), fish.name.Replace("(Clone)", ""));
        int fishScore = fish.m_fishScore;
        // Press and release at the origin drop the hook. The fish must be caught within 2 seconds
        // and then removed within 4.
        Host.SetMouse(Vector3.zero, true);
        Host.Frame();
        Host.SetMouse(Vector3.zero, false);
        Assert.True(Until(() => fish.CatchStatus, 2));
        Assert.True(Hook.HookStatus);
        Assert.True(Until(() => fish == null, 4));

        // One fish of that kind is counted, the score text shows its score, and the hook is free
        // again.
        Assert.Equal(1, FishingController.GetFishCount);
        Assert.Equal(1, FishingController.FishTotalCountRecordDictionary[kind]);
        Assert.Equal(fishScore.ToString(), controller.ScoreText.text);
        Assert.False(Hook.HookStatus);

        // 20 seconds run out the fishing clock. The result is stored as FishingGame with the
        // fish's score, and the game moves on to MiniGameScore through Loading.
        Host.Run(20);
        Assert.Equal(MiniGameCategory.FishingGame, MiniGameScoreController._MiniGameCategory);
        Assert.Equal(fishScore, (int)MiniGameScoreController._PlayerScore);
        Assert.Equal("MiniGameScore", Loading.NextScene);
        Assert.Equal("Loading", Host.SceneName);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J57_AHookedFishThatEscapesIsNotCountedAndFreesTheHook()
    {
        var controller = FishPond(false);
        // Set before the first frame, so the spawned fish escapes for sure once hooked.
        controller.FishDataList.ForEach(data => data.EscapeProbability = 1);
        Host.Frame();

        var fish = UnityEngine.Object.FindObjectOfType<Fish>();
        var hook = UnityEngine.Object.FindObjectOfType<Hook>();
        var start = hook.transform.position;
        Host.SetMouse(Vector3.zero, true);
        Host.Frame();
        Host.SetMouse(Vector3.zero, false);
        Assert.True(Until(() => fish.CatchStatus, 2));
        Assert.True(Until(() => fish == null, 4));

        Assert.False(Hook.HookStatus);
        // An escape leaves an Explosion effect and counts nothing. Within 3 seconds the hook is
        // back at its start and a new fish has spawned.
        Assert.NotNull(Host.Find("Explosion(Clone)"));
        Assert.Equal(0, FishingController.GetFishCount);
        Assert.All(FishingController.FishTotalCountRecordDictionary.Values, count => Assert.Equal(0, count));
        Assert.Equal("0", controller.ScoreText.text);
        Assert.True(Until(() => hook.transform.position == start && UnityEngine.Object.FindObjectOfType<Fish>() != null, 3));
        Assert.Empty(Host.Errors);
    }

    // The fishing scene: one spawn point, a pond of one fish, the hook above it; the score area if asked.
    static FishingController FishPond(bool withScoreArea)
    {
        foreach (FishCategory each in Enum.GetValues(typeof(FishCategory)))
        {
            Prefab("MiniGame/FishingGame/Fish/" + each, fish => Trigger(fish, new Vector2(1f, 0.6f), true));
        }
        Prefab("MiniGame/FishingGame/Effects/GetFish");
        Prefab("MiniGame/FishingGame/Effects/Explosion");
        // The score effect carries a TextMeshPro named Number for the points it shows.
        Prefab("MiniGame/FishingGame/Effects/GetScore", effect => Child<TextMeshPro>(effect, "Number"));

        var root = Root();
        var camera = MainCamera(root);
        var move = camera.AddComponent<CameraMove>();
        move.fishPanel = Child<SpriteRenderer>(root, "FishPanel").transform;
        // The fish panel gets a 1200 by 600 sprite for CameraMove.
        move.fishPanel.GetComponent<SpriteRenderer>().sprite = Sprite.Create(new Texture2D(1200, 600), new Rect(0, 0, 1200, 600), new Vector2(0.5f, 0.5f));
        var timer = GameTimer(root, 20);
        // The 20-second clock is enabled and runs from the start, with no scene of its own at its
        // end.
        timer.GetComponent<TimerController>().IsEnabled = true;
        var spawn = Child(root, "SpawnPoint");
        spawn.transform.position = new Vector3(-3f, -1.5f, 0);
        var controller = Child<FishingController>(root, "FishingController");
        controller.SpawnPointArray = new[] { spawn.transform };
        // One fish at a time keeps each test's fish unambiguous.
        controller.MaxFishCount = 1;
        controller.ScoreText = Child<TextMeshProUGUI>(root, "Score");
        var hook = Child<Hook>(root, "Hook");
        hook.transform.position = new Vector3(-3f, 2.5f, 0);
        Trigger(hook.gameObject, new Vector2(1f, 0.5f), true);
        if (withScoreArea)
        {
            var scoreArea = Child(root, "ScoreArea");
            scoreArea.tag = "ScoreArea";
            // The score area spans y 2.25 to 3.75 around y 3. The hook starts at y 2.5, inside it,
            // and a fish pulled back up to there lands in it. The escape test leaves the area out.
            scoreArea.transform.position = new Vector3(-3f, 3f, 0);
            Trigger(scoreArea, new Vector2(3f, 1.5f));
        }
        root.SetActive(true);
        return controller;
    }

    [Fact]
    public void J58_AFrisbeeThrownAtTheBossHitsItForScoreAndCombo()
    {
        // Inactive holder for the frisbee and boss templates the manager copies.
        var prefabs = Root("Prefabs");
        var frisbee = Child<FrisbeeControl>(prefabs, "Frisbee");
        frisbee.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
        // Trigger sizes are in canvas units, since the frisbee and the animals live under the
        // Canvas.
        Trigger(frisbee.gameObject, new Vector2(50f, 50f));
        frisbee.FrisbeeScaleGo = Child(frisbee.gameObject, "Scale");
        frisbee.FrisbeeAnime = frisbee.gameObject.AddComponent<Animator>();
        var boss = Child<Frisbee_Animales_Control>(prefabs, "Boss");
        boss.Type = Frisbee_Animal_Type.BOSS;
        // Three HP, so one hit leaves 2. Equal min and max speed give a fixed pace.
        boss.SelfStatus.HP = 3;
        boss.MinSpeed = boss.MaxSpeed = 0.5f;
        boss.gameObject.AddComponent<Animator>();
        Child<Image>(boss.gameObject, "BossFace");
        Trigger(boss.gameObject, new Vector2(200f, 200f));

        var root = Root();
        MainCamera(root);
        var canvas = Child(root, "Canvas");
        // The manager places frisbees under Frisbee(G) and animals under the UP, Center and Down
        // lanes of Animal(G).
        Child(canvas, "Frisbee(G)");
        var animals = Child(canvas, "Animal(G)");
        foreach (string line in new[] { "UP", "Center", "Down" })
        {
            Child(animals, line);
        }
        var manager = Child<FrisbeeManager>(root, "FrisbeeManager");
        manager.TargetCanves = canvas.transform;
        manager.Arrow = Child<RectTransform>(root, "Arrow").gameObject;
        manager.Frisbee = frisbee.gameObject;
        // A 10-second clock whose end loads MiniGameScore.
        manager.CountDownTimer = GameTimer(root, 10, "MiniGameScore");
        manager.ScoreText = Child<TextMeshProUGUI>(root, "Score");
        manager.ComboText = Child<TextMeshProUGUI>(prefabs, "Combo").gameObject;
        manager.TipsPos = Child(root, "Tips").transform;
        manager.TipsUi = Child<Image>(root, "TipsUi");
        manager.Animals_BossTipsUi = new[] { Art("BossTip") };
        manager.Animals_BossTips = new[] { Child(prefabs, "BossTipBoard") };
        manager.Animals_Boss = new[] { boss.gameObject };
        // The boss is also the only normal animal, and one boss is set for the UP lane, so exactly
        // one animal appears.
        manager.Animals_Normal = new[] { boss.gameObject };
        manager.levelsetting.UP_BossNum = 1;
        manager.LeftPoint = new[] { 0, 1, 2 }.Select(i => Child(root, "Left" + i)).ToArray();
        manager.RightPoint = new[] { 0, 1, 2 }.Select(i => Child(root, "Right" + i)).ToArray();
        for (int i = 0; i < 3; i++)
        {
            // Lane ends for i = 0, 1, 2 are at y 300, 0 and -300, with the left end at x -400 and
            // the right end at x 400.
            manager.LeftPoint[i].transform.localPosition = new Vector3(-400f, 300f - 300f * i, 0);
            manager.RightPoint[i].transform.localPosition = new Vector3(400f, 300f - 300f * i, 0);
        }
        root.SetActive(true);
        Host.Frame();
        // The game and its clock start after the first frame, once every Awake and Start has run.
        manager.TimeStart();
        manager.CountDownTimer.GetComponent<TimerController>().StartTimerOn();
        Host.Frame();

        var target = manager.Animals_Ctrl.Single();
        var thrown = manager.FrisbeeGo;
        // Press at the origin, drag to the boss and release throws the frisbee at it.
        Host.SetMouse(Vector3.zero, true);
        Host.Frame();
        Host.SetMouse(target.transform.position, true);
        Host.Frame();
        Host.SetMouse(target.transform.position, false);
        Host.Frame();
        Assert.True(thrown.GetComponent<FrisbeeControl>().IsShoot);
        // The manager hands out a new frisbee once the thrown one is used up. The check waits for
        // this before reading the hit.
        Assert.True(Until(() => manager.FrisbeeGo != thrown, 1));

        // One hit takes 1 HP and gives 20 points and a combo of 1.
        Assert.Equal(2, target.SelfStatus.HP);
        Assert.Equal(20f, manager.levelsetting.Score);
        Assert.Equal("20", manager.ScoreText.text);
        Assert.Equal(1, manager.ComboNum);

        // 11 seconds pass the 10-second clock. The result holds FrisbeeGame with score 20 and
        // combo 1.
        Host.Run(11);
        Assert.Equal(MiniGameCategory.FrisbeeGame, MiniGameScoreController._MiniGameCategory);
        Assert.Equal(20, (int)MiniGameScoreController._PlayerScore);
        Assert.Equal(1, (int)MiniGameScoreController._ComboScore);
        Assert.Equal("Loading", Host.SceneName);
        Assert.Equal("MiniGameScore", Loading.NextScene);
        Assert.Empty(Host.Errors);
    }

    // The pinball scene: the stage panels, penguins and ball Resources load, the game clock, the shopping cart
    // with its top edge, and the controller.
    static PinballController BuildPinball(int seconds)
    {
        foreach (PinBallPanelCategory panel in Enum.GetValues(typeof(PinBallPanelCategory)))
        {
            Prefab("MiniGame/PinBallGame/StagePanel/" + panel);
        }
        foreach (PenguinCategory penguin in Enum.GetValues(typeof(PenguinCategory)))
        {
            Prefab("MiniGame/PinBallGame/Role/" + penguin, go =>
            {
                go.AddComponent<Animator>();
                go.AddComponent<AudioSource>();
                go.AddComponent<PenguinWalk>();
                var body = Child<SpriteRenderer>(go, "Body");
                // The Penguin tag is on the Body child, not on the root.
                body.gameObject.tag = "Penguin";
            });
        }
        Prefab("MiniGame/PinBallGame/Ball/BallWhite", go =>
        {
            go.tag = "Ball";
            go.AddComponent<SpriteRenderer>();
            go.AddComponent<Rigidbody2D>();
            go.AddComponent<CircleCollider2D>().radius = 0.2f;
            var ball = go.AddComponent<PinBallBase>();
            ball.LogoObj = Child(go, "Logo");
            ball.LogoObj.SetActive(false);
        });

        var root = Root();
        MainCamera(root);
        GameTimer(root, seconds);
        var cart = Child<SpriteRenderer>(root, "shopping_cart");
        cart.gameObject.tag = "ShoppingCart";
        // The cart sits at y -2. Its TopEdge child is a 6 by 0.5 trigger that catches falling
        // balls.
        cart.sprite = Art("Cart");
        cart.transform.position = new Vector3(0, -2f, 0);
        var edge = Child<ShoppingCartEvent>(cart.gameObject, "TopEdge");
        edge.gameObject.AddComponent<AudioSource>();
        Trigger(edge.gameObject, new Vector2(6f, 0.5f));
        var controller = Child<PinballController>(root, "PinballController");
        controller.PlayerScoreText = Child<TextMeshProUGUI>(root, "Score");
        root.SetActive(true);
        return controller;
    }

    /// <summary>
    /// The expected score change for each ball category. The catch test looks up the caught ball's
    /// category here.
    /// </summary>
    static readonly Dictionary<BallCategory, int> BallScores = new Dictionary<BallCategory, int>
    {
        { BallCategory.BallPupple, -10 }, { BallCategory.BallGreen, -8 }, { BallCategory.BallWhite, -5 },
        { BallCategory.BallYellow, -2 }, { BallCategory.BallPuppleSuper, 20 }, { BallCategory.BallRedSuper, 5 },
        { BallCategory.BallGreenSuper, 8 }, { BallCategory.BallYellowSuper, 10 }, { BallCategory.BallWhiteSuper, 15 },
        { BallCategory.BallActivity, 10 }
    };

    [Fact]
    public void J56_APenguinDropsABallThatTheCartCatchesForItsScore()
    {
        var controller = BuildPinball(8);
        Host.Frame();
        // Started after the first frame, when the scene has finished starting.
        controller.StartPinball();
        var cart = GameObject.Find("shopping_cart");

        Assert.True(Until(() => UnityEngine.Object.FindObjectOfType<PenguinWalk>() != null, 2));
        var ball = UnityEngine.Object.FindObjectOfType<PinBallBase>();
        // A new ball starts above y 3 and must land in the cart within 3 seconds, which puts it
        // under the cart.
        Assert.True(ball.transform.position.y > 3f);
        Assert.True(Until(() => ball.transform.parent == cart.transform, 3));

        Assert.True(ball.IsAlreadyEntered);
        int score = BallScores[ball.CurrentCategory];
        Assert.Equal(score.ToString(), controller.PlayerScoreText.text);

        // The rest of the 8-second clock runs out, and the result moves on to MiniGameScore.
        Host.Run(7);
        Assert.Equal(MiniGameCategory.PinBallGame, MiniGameScoreController._MiniGameCategory);
        Assert.Equal("MiniGameScore", Loading.NextScene);
        Assert.Equal("Loading", Host.SceneName);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J56_GeneralBallsComeWithTheirConfiguredWeights()
    {
        var controller = BuildPinball(60);
        // 3000 draws of the private GetFireBallCategory for general balls.
        var drawn = Enumerable.Range(0, 3000).Select(i => (BallCategory)Call(controller, "GetFireBallCategory", PinBallFireCategory.GeneralBall)).ToList();
        Func<BallCategory, int> count = kind => drawn.Count(k => k == kind);

        // A ratio of 1.5 leaves room for random spread while still telling the heavier kind from
        // the lighter one.
        Assert.True(count(BallCategory.BallPupple) > 1.5 * count(BallCategory.BallYellow));
        Assert.True(count(BallCategory.BallGreen) > 1.5 * count(BallCategory.BallWhite));
        Assert.True(count(BallCategory.BallPuppleSuper) > 1.5 * count(BallCategory.BallGreenSuper));
    }

    /// <summary>
    /// These names serve as prefab names, keys of the hunted counts, Count_ text names, prefixes of
    /// the PlayerPrefs score keys and prefixes of the logo prefabs.
    /// </summary>
    static readonly string[] Animals = { "Animal_Cattle", "Animal_Chicken", "Animal_Pig", "Animal_Sheep" };

    static GameObject At(GameObject parent, string name, float x, float y)
    {
        var go = Child(parent, name);
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    // The hunting scene: the camera with the controllers and the player (gun and fire point), the canvas, the
    // clock, the spawn points, and the prefabs that Resources loads.
    static HuntingController BuildHunt(int seconds)
    {
        Prefab("MiniGame/Hunting/Map/HuntingPanel_Type00", map =>
        {
            map.tag = "HuntingMap";
            Trigger(map, new Vector2(20f, 20f));
        });
        foreach (string animal in Animals)
        {
            Prefab("MiniGame/Hunting/Animals/" + animal, go =>
            {
                go.AddComponent<AnimalController>().Sound = Resources.Load<AudioClip>("Catch");
                Trigger(go, new Vector2(1.5f, 1.5f));
            });
        }
        Prefab("MiniGame/Hunting/Animals/Meat/meat");
        Prefab("MiniGame/Hunting/Bullet/NetCatch");
        Prefab("MiniGame/Hunting/Player/Bearface/BearFace0");
        Prefab("MiniGame/Hunting/Bullet/Bullet", go =>
        {
            go.tag = "HuntingBullet";
            var bullet = go.AddComponent<Bullet>();
            // Bullets fly at 40 units a second and last 1 second, with kinematic bodies for
            // trigger hits.
            bullet.shootSpeed = 40f;
            bullet.bulletSurvivalTime = 1f;
            go.AddComponent<CircleCollider2D>().radius = 0.5f;
            go.AddComponent<Rigidbody2D>().isKinematic = true;
        });

        var root = Root();
        var camera = MainCamera(root);
        var hunting = camera.AddComponent<HuntingController>();
        // The player moves at normal speed, can shoot every 0.3 seconds and stays stunned for 1
        // second.
        hunting.bearSpeedBonus = 1f;
        hunting.bearShootCD = 0.3f;
        hunting.bearFaintTime = 1f;
        camera.AddComponent<FaintDetector>();
        camera.AddComponent<AccelerationSensorController>();
        camera.AddComponent<MyTouchScript>();
        Child<Animator>(camera, "TouchPanel");
        var player = Child(camera, "Player");
        // The player sits at y -3 under the camera. Shots leave from Gun/FirePoint.
        player.transform.position = new Vector3(0, -3f, 0);
        player.AddComponent<Animator>();
        player.AddComponent<PlayerMove>();
        player.AddComponent<PlayerOwnTimer>();
        Trigger(player, new Vector2(3f, 1f), true);
        Child(Child(player, "Gun"), "FirePoint");
        var canvas = Child(root, "HuntingCanvas");
        Child(canvas, "Blank");
        Child(canvas, "TimeIsUp");
        foreach (string animal in Animals)
        {
            Child<Text>(canvas, "Count_" + animal);
        }
        Child(root, "Block");
        GameTimer(root, seconds);

        var spawner = Child<AnimalSpawnController>(root, "AnimalSpawnController");
        // Animals come every 0.5 to 1 seconds from P0 at (0, 3) and from the side points H0 to H2.
        spawner.spawnRateMin = 0.5f;
        spawner.spawnRateMax = 1f;
        At(Child(root, "AnimalSpawnPos"), "P0", 0, 3f);
        var sides = Child(root, "AnimalSpawnPosH");
        At(sides, "H0", -6f, 2f);
        At(sides, "H1", 6f, 2f);
        At(sides, "H2", -6f, 1f);
        var obstacles = Child<ObstacleSpawn>(root, "ObstacleSpawn");
        obstacles.spawnRateMin = 1f;
        // An obstacle comes each second at (0, 1), in the player's upward line.
        obstacles.spawnRateMax = 1f;
        At(Child(root, "ObstaclePos"), "O0", 0, 1f);
        root.SetActive(true);
        // Registered once the scene is there: the stand-in runs Awake on an object taken out of its holder.
        Prefab("MiniGame/Hunting/Obstacle/obstacle_Type01", go => { go.tag = "HuntingObstacle_pond"; go.AddComponent<ObstacleController>(); Trigger(go, new Vector2(1f, 1f)); });
        Prefab("MiniGame/Hunting/Obstacle/obstacle_Type02", go => { go.tag = "HuntingObstacle_tree"; go.AddComponent<ObstacleController>(); Trigger(go, new Vector2(1f, 1f)); });
        return hunting;
    }

    static void Tap(Vector3 at)
    {
        // A single finger with id 0 touching down, followed by one frame to handle it.
        Host.SetTouches(new Touch { fingerId = 0, position = at, phase = TouchPhase.Began });
        Host.Frame();
    }

    [Fact]
    public void J55_TiltSteersANetCatchesAnAnimalAnObstacleStunsAndTimeUpShowsTheBoard()
    {
        var hunting = BuildHunt(10);
        Host.Frame();
        // The hunt waits with time stopped until StartGame.
        Assert.Equal(0f, Time.timeScale);
        hunting.StartGame();
        var player = GameObject.Find("Player");
        var move = player.GetComponent<PlayerMove>();

        // Tilting right for half a second must move the player past x 0.5.
        Host.SetAcceleration(new Vector3(0.5f, 0, 0));
        Host.Run(0.5f);
        Assert.True(player.transform.position.x > 0.5f);
        Host.SetAcceleration(Vector3.zero);

        string caught = null;
        // Each pass, when shooting is allowed, taps 0.5 below the current animal. The loop stops
        // once any kind has a catch within 6 seconds.
        Assert.True(Until(() =>
        {
            var animal = UnityEngine.Object.FindObjectOfType<AnimalController>();
            if (animal != null && move.canShoot)
            {
                caught = animal.name.Replace("(Clone)", "");
                Tap(animal.transform.position + new Vector3(0, -0.5f, 0));
            }
            return Animals.Any(a => AnimalSpawnController._HuntedAnimalsDictionary[a] > 0);
        }, 6));
        // Single requires exactly one kind caught, once.
        caught = Animals.Single(a => AnimalSpawnController._HuntedAnimalsDictionary[a] > 0);
        Assert.Equal(1, AnimalSpawnController._HuntedAnimalsDictionary[caught]);
        Assert.Equal("1", GameObject.Find("Count_" + caught).GetComponent<Text>().text);

        // An obstacle then stuns the player: no shooting, the faint animation flag set and tilt
        // control off.
        Assert.True(Until(() => !move.canShoot, 6));
        Assert.True(player.GetComponent<Animator>().GetBool("isFaint"));
        Assert.False(Camera.main.GetComponent<AccelerationSensorController>().canBeControl);

        // At time up the hunt saves the count under "<animal>_Score", stores a positive hunting
        // score and opens the score scene.
        Assert.True(Until(() => Host.SceneName == "HuntingAnimal_Score", 12));
        Assert.Equal(1, PlayerPrefs.GetInt(caught + "_Score"));
        Assert.Equal(MiniGameCategory.HuntingGame, MiniGameScoreController._MiniGameCategory);
        Assert.True(MiniGameScoreController._PlayerScore > 0);

        var board = BuildBoard();
        Host.Frame();
        // The board shows only the caught kind's logo.
        Assert.Equal(new[] { caught + "_Logo(Clone)" }, board.GetComponentsInChildren<Transform>().Where(t => t.name.EndsWith("_Logo(Clone)")).Select(t => t.name));
        Assert.Empty(Host.Errors);
    }

    // The HuntingAnimal_Score scene: the board with 4 places for a logo, a tens and a units digit.
    static GameObject BuildBoard()
    {
        foreach (string animal in Animals)
        {
            Prefab("MiniGame/Hunting/Hunting_Score/AnimalLogo/Prefabs/" + animal + "_Logo");
        }
        for (int digit = 0; digit < 10; digit++)
        {
            Prefab("MiniGame/Hunting/Hunting_Score/Number/Prefab/num_" + digit);
        }
        var root = Root();
        var board = Child(root, "Score_Board");
        foreach (string places in new[] { "LogoPosition", "TensNumPosition", "UnitsNumPosition" })
        {
            var parent = Child(root, places);
            for (int i = 0; i < 4; i++)
            {
                At(parent, "P" + i, i, 0);
            }
        }
        Child<HuntingScoreController>(root, "HuntingScoreController");
        root.SetActive(true);
        return board;
    }

    [Fact]
    public void J55_ASecondHuntInTheSessionShowsEachKindOnceOnTheBoard()
    {
        // Two hunts built and reloaded in one session. The board must still list each kind once.
        for (int hunt = 0; hunt < 2; hunt++)
        {
            BuildHunt(5);
            Host.Frame();
            UnityEngine.SceneManagement.SceneManager.LoadScene("HuntingAnimal");
            Host.Frame();
        }
        foreach (string animal in Animals)
        {
            // 12 of each kind gives a tens digit of 1 for all four.
            AnimalSpawnController._HuntedAnimalsDictionary[animal] = 12;
        }

        var board = BuildBoard();
        Host.Frame();

        Assert.Equal(Animals.Select(a => a + "_Logo(Clone)"), board.GetComponentsInChildren<Transform>().Where(t => t.name.EndsWith("_Logo(Clone)")).Select(t => t.name));
        // Four num_1 clones: the tens digit of 12 for each of the four kinds.
        Assert.Equal(4, board.GetComponentsInChildren<Transform>().Count(t => t.name == "num_1(Clone)"));
        Assert.Empty(Host.Errors);
    }
}
