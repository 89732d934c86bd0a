using Newtonsoft.Json.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J40_ResultTutorialTests : GameTest
{
    class Result
    {
        public ShowBill Show;
        public CookingScoreManager Score;
        public GameObject[] Stars;
        public GameObject Button;
        public GameObject Disqualified;
    }

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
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
        foreach (string n in new[] { "scorePassObj", "scoreFailObj", "guestPassObj", "guestFailObj", "DisqualifiedObj" })
        {
            var go = Child(bill, n);
            go.SetActive(false);
            Set(score, n, go);
        }
        r.Disqualified = score.DisqualifiedObj;
        var list = Child(bill, "DishList");
        list.AddComponent<Image>();
        list.AddComponent<GridLayoutGroup>().constraintCount = 1;
        list.AddComponent<AdjustScrollPanel>();
        score.dishScoreCollection = list;
        score.dishScorePrefab = DishRowPrefab();
        var pay = Child(bill, "Pay");
        pay.AddComponent<Image>();
        pay.AddComponent<RandomPay>().payHands = new[] { new Sprite(), new Sprite() };
        score.payObj = pay;

        var camera = Camera.main.gameObject;
        r.Show = camera.AddComponent<ShowBill>();
        r.Show.delayTime = 1;
        r.Show.bill = bill;
        r.Button = Child(canvas, "Button_Next");
        r.Button.SetActive(false);
        r.Show.SetButtons = new[] { r.Button };
        var gift = Child(canvas, "Gift");
        gift.AddComponent<Animator>();
        r.Show.Gift = gift.AddComponent<GiftController>();
        r.Show.Gift.ID = Child(gift, "Name").AddComponent<TextMeshProUGUI>();
        r.Show.Gift.FoodImage = Child(gift, "Food").AddComponent<Image>();
        gift.SetActive(false);
        r.Score = score;
        return r;
    }

    static GameObject DishRowPrefab()
    {
        var holder = new GameObject("Prefab");
        holder.SetActive(false);
        var row = Child(holder, "DishRow");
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
        Server.SetResponse("UpdatePlayerStageData", "{\"AssistantExp\": 20, \"NewRecipeID\": \"" + item.FoodMenuItemID
            + "\", \"NewRecipeName\": \"New Dish\"}");
        try
        {
            var r = BuildResult();
            Host.Run(12);

            Assert.True(r.Score.enabled);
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
        finally
        {
            Server.SetResponse("UpdatePlayerStageData", null);
        }
    }
}
