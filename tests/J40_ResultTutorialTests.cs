/*
 * Checks the result board after a stage, the retry path back to the level map, and the order
 * tutorial. BuildResult builds the bill board and puts ShowBill on the main camera, with the bill
 * inactive and CookingScoreManager disabled, so each test can see ShowBill turn them on after its
 * delay. Before building the board, tests set the bill in CookingManager and script the server's
 * UpdatePlayerStageData answer with Answer. They then read the request back with Sent and check
 * stars, rows, buttons and the recipe gift.
 */
using Newtonsoft.Json.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class J40_ResultTutorialTests : GameTest
{
    /// <summary>
    /// Holds the parts of the board that the result tests assert on.
    /// </summary>
    class Result
    {
        public ShowBill Show;
        public CookingScoreManager Score;
        public GameObject[] Stars;
        public GameObject Button;
        public GameObject Disqualified;
    }

    /// <summary>
    /// Creates name as a child of parent through Make with the parent's transform.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        return Make(name, parent.transform);
    }

    // The result board of the Cooking scene: ShowBill on the main camera, the bill (CookingScoreManager) with its
    // texts, stars, dish-row prefab and list, the pay hand (RandomPay), the buttons and the recipe gift.
    static Result BuildResult()
    {
        var r = new Result();
        var canvas = new GameObject("Canvas_Result");
        var bill = Child(canvas, "Bill");
        bill.SetActive(false);
        var score = bill.AddComponent<CookingScoreManager>();
        score.enabled = false;
        // The score disabled here is what the full-bill test later sees enabled.
        score.guestCountText = Child(bill, "Guest").AddComponent<Text>();
        score.scoreText = Child(bill, "Score").AddComponent<Text>();
        score.scoreText.gameObject.AddComponent<Animator>().enabled = false;
        score.expText = Child(bill, "Exp").AddComponent<Text>();
        r.Stars = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            r.Stars[i] = Child(bill, "Star_" + i);
            r.Stars[i].SetActive(false);
        }
        score.stars = r.Stars;
        // Each name here is also a CookingScoreManager field. Set is given each name with its
        // inactive object, and the board reads DisqualifiedObj back through that field, so the
        // names must match the fields exactly.
        foreach (string n in new[] { "scorePassObj", "scoreFailObj", "guestPassObj", "guestFailObj", "DisqualifiedObj" })
        {
            var go = Child(bill, n);
            go.SetActive(false);
            Set(score, n, go);
        }
        r.Disqualified = score.DisqualifiedObj;
        var list = Child(bill, "DishList");
        list.AddComponent<Image>();
        // One column, so each dish in the bill gets its own row under DishList.
        list.AddComponent<GridLayoutGroup>().constraintCount = 1;
        list.AddComponent<AdjustScrollPanel>();
        score.dishScoreCollection = list;
        score.dishScorePrefab = DishRowPrefab();
        var pay = Child(bill, "Pay");
        pay.AddComponent<Image>();
        // RandomPay gets two blank sprites to choose between.
        pay.AddComponent<RandomPay>().payHands = new[] { new Sprite(), new Sprite() };
        score.payObj = pay;

        var camera = Camera.main.gameObject;
        r.Show = camera.AddComponent<ShowBill>();
        // A delay of 1 keeps the wait short compared with the runs of 8 and 12 used by the tests.
        r.Show.delayTime = 1;
        r.Show.bill = bill;
        r.Button = Child(canvas, "Button_Next");
        // The Next button starts hidden and is the only entry in SetButtons; the full-bill test
        // expects it shown at the end.
        r.Button.SetActive(false);
        r.Show.SetButtons = new[] { r.Button };
        var gift = Child(canvas, "Gift");
        gift.AddComponent<Animator>();
        r.Show.Gift = gift.AddComponent<GiftController>();
        r.Show.Gift.ID = Child(gift, "Name").AddComponent<TextMeshProUGUI>();
        r.Show.Gift.FoodImage = Child(gift, "Food").AddComponent<Image>();
        // The gift starts inactive; only a bill that earns the recipe should show it.
        gift.SetActive(false);
        r.Score = score;
        return r;
    }

    static GameObject DishRowPrefab()
    {
        // The row is registered as Test/DishRow and also handed straight to dishScorePrefab.
        var row = Kept("DishRow");
        var panel = row.AddComponent<ScoreSingleDishPanel>();
        panel.dishImage = Child(row, "Image").AddComponent<Image>();
        panel.dishName = Child(row, "Name").AddComponent<Text>();
        panel.dishFinishAndDemand = Child(row, "Count").AddComponent<Text>();
        panel.dishPrice = Child(row, "Price").AddComponent<Text>();
        panel.sucess = Child(row, "Success");
        panel.fail = Child(row, "Fail");
        panel.textMeshProUGUI = Child(row, "Label").AddComponent<TextMeshProUGUI>();
        panel.labelWidth = panel.textMeshProUGUI.gameObject.AddComponent<AdjustLabelWidth>();
        Host.RegisterAsset("Test/DishRow", row);
        return row;
    }

    [Fact]
    public void J40_AFullBillGivesFiveStarsTheServerUpdateAndTheRecipeGift()
    {
        StageScene.Build(1);
        Host.Frame();
        var stage = GameData.StagesDictionary[1];
        var item = stage.StageFoodMenuItemList[0];
        // Every dish made as often as asked, enough guests, the advanced money earned.
        CookingManager.BillInfo[0].Num = Math.Max(item.Count.Value, (int)stage.PersonCount);
        CookingManager.BillScore = (int)stage.AdvancedMoney;
        // The scripted answer supplies the 20 exp and the "New Dish" recipe that the board must
        // show.
        Answer("UpdatePlayerStageData", "{\"AssistantExp\": 20, \"NewRecipeID\": \"" + item.FoodMenuItemID
            + "\", \"NewRecipeName\": \"New Dish\"}");
        var r = BuildResult();
        Host.Run(12);

        Assert.True(r.Score.enabled);
        // Exactly one UpdatePlayerStageData request is sent, and its Star field must be 5.
        var sent = JObject.Parse(Sent("UpdatePlayerStageData").Single());
        Assert.Equal(5, (int)sent["Star"]);
        Assert.Equal(5, r.Stars.Count(s => s.activeSelf));
        Assert.False(r.Disqualified.activeSelf);
        var row = r.Score.dishScoreCollection.GetComponentInChildren<ScoreSingleDishPanel>();
        Assert.True(row.sucess.activeSelf);
        Assert.True(r.Button.activeSelf);
        Assert.True(r.Show.Gift.gameObject.activeSelf);
        Assert.Equal("New Dish", r.Show.Gift.ID.text);
        Assert.Equal("20", r.Score.expText.text);
        Assert.Empty(Host.Errors);
    }

    // No guest served: only the one star every stage gives, and the bill says disqualified.
    [Fact]
    public void J40_AnEmptyBillIsDisqualifiedWithOneStar()
    {
        StageScene.Build(1);
        Host.Frame();
        CookingManager.BillScore = 0;
        var r = BuildResult();
        Host.Run(8);

        // An empty bill still sends exactly one request, with Star 1.
        Assert.Equal(1, (int)JObject.Parse(Sent("UpdatePlayerStageData").Single())["Star"]);
        Assert.Equal(1, r.Stars.Count(s => s.activeSelf));
        Assert.True(r.Disqualified.activeSelf);
        Assert.False(r.Show.Gift.gameObject.activeSelf);
        Assert.Empty(Host.Errors);
    }

    // "Retry" on the result: back on the level map, the stage's mission board opens again.
    [Fact]
    public void J40_RetryOpensTheMissionBoardOnTheLevelMap()
    {
        var retry = new GameObject("RetryStage").AddComponent<RetryStage>();
        // SetBlackBoardOn runs before the scene change; after the load the RetryStage object is
        // gone.
        retry.SetBlackBoardOn();
        SceneManager.LoadScene("LevelMap");
        Host.Frame();
        var levelManager = new GameObject("LevelManager");
        levelManager.AddComponent<UIManager>();
        // The board is built under LevelManager/Canvas_UI after the load. Two frames later it must
        // be in UIManager.instance.UIListLog.
        var board = Child(Child(levelManager, "Canvas_UI"), "Info_MissionBoard");
        Host.Frames(2);

        Assert.Contains(board, UIManager.instance.UIListLog);
        Assert.True(retry == null);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J41_OrderTutorialIsShownOnceAndTheLearnedListGoesBackAtTimeUp()
    {
        // The key is deleted both here and in finally, so the tutorial counts as unseen for this
        // test and leaves no key behind.
        PlayerPrefs.DeleteKey("Tutorial_Order");
        // The server reports tutorial 1 as learned, and the manager's list must hold exactly that
        // after its first frame.
        Answer("GetLearnedData", "{\"LearnedIDList\": [{\"LearnedID\": 1}]}");
        try
        {
            SceneManager.LoadScene("Cooking");
            Host.Frame();
            var stage = StageScene.Build(1);
            var manager = new GameObject("CookingTutorialManager").AddComponent<CookingTutorialManager>();
            manager.Tutorial_Order = new GameObject("Tutorial_Order");
            Host.RegisterAsset("Test/Tutorial_Order", manager.Tutorial_Order);
            manager.Tutorial_VIP = new GameObject("Tutorial_VIP");
            Host.RegisterAsset("Test/Tutorial_VIP", manager.Tutorial_VIP);
            Host.Frame();
            Assert.Equal(new[] { 1 }, CookingTutorialManager.LearnedTutorialList);

            // The first customer coming in shows the order tutorial and holds the game for 4 real seconds.
            stage.Roles.Create_Role();
            Assert.True(Until(() => Tutorials().Length == 1, 30));
            Assert.Equal(0, Time.timeScale);
            // The tutorial closes within 6, the time scale is back to 1, and the PlayerPrefs key
            // now marks it as seen.
            Assert.True(Until(() => Tutorials().Length == 0, 6));
            Assert.Equal(1, Time.timeScale);
            Assert.True(PlayerPrefs.HasKey("Tutorial_Order"));
            // Firing the order event by hand again creates no tutorial, because the key is set.
            manager.InstantiateTutorial_Order(stage.Roles, EventArgs.Empty);
            Host.Frame();
            Assert.Empty(Tutorials());

            // At time-up the learned list goes back to the server.
            stage.Timer.StartCoroutine((System.Collections.IEnumerator)Call(stage.Timer, "TimeIsUp_Common"));
            Host.Run(0.5f);
            // The single InsertLearnedData request carries LearnedID 1.
            Assert.Equal(1, (int)JObject.Parse(Sent("InsertLearnedData").Single())["LearnedID"]);
            Assert.Empty(Host.Errors);
        }
        finally
        {
            PlayerPrefs.DeleteKey("Tutorial_Order");
        }
    }

    static GameObject[] Tutorials()
    {
        // Only active clones of the registered Tutorial_Order object count.
        return Host.AllObjects.Where(g => g.name == "Tutorial_Order(Clone)" && g.activeInHierarchy).ToArray();
    }
}
