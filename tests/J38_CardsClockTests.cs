/*
 * Checks the gift cards, the stage clock and the clock's Kuso events on a built stage. GiftCanvas
 * assembles a card canvas whose cards each call one CardControl method, named as a string and
 * invoked through reflection, so each test chooses the effect by its method name. Clock tests run
 * frames through Host and read stage.Timer.TimeNow, which falls as time passes. The Kuso tests
 * register prefab assets under their Cooking or MainMenu paths before StageScene.Build, so the
 * clock's events can load a tank, parrots or a gift stacker. Money effects are read back from
 * CookingManager.BillScore.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J38_CardsClockTests : GameTest
{
    // The prefab "Cooking/Prefab/Kuso/Tank_Full": the tank's control on a child, as GetComponentInChildren finds it.
    static void RegisterTank()
    {
        var tank = Kept("Tank_Full");
        // The tank's control sits on a child named Tank under the registered root, not on the root
        // itself.
        Add<Kuso_TankControl>("Tank", tank.transform);
        Host.RegisterAsset("Cooking/Prefab/Kuso/Tank_Full", tank);
    }

    // Canvas_UI_Gift: CardManager's countdown over two cards, each with a CardControl whose one effect always wins.
    static CardManager GiftCanvas(string effect)
    {
        var root = new GameObject("Canvas_UI_Gift");
        // The root stays inactive while it is wired. Unity does not wake components on an inactive
        // object, so CardManager and each CardControl start only at SetActive(true), with every
        // field already set.
        root.SetActive(false);
        var manager = root.AddComponent<CardManager>();
        var timer = new GameObject("Timer");
        timer.transform.SetParent(root.transform, false);
        manager.Timer = timer.AddComponent<TextMeshProUGUI>();
        manager.Card_All = root.AddComponent<AnimatorImageTools>();
        // Each test uses exactly two cards, and they are indexed 0 and 1 in Cards.
        manager.Cards = new Button[2];
        for (int i = 0; i < 2; i++)
        {
            var card = new GameObject("Card_" + i);
            card.transform.SetParent(root.transform, false);
            manager.Cards[i] = card.AddComponent<Button>();
            card.AddComponent<Image>();
            card.AddComponent<AnimatorImageTools>();
            var control = card.AddComponent<CardControl>();
            control.Canvas_UI_Gift = root;
            var face = new GameObject("Face");
            face.transform.SetParent(card.transform, false);
            control.CardImage = face.AddComponent<Image>();
            var text = new GameObject("Text");
            text.transform.SetParent(card.transform, false);
            control.CardIText = text.AddComponent<TextMeshProUGUI>();
            // Each card has one entry with chance 100, and its UnityEvent is created here so the
            // listener below has an event to join.
            var data = new CardControl.CardEventData { CardChance = 100, CardFunction = new UnityEngine.Events.UnityEvent() };
            // The method is looked up by name only when the card fires and is called with no
            // arguments, so effect must be the name of a public parameterless CardControl method.
            data.CardFunction.AddListener(() => typeof(CardControl).GetMethod(effect).Invoke(control, null));
            control.CardEffect = new[] { data };
        }
        root.SetActive(true);
        return manager;
    }

    [Fact]
    public void J38_UnchosenCardIsPickedAtTheEndOfTheCountdownAndAddsTime()
    {
        var stage = StageScene.Build();
        Host.Frame();
        var cards = GiftCanvas("Fade_AddTime20");
        Host.Frame();
        // The cards' animation pauses the game and then starts the countdown.
        cards.Card_All.TimeScaleCtrl(0);
        cards.Card_All.AnimeatorHandler();
        // TimeNow is read after the handler starts the countdown, so the expected value is exactly
        // this reading plus 20.
        int before = stage.Timer.TimeNow;

        // No card is clicked here. The wait ends once the countdown turns off its Timer text, with
        // a bound of 8.
        Assert.True(Until(() => !cards.Timer.gameObject.activeSelf, 8));

        // Fade_AddTime20 adds 20 to the clock and writes "+20" on the clock's text; a reading of
        // 100 before becomes 120.
        Assert.Equal(before + 20, stage.Timer.TimeNow);
        Assert.Equal("+20", stage.Timer.TextCtrl.text);
        // Either card may be the one picked automatically, so the check only asks that some card
        // shows the TM_Fate_1 text.
        Assert.Contains(cards.Cards, c => c.GetComponent<CardControl>().CardIText.text == GameData.GameTextList["TM_Fate_1"].Text);
        Assert.Empty(Host.Errors);
    }

    // The player's own pick stops the countdown; the chance card pays 2000 into the bill.
    [Fact]
    public void J38_ChosenCardStopsTheCountdownAndPaysIntoTheBill()
    {
        StageScene.Build();
        Host.Frame();
        var cards = GiftCanvas("Chance_AddMoney2000");
        Host.Frame();
        cards.Card_All.AnimeatorHandler();
        // Card 1 is clicked right after the countdown starts, before the 8 seconds run below, so
        // the player's pick comes first.
        cards.Cards[1].onClick.Invoke();
        Host.Run(8);

        Assert.False(cards.Timer.gameObject.activeSelf);
        // The bill starts empty in a fresh stage, so after this card it holds exactly 2000.
        Assert.Equal(2000, (int)(float)CookingManager.BillScore);
        Assert.Empty(Host.Errors);
    }

    // The chosen card's other effects: half the income again as a bonus, a faster assistant, the kitchenware at
    // its next level's speed, no assistant, and more patience in the customers who come after it.
    [Theory]
    [InlineData("Fade_AddExp50", "Fate_4")]
    [InlineData("Chance_UpAssistanSp", "Chance_3")]
    [InlineData("Chance_LessAssistant", "Chance_1")]
    [InlineData("Chance_UpFoodSp", "Chance_7")]
    [InlineData("Chance_AddRoleWaitTime8", "Chance_8")]
    public void J38_ChosenCardTakesItsEffectOnTheStage(string effect, string face)
    {
        var stage = StageScene.Build();
        Host.Frame();
        var cards = GiftCanvas(effect);
        Host.Frame();
        // The move speed is read before the card, so the UpAssistanSp case can compare it with 1.5
        // times this value.
        float pace = stage.Assistant.assistantControl.moveSpeed;
        cards.Card_All.AnimeatorHandler();
        cards.Cards[1].onClick.Invoke();
        Host.Frame();

        // The clicked card's face shows the text under "TM_" plus the face argument; for example,
        // Chance_UpAssistanSp expects TM_Chance_3.
        Assert.Equal(GameData.GameTextList["TM_" + face].Text, cards.Cards[1].GetComponent<CardControl>().CardIText.text);
        switch (effect)
        {
            case "Fade_AddExp50":
                // Fade_AddExp50 leaves the static CardControl.BonusScore at 0.5.
                Assert.Equal(0.5f, (float)CardControl.BonusScore);
                break;
            case "Chance_UpAssistanSp":
                Assert.Equal(1.5f, stage.Assistant.assistantControl.EventSpeedBonus);
                Assert.Equal(pace * 1.5f, stage.Assistant.assistantControl.moveSpeed);
                break;
            case "Chance_LessAssistant":
                // the assistant walks off and leaves the stage
                var assistant = stage.Assistant.gameObject;
                // The assistant object must become inactive, with a bound of 25.
                Assert.True(Until(() => !assistant.activeSelf, 25));
                break;
            case "Chance_UpFoodSp":
                Assert.NotEmpty(stage.Manager.KitchenwareDataList);
                // Only kitchenware that has a next level is checked. Each item's SubCount and
                // SubTime must equal its next-level values, and the list must not be empty.
                Assert.All(stage.Manager.KitchenwareDataList.Where(k => k.IsHasNextLV), k =>
                {
                    Assert.Equal(k.NextLVSubCount, k.SubCount);
                    Assert.Equal(k.NextLVSubTime, k.SubTime);
                });
                break;
            default:
                // Customers start coming only now (RoleManager's Auto setting), all after the card.
                stage.Roles.Setting.Auto = true;
                RoleControl role = null;
                Assert.True(Until(() => (role = UnityEngine.Object.FindObjectOfType<RoleControl>()) != null, 30));
                // 60 + 8: both the order wait and the outdoor wait carry the 8 from
                // Chance_AddRoleWaitTime8 on top of 60.
                Assert.Equal(60 + 8, role.DataCtrl.WaitTime_Order);
                Assert.Equal(60 + 8, role.DataCtrl.WaitTime_OutDoor);
                break;
        }
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J39_ClockBringsTheTankPaidOffAndEndsTheStageAtTimeUp()
    {
        RegisterTank();
        // The stage is built only after the tank prefab is registered, so the clock's event can
        // load it.
        var stage = StageScene.Build(1, 100);
        stage.Timer.gameObject.AddComponent<TestTimeUp>();
        Host.Frame();
        // The manager must hold the stage's assistant as its assistantMissionManager after the
        // first frame.
        Assert.Same(stage.Assistant, stage.Manager.assistantMissionManager);

        Kuso_TankControl tank = null;
        // The tank must appear within a bound of 65.
        Assert.True(Until(() => (tank = UnityEngine.Object.FindObjectOfType<Kuso_TankControl>()) != null, 65));
        // The range is written as 120 minus time passed. The tank may come 29 to 61 units in, so
        // TimeNow lies between 59 and 91.
        Assert.InRange(stage.Timer.TimeNow, 120 - 61, 120 - 29);
        // The tank asks for money: the game stops until the player answers.
        Assert.True(Until(() => Time.timeScale == 0, 5));
        Assert.True(stage.Manager.UICtrl.Tips.activeSelf);
        // Kuso_Ask_Y answers yes. One frame later the tank is gone and the bill, which started at
        // 0, reads -200.
        stage.Manager.Kuso_Ask_Y();
        Host.Frame();

        Assert.Equal(-200, (int)(float)CookingManager.BillScore);
        Assert.Null(UnityEngine.Object.FindObjectOfType<Kuso_TankControl>());
        // At time-up the scene switches to Loading with MainMenu queued as the next scene, with a
        // bound of 100.
        Assert.True(Until(() => Host.SceneName == "Loading", 100));
        Assert.Equal("MainMenu", Loading.NextScene);
        Assert.Empty(Host.Errors);
    }

    // The speed button steps x1 → x1.5 → x2 → x4 → pause: the clock runs four times as fast, then stands still.
    [Fact]
    public void J39_SpeedButtonSpeedsUpAndPausesTheClock()
    {
        var stage = StageScene.Build();
        var button = new GameObject("Speed");
        var speed = button.AddComponent<Set_Project_Time>();
        var label = new GameObject("Text");
        label.transform.SetParent(button.transform, false);
        label.AddComponent<Text>();
        Host.Frame();
        // The label reads X1 after the first frame, before any press.
        Assert.Equal("X1", label.GetComponent<Text>().text);
        // Three presses step from x1 through x1.5 and x2 to x4. Over 5 seconds the clock then
        // falls by about 20, and the range 19 to 21 allows for frame rounding.
        for (int i = 0; i < 3; i++)
        {
            speed.Set_Time_Scale();
        }
        int before = stage.Timer.TimeNow;
        Host.Run(5);
        Assert.InRange(before - stage.Timer.TimeNow, 19, 21);

        // The fourth press pauses: the label shows "||" and TimeNow does not change over 3
        // seconds.
        speed.Set_Time_Scale();
        before = stage.Timer.TimeNow;
        Host.Run(3);

        Assert.Equal("||", label.GetComponent<Text>().text);
        Assert.Equal(before, stage.Timer.TimeNow);
        Assert.Empty(Host.Errors);
    }

    // A tapped tip coin pays 5% of its money into the bill and is gone.
    [Fact]
    public void J39_TappedTipCoinPaysIntoTheBill()
    {
        StageScene.Build();
        Host.Frame();
        // The coin comes from the Test/Money resource. Its Money is set before the first frame
        // runs on it.
        var coin = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Test/Money"));
        coin.GetComponent<MoneyControl>().Money = 300;
        Host.Frame();
        Host.SendMouse(coin, "OnMouseDown");
        Host.Frame();

        // 5% of 300 is 15. The tip counter goes to 1, and the destroyed coin compares equal to
        // null.
        Assert.Equal(15, (int)(float)CookingManager.BillScore);
        Assert.Equal(1, (int)CookingManager.AC_GetTipCount);
        Assert.True(coin == null);
        Assert.Empty(Host.Errors);
    }

    // The stage's Kuso event on the clock: the two singing parrots ask for money (the game stops), unpaid they
    // leave after their show; the forklift sets down a gift that opens by itself into the card canvas.
    [Theory]
    [InlineData(10002)]
    [InlineData(10003)]
    public void J39_ClockBringsTheParrotsOrTheGiftStacker(int kuso)
    {
        foreach (var name in new[] { "Parrot_A", "Parrot_B" })
        {
            // Each parrot prefab carries its Kuso_ParrotControl on a child, as the tank does.
            var parrot = Kept(name);
            new GameObject("Parrot").AddComponent<Kuso_ParrotControl>().transform.SetParent(parrot.transform, false);
            Host.RegisterAsset("Cooking/Prefab/Kuso/" + name, parrot);
        }
        var sc = Kept("Gift_Stacker").AddComponent<StackerControl>();
        sc.AnimCtrl = sc.gameObject.AddComponent<Animator>();
        // The stacker gets six body sprites, two move positions, (3, 0) and the origin, and a gift
        // box whose GiftControl the gift branch later expects to be gone.
        sc.Body = new SpriteRenderer[6];
        for (int i = 0; i < 6; i++)
        {
            sc.Body[i] = new GameObject("Body_" + i).AddComponent<SpriteRenderer>();
            sc.Body[i].transform.SetParent(sc.transform, false);
        }
        sc.MovePos = new[] { new Vector3(3, 0), Vector3.zero };
        sc.GiftBox = Kept("GiftBox");
        sc.GiftBox.AddComponent<SpriteRenderer>();
        sc.GiftBox.AddComponent<Assets.Resource.UserInfo.GiftControl>();
        Host.RegisterAsset("MainMenu/Prefab/Transportation/Gift_Stacker", sc.gameObject);
        // The gift canvas is registered as an empty object; the test only needs its clone to
        // appear.
        Host.RegisterAsset("Common/Prefab/UI/Canvas_UI_Gift", Kept("Canvas_UI_Gift"));
        var stage = StageScene.Build(1, 100);
        // kusoTypeIndex is set before the first frame: 10002 brings the parrots and 10003 the gift
        // stacker.
        stage.Loader.kusoTypeIndex = kuso;
        Host.Frame();

        if (kuso == 10002)
        {
            // The parrots' request stops the game; both parrots are in the scene when the time
            // scale reaches 0.
            Assert.True(Until(() => Time.timeScale == 0, 70));
            Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<Kuso_ParrotControl>().Length);
            // Kuso_Ask_N refuses, so both parrots leave within 6 and the bill stays at 0.
            stage.Manager.Kuso_Ask_N();
            Assert.True(Until(() => UnityEngine.Object.FindObjectOfType<Kuso_ParrotControl>() == null, 6));
            Assert.Equal(0, (int)(float)CookingManager.BillScore);
        }
        else
        {
            Assert.True(Until(() => Host.Find("Canvas_UI_Gift(Clone)") != null, 90));
            // By the time the canvas clone exists, no GiftControl remains in the scene.
            Assert.Null(UnityEngine.Object.FindObjectOfType<Assets.Resource.UserInfo.GiftControl>());
        }
        Assert.Empty(Host.Errors);
    }

    // The pause button (CookingTimePause) stops the clock; play lets it run again.
    [Fact]
    public void J39_PauseButtonStopsTheClock()
    {
        var stage = StageScene.Build();
        var pause = new GameObject("Pause").AddComponent<Button>();
        var control = pause.gameObject.AddComponent<CookingTimePause>();
        // The pause button calls PauseTime and a separate play button calls ReturnPlay on the same
        // CookingTimePause.
        pause.onClick.AddListener(control.PauseTime);
        var play = new GameObject("Play").AddComponent<Button>();
        play.onClick.AddListener(control.ReturnPlay);
        Host.Frame();
        pause.onClick.Invoke();
        int before = stage.Timer.TimeNow;
        Host.Run(3);
        Assert.Equal(before, stage.Timer.TimeNow);

        play.onClick.Invoke();
        Host.Run(3);

        // After play, 3 seconds take 2 to 4 off the clock. It is measured from the reading taken
        // at pause, because the paused seconds did not count.
        Assert.InRange(before - stage.Timer.TimeNow, 2, 4);
        Assert.Empty(Host.Errors);
    }
}
