/*
 * Exercises the activity pages, the friends panel and the recommended restaurant row. Each
 * component's Inspector wiring is built by hand with small helpers; the tests then invoke buttons
 * and read texts, interactable flags and the requests recorded by the stub server. Page creates an
 * ActionManager on an inactive object so every field and the page's init listener are set before
 * activation. Replies come from the server's data files. Answer sets the reply for a call, and
 * some tests clear it afterwards with Server.SetResponse(name, null). Sent lists the bodies sent
 * for a call, and LastHintFrame gives the latest hint dialog, whose Content text or Yes button the
 * tests read or press.
 */
using Assets.Resource.Common;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J09_ActivitiesFriendsTests : GameTest
{
    static TextMeshProUGUI Text(string name, Transform parent)
    {
        return Add<TextMeshProUGUI>(name, parent);
    }

    // A claim button as the activity rows hold it: its label is its first child.
    static Button ClaimButton(Transform parent)
    {
        var button = Add<Button>("Button", parent);
        Text("Label", button.transform);
        return button;
    }

    /// <summary>
    /// Each image sits on its own Slot object under parent; Images("Type", 3, t) gives Type0, Type1
    /// and Type2 under Slot0, Slot1 and Slot2.
    /// </summary>
    static Image[] Images(string name, int count, Transform parent)
    {
        return Enumerable.Range(0, count).Select(i => Add<Image>(name + i, Make("Slot" + i, parent).transform)).ToArray();
    }

    /// <summary>
    /// Unlike Images, these texts are direct children of parent, named name0 to name(count-1).
    /// </summary>
    static TextMeshProUGUI[] Texts(string name, int count, Transform parent)
    {
        return Enumerable.Range(0, count).Select(i => Text(name + i, parent)).ToArray();
    }

    // An activity page: the manager stays inactive until its Inspector fields and page init are set, then opens.
    static ActionManager Page(ActionManager_Type type, Action<ActionManager, Transform> fill, Func<ActionManager, UnityEngine.Events.UnityAction> init)
    {
        // The object starts inactive so the component's startup cannot run before the fields below
        // and the init listener are set.
        var go = Make("ActionPage_" + type);
        go.SetActive(false);
        var manager = go.AddComponent<ActionManager>();
        manager.ManagerType = type;
        fill(manager, go.transform);
        // init receives the manager so a caller can hand over a method of that same instance, for
        // example m => m.Init_CheckList.
        manager.InitActionInfo.AddListener(init(manager));
        // Activation comes last; anything wired after this line would be missing when the page
        // starts.
        go.SetActive(true);
        return manager;
    }

    // The friends panel: its three pages (friends, invitations, search).
    static FriendSystemController FriendSystem()
    {
        // Only an empty limited array and three page objects are set. Indices 0, 1 and 2 are the
        // friends, invitations and search pages, which is how RefreshFriendSystemData(n) is used
        // below.
        var system = Add<FriendSystemController>("FriendSystem");
        system.ItemControllerLimitedArray = new ItemControllerLimited[0];
        system.PanelObjArray = new[] { Make("Friends", system.transform), Make("Invitations", system.transform), Make("Search", system.transform) };
        return system;
    }

    // A row of the friends panel (FriendItem) with its photo, map, texts and join button.
    static FriendItem FriendRow(Transform parent)
    {
        var item = Add<FriendItem>("FriendItem", parent);
        item.Main = new FriendItem.MainComponent
        {
            FriendPhotoImage = Add<Image>("Photo", item.transform),
            LocalMapImage = Add<Image>("Map", item.transform),
            LocalMapSpriteList = Enum.GetNames(typeof(CountryCategory)).Select(n => new Sprite { name = n }).ToList(),
            LocalMapText = Text("MapText", item.transform),
            StageLVText = Text("Stage", item.transform),
            FriendNicknameText = Text("Nickname", item.transform),
            LastLoginTimeText = Text("LastLogin", item.transform),
            LastLoginTimeUnitText = Text("LastLoginUnit", item.transform),
            JoinBtn = Add<Button>("Join", item.transform),
        };
        return item;
    }

    static string HintText(string key)
    {
        // Reads the expected message for a key from the game's text table.
        return GameData.GameTextList[key].Text;
    }

    [Fact]
    public void J09_SignInClaimsTodaysRewardAndTopUpShowsItsDays()
    {
        var signIn = Page(ActionManager_Type.CheckList, (m, t) =>
        {
            // Mission is the template row; the page fills Content with rows built from it.
            m.checkList.Content = Make("Content", t);
            m.checkList.CheckMarkLog = Text("CheckMarkLog", t);
            m.checkList.CheckMarkStatus = Text("CheckMarkStatus", t);
            var row = Add<ActionControl>("Mission", t);
            row.ActionType = Action_Type.CheckList;
            row.CheckList.image = Add<Image>("Image", row.transform);
            row.CheckList.checkMark = Make("Image_CheckMark", row.transform);
            row.CheckList.giftNum = Text("GiftNum", row.transform);
            row.CheckList.button = Add<Button>("Button", row.transform);
            m.checkList.Mission = row;
        }, m => m.Init_CheckList);
        // One frame lets the page run its init.
        Host.Frame();

        // One row per day of the month; the days before today are checked, today's can be claimed.
        var rows = signIn.checkList.Content.GetComponentsInChildren<ActionControl>();
        // The quantities come from the stub data in row order. Row 0 is checked and row 1 is
        // claimable, which gives the 1/7 log.
        Assert.Equal(new[] { "100", "2", "1", "3", "200", "2", "3" }, rows.Select(r => r.CheckList.giftNum.text));
        Assert.Equal(new[] { true, false, false, false, false, false, false }, rows.Select(r => r.CheckList.checkMark.activeSelf));
        Assert.Equal(new[] { false, true, false, false, false, false, false }, rows.Select(r => r.CheckList.button.interactable));
        Assert.Equal("1/7", signIn.checkList.CheckMarkLog.text);

        // The claim reply is the stored monthly data with ReceiveStatus set to 1; it is answered
        // for this click only and cleared right after.
        var claimed = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(Path.Combine(Server.DataFolder, "CheckMonthlyActivityReward.json")));
        claimed["ReceiveStatus"] = 1;
        Answer("CheckMonthlyActivityReward", claimed.ToString());
        rows[1].CheckList.button.onClick.Invoke();
        Server.SetResponse("CheckMonthlyActivityReward", null);

        // Claiming the second row sends activity 102; afterwards its mark shows, its button locks
        // and the log rises to 2/7.
        Assert.Contains("\"ActivityID\":102", Assert.Single(Sent("ReceiveActivityReward")));
        Assert.True(rows[1].CheckList.checkMark.activeSelf);
        Assert.False(rows[1].CheckList.button.interactable);
        Assert.Equal("2/7", signIn.checkList.CheckMarkLog.text);
        Assert.Equal(signIn.CheckMarkStatusFrame_1, signIn.checkList.CheckMarkStatus.text);
        // The hint dialog's Content text must be the TM_CheckGet message.
        Assert.Equal(HintText("TM_CheckGet"), LastHintFrame().transform.Find("Content").GetComponent<Text>().text);

        // Top-up: the latest run of days in the frame (rewards with fewer than three items too), the older below.
        var topUp = Page(ActionManager_Type.AddVaule, (m, t) =>
        {
            m.addValue.Content = Make("Content", t);
            // AddValueInfo is the frame for the latest run, and Mission is the template for the
            // older rows placed in Content.
            var info = Add<ActionControl>("AddValueInfo", t);
            info.AddVaule.MissionInfo = Text("Info", info.transform);
            // Each row gets three type images and three bonus texts.
            info.AddVaule.MissionType = Images("Type", 3, info.transform);
            info.AddVaule.MissionBouns = Texts("Bouns", 3, info.transform);
            info.AddVaule.button = ClaimButton(info.transform);
            m.addValue.AddValueInfo = info;
            var row = Add<ActionControl>("Mission", t);
            row.AddVaule.MissionInfo = Text("Info", row.transform);
            row.AddVaule.MissionType = Images("Type", 3, row.transform);
            row.AddVaule.MissionBouns = Texts("Bouns", 3, row.transform);
            row.AddVaule.button = ClaimButton(row.transform);
            m.addValue.Mission = row;
        }, m => m.init_AddVaule);
        Host.Frame();

        Assert.Empty(Host.Errors);
        // The frame text comes straight from the stub data. The frame's claim button is open,
        // while the single older row's button is closed.
        Assert.Equal("已連續儲值1天", topUp.addValue.AddValueInfo.AddVaule.MissionInfo.text);
        Assert.True(topUp.addValue.AddValueInfo.AddVaule.button.interactable);
        var older = Assert.Single(topUp.addValue.Content.GetComponentsInChildren<ActionControl>());
        Assert.Equal("Top up 1 day", older.AddVaule.MissionInfo.text);
        Assert.False(older.AddVaule.button.interactable);

        // Claiming from the frame sends activity 131 and locks its button. Last is used because
        // the sign-in claim earlier in this test also sent ReceiveActivityReward.
        topUp.addValue.AddValueInfo.AddVaule.button.onClick.Invoke();
        Assert.Contains("\"ActivityID\":131", Sent("ReceiveActivityReward").Last());
        Assert.False(topUp.addValue.AddValueInfo.AddVaule.button.interactable);
    }

    [Fact]
    public void J10_FriendQuestShowsTheInviteCodeAndClaimsAFriendsReward()
    {
        var quest = Page(ActionManager_Type.FriendQuest, (m, t) =>
        {
            m.friendQuest.Content = Make("Content", t);
            m.friendQuest.TextCode = Text("TextCode", t);
            m.friendQuest.TextProgress = Text("TextProgress", t);
            m.friendQuest.AddFriend = Add<Button>("AddFriend", t);
            var row = Add<ActionControl>("Mission", t);
            row.FriendQuest.FriendPhoto = Add<Image>("Photo", row.transform);
            row.FriendQuest.FriendName = Text("Name", row.transform);
            row.FriendQuest.FriendProgress = Text("Progress", row.transform);
            row.FriendQuest.button = ClaimButton(row.transform);
            m.friendQuest.Mission = row;
        }, m => m.Init_FriendQuest);
        Host.Frame();
        Host.Frame();

        // The code, the 1/2 progress and the two friend rows come from the stub data; only Lulu,
        // at 15/15, can be claimed.
        Assert.Equal("AB12C", quest.friendQuest.TextCode.text);
        Assert.Equal("1/2", quest.friendQuest.TextProgress.text);
        Assert.True(quest.friendQuest.AddFriend.gameObject.activeSelf);
        Assert.Equal(new[] { "Lulu", "Momo" }, quest.MissionList.Select(r => r.FriendQuest.FriendName.text));
        Assert.Equal(new[] { "15/15", "6/15" }, quest.MissionList.Select(r => r.FriendQuest.FriendProgress.text));
        Assert.Equal(new[] { true, false }, quest.MissionList.Select(r => r.FriendQuest.button.interactable));

        // A claim sends the friend's activity member.
        quest.MissionList[0].FriendQuest.button.onClick.Invoke();
        // The request carries that friend's member ID from the stub data.
        Assert.Contains("8a3e51c4-2d6f-4b7a-9c10-3f5e6d7a8b21", Assert.Single(Sent("ReceiveActivityFriendshipReward")));
        Assert.Equal(HintText("TM_CheckGet"), LastHintFrame().transform.Find("Content").GetComponent<Text>().text);

        // The invite code of another player: five characters are sent, others refused at once.
        var code = Add<InputField>("InviteCode");
        code.text = "XY9";
        // A three-character code is refused before any request. The five-character code is then
        // sent and brings up the success hint.
        quest.AddFriend(code);
        Assert.Empty(Sent("InputActivityInviteCode"));
        code.text = "XY987";
        quest.AddFriend(code);
        Assert.Contains("XY987", Assert.Single(Sent("InputActivityInviteCode")));
        Assert.Equal(HintText("TM_AddHashTag_Success"), LastHintFrame().transform.Find("Content").GetComponent<Text>().text);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J11_BonusShopExchangesAProductForPoints()
    {
        var shop = Page(ActionManager_Type.BounsPoints, (m, t) =>
        {
            // Only Content_Points, BounsNum and the product row template are wired, and
            // Init_BounsPoint_Points fills them.
            m.bounsPoints.Content_Points = Make("Content_Points", t);
            m.bounsPoints.BounsNum = Text("BounsNum", t);
            var row = Add<ActionControl>("Mission_Points", t);
            row.Points.image_Type = Add<Image>("Image", row.transform);
            row.Points.InfoName = Text("Name", row.transform);
            row.Points.InfoContent = Text("Content", row.transform);
            row.Points.InfoDate = Text("Date", row.transform);
            row.Points.InfoSell = Text("Sell", row.transform);
            row.Points.InfoSell_Points = Text("SellPoints", row.transform);
            row.Points.InfoGiftNum = Text("GiftNum", row.transform);
            row.Points.button = ClaimButton(row.transform);
            m.bounsPoints.Missison_Points = row;
        }, m => m.Init_BounsPoint_Points);
        Host.Run(0.5f);

        // The stub data holds one product: 100 points, 10 sets left, ending on the listed date.
        var product = Assert.Single(shop.bounsPoints.Content_Points.GetComponentsInChildren<ActionControl>());
        Assert.Equal("Bear plush", product.Points.InfoName.text);
        Assert.Equal("100", product.Points.InfoSell_Points.text);
        Assert.Equal("剩餘10組", product.Points.InfoGiftNum.text);
        Assert.EndsWith("2030/12/31", product.Points.InfoDate.text);

        product.Points.button.onClick.Invoke();

        // The exchange sends product 300, and the balance text then reads 120.
        Assert.Contains("\"ProductID\":300", Assert.Single(Sent("GetBonusProductCoupon")));
        Assert.Equal("120", shop.bounsPoints.BounsNum.text);
        Assert.Equal(HintText("TM_HintConvert_OK_Tips"), LastHintFrame().transform.Find("Content").GetComponent<Text>().text);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J12_AcceptingAnInvitationMakesAFriend()
    {
        var system = FriendSystem();
        // The row is parented to the invitations page, index 1.
        var item = FriendRow(system.PanelObjArray[1].transform);

        // Page 1 is loaded and half a second is run before UpdateItem(0) fills the row from the
        // first invitation.
        system.RefreshFriendSystemData(1);
        Host.Run(0.5f);
        item.UpdateItem(0);

        Assert.True(system.PanelObjArray[1].activeSelf);
        Assert.False(system.PanelObjArray[0].activeSelf);
        Assert.Equal("Kiki#2003", item.Main.FriendNicknameText.text);
        Assert.Equal("TW", item.Main.LocalMapImage.sprite.name);

        // Confirming asks first; no request is sent until the hint's Yes button is pressed.
        item.JoinFriend("Confirming");
        Assert.Empty(Sent("ConfirmFriendInvitation"));
        LastHintFrame().transform.Find("Yes").GetComponent<Button>().onClick.Invoke();
        Host.Run(0.5f);

        Assert.Contains("0c5a73e6-4f81-4d9c-9e32-5b7a8f9c0d43", Assert.Single(Sent("ConfirmFriendInvitation")));
        // After confirming, the friend count is 3 and GetFriendInvitation has been sent more than
        // once, so the list was fetched again.
        Assert.Equal(3, (int)PlayerData.Instance.FriendData.FriendCount);
        Assert.NotEmpty(Sent("GetFriendInvitation").Skip(1));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J12_RecommendedRestaurantRowSendsAFriendInvitation()
    {
        // Only the Main parts the row uses are wired.
        var row = Add<Assets.Resource.MyRestaurant.FriendRestaurantItem>("FriendRestaurantItem");
        row.Main = new Assets.Resource.MyRestaurant.FriendRestaurantItem.MainComponent
        {
            FriendPhotoImage = Add<Image>("Photo", row.transform),
            FriendNicknameText = Text("Nickname", row.transform),
            PrestigeLvText = Text("PrestigeLv", row.transform),
            LikeCountText = Text("LikeCount", row.transform),
            MakeFoodCountText = Text("MakeFoodCount", row.transform),
            SelectImage = Add<Image>("Select", row.transform),
            SendInvitationBtn = Add<Button>("SendInvitation", row.transform),
        };
        // Loads the recommended restaurants into PlayerData before the row reads entry 0.
        PlayerData.Instance.GetRecommendRestaurantDataAsync();
        Host.Run(0.5f);
        row.UpdateItem(0);

        Assert.StartsWith("Kiki#", row.Main.FriendNicknameText.text);
        Assert.True(row.Main.SendInvitationBtn.gameObject.activeSelf);

        // Sending hides the button and shows the already-sent hint, and the stored entry's
        // IsAddFriend is still false.
        row.SendFriendInvitation();

        Assert.Contains("0c5a73e6-4f81-4d9c-9e32-5b7a8f9c0d43", Assert.Single(Sent("SendFriendInvitation")));
        Assert.False(row.Main.SendInvitationBtn.gameObject.activeSelf);
        Assert.False(PlayerData.Instance.FriendData.Data_Restaurant[0].IsAddFriend);
        Assert.Equal(HintText("TM_IsAlreadySendInvitation"), LastHintFrame().transform.Find("Content").GetComponent<Text>().text);
        Assert.Empty(Host.Errors);
    }

    // The other J9 pages: weekly bag, VIP card and daily bonus list the server's rows; a claim sends its activity.
    [Theory]
    [InlineData(ActionManager_Type.Lottery, "Clear 5 stages|Serve 20 customers", "True|True", 120)]
    [InlineData(ActionManager_Type.VIPCard, "30|30", "True|True", 160)]
    [InlineData(ActionManager_Type.BounsPoints, "Login|Invite a friend|Clear a stage|Achievement", "True|True|False|True", 164)]
    public void J09_WeeklyBagVipCardAndDailyBonusClaimTheirRewards(ActionManager_Type type, string titles, string claimable, int firstId)
    {
        // title and button pick the field each page type fills: the lottery info text, the VIP
        // card's first content text, or the daily row's content.
        Func<ActionControl, TextMeshProUGUI> title = r => type == ActionManager_Type.Lottery ? r.Lottery.MissionInfo
            : type == ActionManager_Type.VIPCard ? r.VIPcard.TextContent[0] : r.Daily.InfoContent;
        Func<ActionControl, Button> button = r => type == ActionManager_Type.Lottery ? r.Lottery.button
            : type == ActionManager_Type.VIPCard ? r.VIPcard.button : r.Daily.button;
        GameObject content = null;
        Page(type, (m, t) =>
        {
            // One row carries the fields of all three kinds, and the VIP and daily buttons are the
            // lottery button, so a single template serves each case.
            content = Make("Content", t);
            var row = Add<ActionControl>("Mission", t);
            row.Lottery.MissionInfo = Text("Info", row.transform);
            row.Lottery.MissionNum = Text("Num", row.transform);
            row.Lottery.MissionType = Images("Type", 3, row.transform);
            row.Lottery.MissionBouns = Texts("Bouns", 3, row.transform);
            row.Lottery.button = ClaimButton(row.transform);
            row.VIPcard.MissionInfo = Text("Level", row.transform);
            row.VIPcard.TextContent = Texts("Content", 1, row.transform);
            row.VIPcard.button = row.Lottery.button;
            row.Daily.InfoName = Text("Name", row.transform);
            row.Daily.InfoContent = Text("DailyContent", row.transform);
            row.Daily.button = row.Lottery.button;
            // Content and the template are shared by all three sections, so whichever init runs
            // finds them.
            m.lottery.Content = m.vipCard.Content = m.bounsPoints.Content_Daily = content;
            m.lottery.Mission = m.vipCard.Mission = m.bounsPoints.Missison_Daily = row;
        }, m => type == ActionManager_Type.Lottery ? m.Init_Lottery : type == ActionManager_Type.VIPCard ? m.Init_VIPCard : m.Init_BounsPoints_Daily);
        Host.Frame();

        var rows = content.GetComponentsInChildren<ActionControl>();
        // Titles and claimable flags are joined with | to compare with the InlineData strings; for
        // example, the daily case expects four rows with the third one not claimable.
        Assert.Equal(titles, string.Join("|", rows.Select(r => title(r).text)));
        Assert.Equal(claimable, string.Join("|", rows.Select(r => button(r).interactable)));
        if (type == ActionManager_Type.VIPCard)
        {
            // For the VIP card, the first row's level text is the TM_VipCard_LV1 message.
            Assert.Equal(HintText("TM_VipCard_LV1"), rows[0].VIPcard.MissionInfo.text);
        }

        // Claiming the first row sends firstId (120, 160 or 164) and locks the button. Its first
        // child label, placed there by ClaimButton, then reads TM_Received.
        button(rows[0]).onClick.Invoke();

        Assert.Contains("\"ActivityID\":" + firstId, Assert.Single(Sent("ReceiveActivityReward")));
        Assert.False(button(rows[0]).interactable);
        Assert.Equal(HintText("TM_Received"), button(rows[0]).transform.GetChild(0).GetComponent<TextMeshProUGUI>().text);
        Assert.Equal(HintText("TM_CheckGet"), LastHintFrame().transform.Find("Content").GetComponent<Text>().text);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J11_CouponsShowTheirRedeemCodeAndARedeemCodeGivesItsRewards()
    {
        var tips = Make("BounsLog_Tips");
        // The tips panel starts hidden, so showing it can only be the coupon button's doing.
        tips.SetActive(false);
        var page = Page(ActionManager_Type.BounsPoints, (m, t) =>
        {
            m.bounsPoints.Content_BounsLog = Make("Content_BounsLog", t);
            m.bounsPoints.BounsLog_Tips = tips;
            var row = Add<ActionControl>("Mission_BounsLog", t);
            row.Bounslog.image_Type = Add<Image>("Image", row.transform);
            row.Bounslog.InfoName = Text("Name", row.transform);
            row.Bounslog.InfoContent = Text("Content", row.transform);
            row.Bounslog.InfoDate = Text("Date", row.transform);
            row.Bounslog.button = Add<Button>("Button", row.transform);
            row.Bounslog.button_TM = Text("Label", row.Bounslog.button.transform);
            m.bounsPoints.Missison_BounsLog = row;
        }, m => m.Init_BounsPoints_BounsLog);
        Host.Run(0.5f);

        // There is one coupon in the stub data; its button label ends with the redeem code and its
        // date text ends with the expiry.
        var coupon = Assert.Single(page.bounsPoints.Content_BounsLog.GetComponentsInChildren<ActionControl>());
        Assert.Equal("Free drink", coupon.Bounslog.InfoName.text);
        Assert.EndsWith("DRINK-0001", coupon.Bounslog.button_TM.text);
        Assert.EndsWith("2030/12/31", coupon.Bounslog.InfoDate.text);
        coupon.Bounslog.button.onClick.Invoke();
        Assert.True(tips.activeSelf);

        // A reward panel prefab is built and registered under its resource path so the redeem code
        // step can create it.
        var item = Make("RewardItem");
        var reward = item.AddComponent<RewardItem>();
        reward.RewardImage = Add<Image>("Image", item.transform);
        reward.RewardQty = Text("Qty", item.transform);
        var panel = Make("Canvas_RewardPanel");
        var info = panel.AddComponent<RewardInfo>();
        info.RewardPanel = Make("Panel", panel.transform);
        info.RewardItemPrefab = item;
        Host.RegisterAsset("Common/Prefab/UI/Canvas_RewardPanel", panel);
        var code = Add<InputField>("GiftCode");
        code.text = "GIFT2024";
        // Entering GIFT2024 sends it in InputRedeemCode, and the panel then shown lists quantities
        // 10 and 5.
        page.InputGiftCode(code);

        Assert.Contains("GIFT2024", Assert.Single(Sent("InputRedeemCode")));
        var shown = UnityEngine.Object.FindObjectOfType<RewardInfo>();
        Assert.Equal(new[] { "10", "5" }, shown.RewardPanel.GetComponentsInChildren<RewardItem>().Select(r => r.RewardQty.text));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J12_FriendsPanelSendsAnInvitationAndDeletesAFriend()
    {
        var system = FriendSystem();
        // The search text holds a name and a hashtag; the request carries them apart as SearchName
        // Kiki and HashTag 2003.
        system.SearchInputField = Add<InputField>("SearchInput", system.transform);
        system.SearchInputField.text = "Kiki#2003";
        // Here the row is parented to the system itself, so the same row serves both the search
        // and the friends page.
        var item = FriendRow(system.transform);

        // A search result: its invitation is sent once the player says yes, and the search is shown again.
        system.RefreshFriendSystemData(2);
        Host.Run(0.5f);
        item.UpdateItem(0);
        Assert.Equal("Kiki#2003", item.Main.FriendNicknameText.text);
        Assert.Contains("\"SearchName\":\"Kiki\",\"HashTag\":2003", Sent("SearchFriendByNickname").Last());
        item.JoinFriend("Search");
        LastHintFrame().transform.Find("Yes").GetComponent<Button>().onClick.Invoke();
        Host.Run(0.5f);
        Assert.Contains("0c5a73e6-4f81-4d9c-9e32-5b7a8f9c0d43", Assert.Single(Sent("SendFriendInvitation")));
        // After the invitation is sent, the search page (index 2) is active again.
        Assert.True(system.PanelObjArray[2].activeSelf);

        // A friend: deleted once the player says yes; the friend count is the server's, the friends tab shows.
        system.RefreshFriendSystemData(0);
        Host.Run(0.5f);
        item.UpdateItem(1);
        Assert.Equal("Momo#2002", item.Main.FriendNicknameText.text);
        // Deleting asks first; DeleteFriend is sent only when Yes is pressed, and the count is 1
        // right after.
        item.DeleteFriend("Friend");
        Assert.Empty(Sent("DeleteFriend"));
        LastHintFrame().transform.Find("Yes").GetComponent<Button>().onClick.Invoke();
        Assert.Contains("9b4f62d5-3e70-4c8b-8d21-4a6f7e8b9c32", Assert.Single(Sent("DeleteFriend")));
        Assert.Equal(1, (int)PlayerData.Instance.FriendData.FriendCount);
        Host.Run(0.5f);
        // Exactly two GetFriendData requests are expected by this point, and the friends page
        // (index 0) is active.
        Assert.Equal(2, Sent("GetFriendData").Count);
        Assert.True(system.PanelObjArray[0].activeSelf);
        Assert.Empty(Host.Errors);
    }
}
