/*
 * Exercises the outer My Restaurant screen, the ranking panel, friends' restaurants and the inner
 * restaurant by wiring their Unity components by hand and checking UI state and request bodies.
 * Each test sets its replies with Answer, builds root objects inactive through Top, and activates
 * them together with Wake so every Awake sees filled fields. It then steps frames through Host and
 * reads what Sent recorded per request name. Prefabs are registered as assets under fixed paths.
 * Hint dialogs are found and pressed by child name. Static state, the sleeping list and the
 * current recipe list, is cleared by Wake and Dispose so it does not carry into the next test.
 */
using Assets.Resource.Common;
using Assets.Resource.Common.Script.DataAccess.BearClient;
using Assets.Resource.MainMenu;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Tests are grouped by feature tag and each builds its own objects, so only static fields can
/// carry over from one test to another.
/// </summary>
public class J48_MyRestaurantTests : GameTest
{
    // Two restaurants: Western (in use, Plant1 on space 1) and Japanese (not in use, nothing placed).
    private const string TwoRestaurants = @"{
  ""Seat"": { ""DecorationID"": ""Chair1_4"", ""Type"": 2, ""Slot"": 10, ""Index"": 1, ""Price"": 0 },
  ""Floor"": { ""DecorationID"": ""Floor1"", ""Type"": 3, ""Slot"": 11, ""Index"": 1, ""Price"": 0 },
  ""CashRegister"": { ""DecorationID"": ""Cashier1_1"", ""Type"": 4, ""Slot"": 12, ""Index"": 1, ""Price"": 0 },
  ""SeatCount"": 4, ""MoneySaveLimit"": 1000, ""RecipeCount"": RECIPES,
  ""Restaurants"": [
    { ""Index"": 1, ""RestaurantType"": ""Western"", ""FloorLevel"": 1, ""IsUsing"": true,
      ""WallMaterial"": { ""DecorationID"": ""Wall1"", ""Type"": 0, ""Slot"": 0, ""Index"": 1, ""Price"": 0 },
      ""Dic_PositionItem"": { ""1"": { ""DecorationID"": ""Plant1"", ""Type"": 1, ""Slot"": 1, ""Index"": 1, ""Price"": 200 } } },
    { ""Index"": 2, ""RestaurantType"": ""Japanese"", ""FloorLevel"": 1, ""IsUsing"": false,
      ""WallMaterial"": { ""DecorationID"": ""Wall1"", ""Type"": 0, ""Slot"": 0, ""Index"": 2, ""Price"": 0 },
      ""Dic_PositionItem"": {} }
  ],
  ""UnusedOuterDecorations"": [ { ""DecorationID"": ""Lamp1"", ""Type"": 1, ""Slot"": 1, ""Index"": 1, ""Price"": 300 } ],
  ""UnusedInnerDecorations"": []
}";

    public override void Dispose()
    {
        // The J53 tests assign this static list directly; a static outlives the test instance, so
        // without this reset their recipe choice would reach whichever test runs next.
        RecipeNotepadController._CurrentRecipeIDList = new List<string>();
        base.Dispose();
    }

    /// <summary>
    /// Swaps the RECIPES placeholder for a number before handing the JSON over, e.g. recipeCount 0
    /// gives "RecipeCount": 0, which J50 relies on for the no-recipe hint; the default of 1 lets
    /// the inside button leave for the inner scene in J48.
    /// </summary>
    private static void UseRestaurants(int recipeCount = 1)
    {
        Answer("GetMyRestaurantData", TwoRestaurants.Replace("RECIPES", recipeCount.ToString()));
    }

    // ---------- the My Restaurant scene, as the scene file holds it ----------

    private class Scene
    {
        /// <summary>
        /// Handles that BuildScene returns so a test can reach the wired components without
        /// searching the hierarchy.
        /// </summary>
        public MyRestaurantController Controller;
        public MyRestaurantShopList Shop;
        public BuildPanel Build;
        public FriendRestaurantController Friends;
    }

    // Scene objects get their Inspector fields before Awake: they are built inactive and woken together.
    private static readonly List<GameObject> sleeping = new List<GameObject>();

    /// <summary>
    /// Makes a root, deactivates it at once and queues it for Wake, so components added afterwards
    /// get no Awake until their fields are filled.
    /// </summary>
    private static GameObject Top(string name)
    {
        GameObject go = Make(name);
        go.SetActive(false);
        sleeping.Add(go);
        return go;
    }

    /// <summary>
    /// A queued inactive root carrying one component; that component's Awake waits for Wake.
    /// </summary>
    private static T TopAdd<T>(string name) where T : Component
    {
        return Top(name).AddComponent<T>();
    }

    /// <summary>
    /// Activates the queued roots in creation order, which is also the order their Awake calls run,
    /// then empties the list so the next test starts with nothing queued.
    /// </summary>
    private static void Wake()
    {
        foreach (GameObject go in sleeping)
        {
            go.SetActive(true);
        }
        sleeping.Clear();
    }

    /// <summary>
    /// TextMeshPro text under the given parent, used for every label and number the asserts read
    /// back.
    /// </summary>
    private static TextMeshProUGUI Tmp(string name, Transform parent)
    {
        return Add<TextMeshProUGUI>(name, parent);
    }

    /// <summary>
    /// Builds one restaurant building and registers it under a path ending in its type, so each of
    /// the three types gets its own prefab.
    /// </summary>
    private static void RegisterRestaurantPrefab(string type)
    {
        GameObject root = Make("Restaurant_" + type);
        root.AddComponent<RectTransform>();
        Restaurant restaurant = root.AddComponent<Restaurant>();
        // The type string here is the one the JSON's RestaurantType names.
        restaurant.RestaurantType = type;
        ScrollText name = Add<ScrollText>("Name", root.transform);
        name.TextPro = Tmp("Text", name.transform);
        // The name starts empty so a name asserted later can only come from the restaurant data.
        name.TextPro.text = string.Empty;
        name.ScrollBar = Add<Scrollbar>("Bar", name.transform);
        restaurant.Items.RestaurantName = name;
        // Three sprites each for mask and outer look; the asserts never read them, the arrays only
        // have to be filled.
        restaurant.Items.MaskSprites = new[] { new Sprite(), new Sprite(), new Sprite() };
        restaurant.Items.OuterSprites = new[] { new Sprite(), new Sprite(), new Sprite() };
        restaurant.Items.MaskSpriteObj = Add<Image>("Mask", root.transform).gameObject;
        restaurant.Items.OuterSpriteObj = Add<Image>("Outer", root.transform).gameObject;
        restaurant.Items.WallSpriteObj = Make("Wall", root.transform);
        restaurant.Items.Materia = Add<Image>("Materia", root.transform);
        restaurant.Items.Banner = Add<Image>("Banner", root.transform);
        // Two spaces numbered 1 and 2 to match the string keys of Dic_PositionItem: key "1" puts
        // Plant1 on space 1 of the Western building, and space 2 stays empty for the lamp in J49.
        for (int i = 1; i <= 2; i++)
        {
            DecorationSpace space = Add<DecorationSpace>("Space" + i, root.transform);
            // This Toggle is what OpenSpace flips to select the space.
            space.gameObject.AddComponent<Toggle>();
            Make("Image", space.transform);
            space.PositionItem = Make("Position", space.transform);
            space.SpaceIndex = i;
            // Type 1 and floor level 1 match the decoration prefabs and the FloorLevel of both
            // restaurants in the JSON.
            space.DecorateSetType = 1;
            space.FloorLevel = 1;
            restaurant.DecorationSpaceList.Add(space);
        }
        Host.RegisterAsset("MyRestaurant/Prefab/Restaurant/Restaurant_" + type, root);
    }

    /// <summary>
    /// Registers a decoration whose ID equals its object name; the JSON and J49 refer to these IDs.
    /// </summary>
    private static void RegisterDecorationPrefab(string id)
    {
        GameObject go = Make(id);
        Decoration decoration = go.AddComponent<Decoration>();
        decoration.DecorationID = id;
        decoration.DecorateSetType = 1;
        // Sprites gets one SpriteRenderer child, so the list is never empty.
        decoration.Sprites.Add(Add<SpriteRenderer>("Sprite", go.transform));
        Host.RegisterAsset("MyRestaurant/Prefab/Decoration/" + id, go);
    }

    /// <summary>
    /// Builds a scroll-panel entry under Test/&lt;name&gt;; copies are told apart later by Unity's
    /// clone name, e.g. "BagItem(Clone)" in PanelItem.
    /// </summary>
    private static GameObject PanelItemPrefab(string name)
    {
        GameObject go = Make(name);
        DecorationPanelItem item = go.AddComponent<DecorationPanelItem>();
        item.DecoImage = Add<Image>("Image", go.transform);
        item.WearTest = Add<Button>("WearTest", go.transform);
        item.ButtonUnassign = Add<Button>("Unassign", go.transform);
        // ButtonImage is what Click invokes; ButtonUnassign takes a try-on off again in the second
        // J49 test.
        item.ButtonImage = Add<Button>("ButtonImage", go.transform);
        item.Num = Tmp("Num", go.transform);
        item.Price = Tmp("Price", go.transform);
        item.NumText = Add<Text>("NumText", go.transform);
        Host.RegisterAsset("Test/" + name, go);
        return go;
    }

    /// <summary>
    /// Registers every prefab first, then builds the queued roots in the order Wake activates them:
    /// UIManager, the camera with the controller, sky, balloons, transportation, canvas and
    /// mountain. Objects made with Make under those roots wake along with them.
    /// </summary>
    private static Scene BuildScene()
    {
        foreach (string type in new[] { "Western", "Japanese", "Chinese" })
        {
            RegisterRestaurantPrefab(type);
        }
        RegisterDecorationPrefab("Plant1");
        RegisterDecorationPrefab("Lamp1");
        RegisterDecorationPrefab("Statue1");

        // The player comes here logged in.
        UnitySingleton<PlayerData>.Instance.Nickname = "Bear";
        var scene = new Scene();
        // Queued before the camera, so UIManager wakes before the controller.
        TopAdd<UIManager>("UIManager");

        // Main Camera: the controller and its children
        GameObject camera = Top("Main Camera");
        // The MainCamera tag lets Camera.main find this object.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        // The controller sits on the camera itself, so it wakes when the camera root is activated.
        MyRestaurantController controller = camera.AddComponent<MyRestaurantController>();
        scene.Controller = controller;

        SkyController sky = TopAdd<SkyController>("Sky");
        sky.Sky.SkyObj = Make("SkyObj", sky.transform);
        sky.Cloud.CloudObj = Make("Clouds", sky.transform);
        sky.Cloud.StarObj = Make("Stars", sky.transform);
        controller.SkyController = sky;

        HotAirBalloonController balloons = TopAdd<HotAirBalloonController>("HotAirBalloons");
        balloons.Main.BoundSpawnPos_LeftTopList = new List<Transform> { Make("LeftTop", balloons.transform).transform };
        balloons.Main.BoundSpawnPos_RightBottomList = new List<Transform> { Make("RightBottom0", balloons.transform).transform, Make("RightBottom1", balloons.transform).transform };
        TransportationController traffic = Top("Transportation").AddComponent<TransportationController>();
        traffic.HotAirBalloonController = balloons;
        controller.TransportationController = traffic;

        // Canvas is a queued root; every UI object below hangs under it through ui and wakes at
        // the same moment.
        controller.Main.Canvas = Top("Canvas");
        controller.Main.InfoMenuObj = Make("InfoMenu", controller.Main.Canvas.transform);
        controller.Main.BlurImageObj = Make("Blur", controller.Main.Canvas.transform);
        controller.Main.MountainAni = TopAdd<Animator>("Mountain");

        Transform ui = controller.Main.Canvas.transform;
        controller.RestaurantItems.SwitchButton = Make("SwitchButton", ui);
        controller.RestaurantItems.Collection_DecUI = Make("DecUI", ui);
        controller.RestaurantItems.Collection_ShowMode = Make("ShowMode", ui);
        controller.RestaurantItems.Collection_MyRestaurantUI = Make("MyRestaurantUI", ui);
        controller.RestaurantItems.CloseButton = Make("CloseButton", ui);
        controller.RestaurantItems.IsActiveObj = Make("IsActive", ui);
        controller.RestaurantItems.ButtonInSideObj = Make("InsideObj", ui);
        controller.RestaurantItems.DecorationPanel = Make("DecorationPanel", ui);
        controller.RestaurantItems.ButtonActive = Add<Button>("ButtonActive", ui);
        controller.RestaurantItems.ButtonMateria = Add<Button>("ButtonMateria", ui);
        Button inside = Add<Button>("BTN_Inside", ui);
        // J48 invokes this button and expects the Loading scene with the inner scene named next;
        // J50 expects the no-recipe hint instead.
        ChangeScene change = inside.gameObject.AddComponent<ChangeScene>();
        change.ChangeButtonOption = ChangeButtonOption.OnMouseUp;
        controller.RestaurantItems.BTN_Inside = inside;

        // The decoration scroll panel (found by name by every DecorationSpace)
        GameObject panelParent = Make("ScrollParent", ui);
        MyRestaurantShopList shop = Add<MyRestaurantShopList>("DecorationScrollPanel", panelParent.transform);
        scene.Shop = shop;
        // The same shop list is reachable from the controller and from the Scene handle.
        controller.RestaurantItems.DecorationScroll = shop;
        // Three entry prefabs: the item on the selected space, items in the bag and items for
        // sale; PanelItem picks among their clones by name.
        shop.Items.CurrentPrefab = PanelItemPrefab("CurrentItem");
        shop.Items.BagPrefab = PanelItemPrefab("BagItem");
        shop.Items.SellPrefab = PanelItemPrefab("SellItem");
        shop.Items.ButtonReturn = Make("ButtonReturn", ui);
        shop.Items.ItemCollection = Make("ItemCollection", shop.transform);
        shop.Items.UI_DecoCollection = Make("DecoCollection", ui);
        shop.Items.InnerParent = Make("InnerParent", ui);
        shop.Items.OutterParent = Make("OutterParent", ui);
        shop.Items.FloorMateria = Add<Image>("FloorMateria", ui).gameObject;
        // DecorationPanel and ButtonMateria are shared with the controller, so both sides toggle
        // the same objects.
        shop.Items.DecorationPanel = controller.RestaurantItems.DecorationPanel;
        shop.Items.ButtonMateria = controller.RestaurantItems.ButtonMateria;
        shop.Items.UI_SwitchInnerOutterIMG = Add<Image>("SwitchImage", ui);
        shop.Items.CashierImage = Add<Image>("CashierImage", ui);
        shop.Items.FloorFrameImage = Add<Image>("FloorFrame", ui);
        shop.Items.SwitchInnerOutter = new[] { new Sprite(), new Sprite() };
        // Seven chair objects; each one's Image becomes its entry in ChairSprites, index for
        // index.
        shop.Items.Chairs = Enumerable.Range(0, 7).Select(i => Make("Chair" + i, ui)).ToArray();
        shop.Items.ChairSprites = shop.Items.Chairs.Select(c => c.AddComponent<Image>()).ToArray();

        // Each cart line is a clone of this row; its trash button removes that line, as the floor
        // case in the second J49 test shows.
        GameObject cartItem = Make("BuyItem");
        MyRestaurantShopItem shopItem = cartItem.AddComponent<MyRestaurantShopItem>();
        shopItem.ItemIMG = Add<Image>("Image", cartItem.transform);
        shopItem.TrashBTN = Add<Button>("Trash", cartItem.transform);
        shopItem.Price = Tmp("Price", cartItem.transform);
        shopItem.NumText = Add<Text>("NumText", cartItem.transform);
        Host.RegisterAsset("Test/BuyItem", cartItem);
        shop.ShoppingCart.BuyItemPrefab = cartItem;
        shop.ShoppingCart.Obj = Make("ShoppingCart", ui);
        shop.ShoppingCart.ItemCollection = Make("CartItems", shop.ShoppingCart.Obj.transform);
        shop.ShoppingCart.CouponObjs = new[] { Make("Coupon", shop.ShoppingCart.Obj.transform) };
        // J49 presses this coupon and expects 5 % off: 5000 gives a discount of 250 and a total of
        // 4750.
        shop.ShoppingCart.CouponObjs[0].AddComponent<Button>().onClick.AddListener(shop.UseCoupon);
        shop.ShoppingCart.ShoppingButton = Add<Button>("ShoppingButton", ui);
        shop.ShoppingCart.ShoppingButton.gameObject.AddComponent<Animator>();
        // Listeners run in the order they were added, so the cart opens before SetPayButton runs.
        shop.ShoppingCart.ShoppingButton.onClick.AddListener(shop.OpenShoppingCart);
        shop.ShoppingCart.ShoppingButton.onClick.AddListener(shop.SetPayButton);
        shop.ShoppingCart.PayButton = Add<Button>("PayButton", shop.ShoppingCart.Obj.transform);
        // J49 expects CheckOut to send one SetRestaurantDecoration carrying both the bought and
        // the equipped items.
        shop.ShoppingCart.PayButton.onClick.AddListener(shop.CheckOut);
        shop.ShoppingCart.CopponCount = Tmp("CouponCount", shop.ShoppingCart.Obj.transform);
        shop.ShoppingCart.TotalPriceText = Tmp("TotalPrice", shop.ShoppingCart.Obj.transform);
        shop.ShoppingCart.ItemCountText = Tmp("ItemCount", shop.ShoppingCart.Obj.transform);
        shop.ShoppingCart.DiscountText = Tmp("Discount", shop.ShoppingCart.Obj.transform);

        // The build panel: building sprites named <type><level>
        BuildPanel build = Make("BuildPanel", ui).AddComponent<BuildPanel>();
        scene.Build = build;
        build.ShopList = shop;
        build.Controller = controller;
        string[] types = { "Western", "Japanese", "Chinese" };
        // Local factory: Level(2) returns sprites named Western2, Japanese2 and Chinese2, which
        // lets J50 check the after-upgrade image by name.
        Sprite[] Level(int level) => types.Select(t => new Sprite { name = t + level }).ToArray();
        build.Items.level1 = Level(1);
        build.Items.level2 = Level(2);
        build.Items.level3 = Level(3);
        // One text key per type, in the same order as types.
        build.Items.TypeString = types.Select(t => "TM_" + t).ToArray();
        build.Items.Panel = Make("Panel", build.transform);
        build.Items.level1Img = Add<Image>("Level1", build.Items.Panel.transform);
        build.Items.level2Img = Add<Image>("Level2", build.Items.Panel.transform);
        build.Items.level3Img = Add<Image>("Level3", build.Items.Panel.transform);
        build.Items.BeforeUpgrade = Add<Image>("Before", build.Items.Panel.transform);
        build.Items.AfterUpgrade = Add<Image>("After", build.Items.Panel.transform);
        build.Items.BuildingArrow = Add<Image>("Arrow", build.Items.Panel.transform);
        build.Items.BuyToggle = Add<Toggle>("BuyToggle", build.Items.Panel.transform);
        build.Items.UpgradeToggle = Add<Toggle>("UpgradeToggle", build.Items.Panel.transform);
        build.Items.UpgradeButton = Add<Button>("UpgradeButton", build.Items.Panel.transform);
        build.Items.BuildingTypeName = Tmp("TypeName", build.Items.Panel.transform);
        build.Items.UpgradePrice = Tmp("UpgradePrice", build.Items.Panel.transform);
        build.Items.BuyPrice = Tmp("BuyPrice", build.Items.Panel.transform);
        build.Items.BuyPanel = Make("BuyPanel", build.Items.Panel.transform);
        build.Items.UpgradePanel = Make("UpgradePanel", build.Items.Panel.transform);
        // The panel starts hidden; J50 asserts that OpenBuildPanel shows it and a purchase hides
        // it again.
        build.Items.Panel.SetActive(false);

        // Friends' and recommended restaurants: a panel with an infinite scroll of rows each
        FriendRestaurantController friends = Make("FriendRestaurant", ui).AddComponent<FriendRestaurantController>();
        scene.Friends = friends;
        controller.FriendRestaurantController = friends;
        GameObject row = Make("FriendRow");
        row.AddComponent<RectTransform>();
        var rowItem = row.AddComponent<Assets.Resource.MyRestaurant.FriendRestaurantItem>();
        rowItem.Main.FriendPhotoImage = Add<Image>("Photo", row.transform);
        rowItem.Main.FriendNicknameText = Tmp("Nickname", row.transform);
        rowItem.Main.PrestigeLvText = Tmp("Prestige", row.transform);
        rowItem.Main.LikeCountText = Tmp("Likes", row.transform);
        rowItem.Main.MakeFoodCountText = Tmp("Foods", row.transform);
        rowItem.Main.SelectImage = Add<Image>("Select", row.transform);
        rowItem.Main.SendInvitationBtn = Add<Button>("Invite", row.transform);
        Host.RegisterAsset("Test/FriendRow", row);
        // Two of each slot, one per social category; J52 reads slot 0 for the friend list.
        friends.PanelObjArray = new GameObject[2];
        friends.Main.ScrollPanelObj = new GameObject[2];
        friends.Main.RestaurantPos = new GameObject[2];
        friends.Main.LikeBtn = new Button[2];
        friends.ItemControllerLimitedArray = new ItemControllerLimited[2];
        for (int i = 0; i < 2; i++)
        {
            friends.PanelObjArray[i] = Make("Panel" + i, friends.transform);
            friends.Main.ScrollPanelObj[i] = Make("Scroll" + i, friends.PanelObjArray[i].transform);
            friends.Main.ScrollPanelObj[i].AddComponent<EasingFunc>();
            GameObject content = Make("Content", friends.Main.ScrollPanelObj[i].transform);
            content.AddComponent<RectTransform>();
            InfiniteScroll scroll = content.AddComponent<InfiniteScroll>();
            // Each scroll clones the FriendRow prototype; InstantiateItemCount is 4, while the
            // friend list in J52 has two rows.
            scroll.ItemPrototype = row;
            scroll.InstantiateItemCount = 4;
            friends.ItemControllerLimitedArray[i] = content.AddComponent<ItemControllerLimited>();
            friends.Main.RestaurantPos[i] = Make("RestaurantPos", friends.PanelObjArray[i].transform);
            friends.Main.LikeBtn[i] = Add<Button>("Like", friends.PanelObjArray[i].transform);
            // Panels start inactive, so nothing is visible before InitFriendRestaurant.
            friends.PanelObjArray[i].SetActive(false);
        }
        friends.Main.NoFriendsImage = Add<Image>("NoFriends", friends.transform);
        friends.Main.NoFriendsImage.gameObject.SetActive(false);
        friends.BlurImageObj = Make("Blur", friends.transform);
        return scene;
    }

    /// <summary>
    /// The restaurant the controller shows right now; after SwitchRestaurant it changes, so call
    /// this again instead of keeping an old result.
    /// </summary>
    private static Restaurant Shown(Scene scene)
    {
        return scene.Controller.GetCurrentRestaurant();
    }

    /// <summary>
    /// Every live HintFrame object; tests call Single() on it, so a second open hint fails the
    /// check as surely as a missing one. Null entries are skipped because destroyed Unity objects
    /// compare equal to null.
    /// </summary>
    private static List<GameObject> Hints()
    {
        return Host.AllObjects.Where(o => o != null && o.name == "HintFrame").ToList();
    }

    private static string HintText(string key)
    {
        // Falls back to the key itself when no game text is loaded for it.
        return GameData.GameTextList.TryGetValue(key, out GameText t) ? t.Text : key;
    }

    private static string Content(GameObject hint)
    {
        // Reads the legacy UI Text of the hint's Content child.
        return hint.transform.Find("Content").GetComponent<Text>().text;
    }

    private static void Press(GameObject hint, string button)
    {
        // Clicks a hint button by its child name, e.g. Yes to confirm or OK to close.
        hint.transform.Find(button).GetComponent<Button>().onClick.Invoke();
    }

    // ---------- J48 ----------

    [Fact]
    public void J48_RestaurantsAreShownSwitchedAndActivated()
    {
        // The reply is set before the scene wakes, so the very first load already gets the two
        // restaurants.
        UseRestaurants();
        Scene scene = BuildScene();
        Wake();
        // Five frames for startup and the first restaurant to show.
        Host.Frames(5);

        Restaurant western = Shown(scene);
        Assert.Equal("Western", western.CurrentData.RestaurantType);
        Assert.Equal("Plant1", western.GetDecorationSpace(1).DecorationOnSpace.DecorationID);
        Assert.True(scene.Controller.RestaurantItems.SwitchButton.activeSelf);
        Assert.True(scene.Controller.RestaurantItems.IsActiveObj.activeSelf);
        // The activate button is off for the restaurant already in use.
        Assert.False(scene.Controller.RestaurantItems.ButtonActive.interactable);

        // List position 1 is the second entry in Restaurants, the Japanese one, whose own Index is
        // 2.
        scene.Controller.SwitchRestaurant(1);
        Host.Frame();
        Assert.Equal("Japanese", Shown(scene).CurrentData.RestaurantType);
        // The Western building is deactivated rather than destroyed, so the older reference can
        // still be asked for activeSelf.
        Assert.False(western.gameObject.activeSelf);
        Assert.True(scene.Controller.RestaurantItems.ButtonActive.interactable);

        // The call waits on a confirmation hint. Pressing Yes lets it send SetRestaurantActive
        // with the restaurant's Index, 2, not its list position, 1.
        scene.Controller.SetRestaurantActiveAsync();
        Press(Hints().Single(), "Yes");
        Host.Frames(3);
        Assert.Contains("\"RestaurantIndex\":2", Sent("SetRestaurantActive").Single());
        Assert.True(scene.Controller.GetCurrentRestaurantData().IsUsing);
        Assert.True(scene.Controller.RestaurantItems.IsActiveObj.activeSelf);
        Assert.False(scene.Controller.RestaurantItems.ButtonActive.interactable);

        scene.Controller.RestaurantItems.BTN_Inside.onClick.Invoke();
        Host.Frames(2);
        // With one recipe, the inside button leaves through the Loading scene, which names the
        // inner scene as the next one.
        Assert.Equal("Loading", Host.SceneName);
        Assert.Equal("MyRestaurant Inner", Loading.NextScene);
        Assert.Empty(Host.Errors);
    }

    // ---------- J50 ----------

    [Fact]
    public void J50_BuyingABuildingRefreshesTheRestaurantsAndTheInsideButtonActsOnce()
    {
        // No recipes, so entering the restaurant later has to give the no-recipe hint.
        UseRestaurants(recipeCount: 0);
        Scene scene = BuildScene();
        Wake();
        Host.Frames(5);

        scene.Build.OpenBuildPanel();
        Host.Frames(3);
        Assert.True(scene.Build.Items.Panel.activeSelf);
        // Upgrading the in-use Western building from FloorLevel 1 shows the level 2 sprite,
        // Western2, as the after image.
        Assert.Equal("$:1500", scene.Build.Items.UpgradePrice.text);
        Assert.Equal("Western2", scene.Build.Items.AfterUpgrade.sprite.name);

        // Buy mode, then position 1 of types, Japanese, with its buy price.
        scene.Build.TurnOnBuy(true);
        scene.Build.SwitchBuilding(1);
        Assert.Equal("$:2000", scene.Build.Items.BuyPrice.text);
        Assert.Equal("Japanese", scene.Build.Items.BuildingTypeName.text);

        // The load count taken before buying lets the test see the reload afterwards: the count
        // has to grow.
        int loads = Sent("GetMyRestaurantData").Count;
        scene.Build.BuyNewBuildingAsync();
        Press(Hints().Single(), "Yes");
        Host.Frames(5);
        // TypeID carries the type name, not a position.
        Assert.Contains("\"TypeID\":\"Japanese\"", Sent("BuyRestaurant").Single());
        Assert.Equal(HintText("TM_BuySuccess"), Content(Hints().Single()));
        Assert.False(scene.Build.Items.Panel.activeSelf);
        Assert.True(Sent("GetMyRestaurantData").Count > loads);
        // Closing the success hint leaves no hint open, so the next Single() sees only the new
        // one.
        Press(Hints().Single(), "OK");
        Host.Frame();

        // after the refresh the inside button still acts once: one hint, as the player has no restaurant recipe
        scene.Controller.RestaurantItems.BTN_Inside.onClick.Invoke();
        Host.Frame();
        // Single() fails if the refresh left the button wired twice and two hints opened.
        Assert.Equal(HintText("TM_DontHaveRecipe"), Content(Hints().Single()));
        Assert.Empty(Host.Errors);
    }

    // ---------- J51 ----------

    private static GameObject RankingItemPrefab()
    {
        // Row prefab for the ranking; the name sits in a ScrollText, as the restaurant name does.
        GameObject go = Make("RankingItem");
        RankingItem item = go.AddComponent<RankingItem>();
        ScrollText name = Add<ScrollText>("Name", go.transform);
        name.TextPro = Tmp("Text", name.transform);
        name.TextPro.text = string.Empty;
        name.ScrollBar = Add<Scrollbar>("Bar", name.transform);
        item.Name = name;
        item.GoodNumText = Tmp("Good", go.transform);
        item.OrderNumText = Tmp("Order", go.transform);
        item.TotalScoreText = Tmp("Score", go.transform);
        item.RankingText = Tmp("Rank", go.transform);
        item.PlayerPhoto = Add<Image>("Photo", go.transform);
        // MeItem marks the player's own row; J51 expects it on the second row only.
        item.MeItem = Make("Me", go.transform);
        Host.RegisterAsset("Test/RankingItem", go);
        return go;
    }

    /// <summary>
    /// Registers the reward panel with its item prefab; J51 expects one RewardItem clone per reward
    /// after GetGiftAsync.
    /// </summary>
    private static void RegisterRewardPanel()
    {
        GameObject item = Make("RewardItem");
        RewardItem reward = item.AddComponent<RewardItem>();
        reward.RewardImage = Add<Image>("Image", item.transform);
        reward.RewardQty = Tmp("Qty", item.transform);
        Host.RegisterAsset("Test/RewardItem", item);
        GameObject panel = Make("Canvas_RewardPanel");
        RewardInfo info = panel.AddComponent<RewardInfo>();
        info.RewardPanel = Make("Panel", panel.transform);
        info.RewardItemPrefab = item;
        Host.RegisterAsset("Common/Prefab/UI/Canvas_RewardPanel", panel);
    }

    [Fact]
    public void J51_RankingListsThePlayersAndTheRankRewardIsReceivedOnce()
    {
        RegisterRewardPanel();
        // The ranking is a queued root, so its Awake waits until the fields below are set and Wake
        // runs.
        MyRestaurantRanking ranking = TopAdd<MyRestaurantRanking>("Ranking");
        ranking.Scoreitem = RankingItemPrefab();
        ranking.ItemCollecion = Make("Items", ranking.transform);
        ranking.DownCountTime = Tmp("DownCount", ranking.transform);
        ranking.GetButton = Add<Button>("GetButton", ranking.transform);
        Wake();
        // Slightly more than a second of game time, so the fetch and the first countdown text are
        // in place.
        Host.Run(1.1f);

        RankingItem[] rows = ranking.ItemCollecion.GetComponentsInChildren<RankingItem>();
        // Three rows in rank order; the second row is the player's own.
        Assert.Equal(new[] { "Kiki", "Bear", "Momo" }, rows.Select(r => r.Name.TextDetail));
        Assert.Equal(new[] { "1", "2", "3" }, rows.Select(r => r.RankingText.text));
        Assert.Equal("340", rows[1].OrderNumText.text);
        Assert.Equal(new[] { false, true, false }, rows.Select(r => r.MeItem.activeSelf));
        // Whole days between now in UTC+8 and the fixed end time. The countdown text starts with
        // that count and a colon, e.g. 12 days gives "12:".
        int days = (new DateTime(2030, 1, 7) - DateTime.UtcNow.AddHours(8)).Days;
        Assert.StartsWith(days + ":", ranking.DownCountTime.text);
        Assert.True(ranking.GetButton.interactable);

        // reopening the panel fetches again and replaces the rows instead of adding to them
        ranking.gameObject.SetActive(false);
        ranking.gameObject.SetActive(true);
        Host.Frame();
        Assert.Equal(3, ranking.ItemCollecion.GetComponentsInChildren<RankingItem>().Length);

        // One ReceiveRestaurantRankReward request, then two reward clones with quantities 20 and
        // 5, and the get button turns off so the reward is received once.
        ranking.GetGiftAsync();
        Host.Frame();
        Assert.Contains("\"ActivityID\":200", Sent("ReceiveRestaurantRankReward").Single());
        // RewardItem(Clone) is the name Unity gives copies of the registered RewardItem prefab.
        RewardItem[] rewards = Host.AllObjects.Where(o => o != null && o.name == "RewardItem(Clone)").Select(o => o.GetComponent<RewardItem>()).ToArray();
        Assert.Equal(new[] { "20", "5" }, rewards.Select(r => r.RewardQty.text));
        Assert.False(ranking.GetButton.interactable);
        Assert.Empty(Host.Errors);
    }

    // ---------- J49 ----------

    // The panel items of the decoration scroll panel: "CurrentItem", "BagItem" or "SellItem", by sprite name.
    private static DecorationPanelItem PanelItem(Scene scene, string kind, string id)
    {
        // Single() needs exactly one match. The same ID can appear as a current item and as a sell
        // item, so the clone name is part of the key.
        return scene.Shop.Items.ItemCollection.GetComponentsInChildren<DecorationPanelItem>()
            .Single(i => i.name == kind + "(Clone)" && i.DecoImage.sprite.name == id);
    }

    private static void Click(DecorationPanelItem item)
    {
        // One frame after the click lets the panel rebuild before the next lookup.
        item.ButtonImage.onClick.Invoke();
        Host.Frame();
    }

    private static void OpenSpace(Restaurant restaurant, int index)
    {
        Toggle toggle = restaurant.GetDecorationSpace(index).GetComponent<Toggle>();
        // False then true makes the toggle fire even when the space was already selected, since a
        // Toggle raises onValueChanged only on a change.
        toggle.isOn = false;
        toggle.isOn = true;
        Host.Frame();
    }

    [Fact]
    public void J49_DecorationsAreTriedOnEquippedAndBoughtThroughTheCartWithTheCoupon()
    {
        UseRestaurants();
        // Reads the stock decoration list and puts a Statue1 entry first in OuterDecorations,
        // priced 5000, the amount that earns the coupon below.
        string all = File.ReadAllText(Path.Combine(Server.DataFolder, "GetAllDecorationData.json"));
        Answer("GetAllDecorationData", all.Replace("\"OuterDecorations\": [",
            "\"OuterDecorations\": [ { \"DecorationID\": \"Statue1\", \"Type\": 1, \"Slot\": 1, \"Index\": -1, \"Price\": 5000 },"));
        Scene scene = BuildScene();
        Wake();
        Host.Frames(5);
        // Decoration mode, with one frame for the panel to come up before spaces are selected.
        scene.Controller.UI_DecorationMode();
        Host.Frame();
        Restaurant restaurant = Shown(scene);

        // try on the statue where the plant stands: the plant goes back to the bag
        OpenSpace(restaurant, 1);
        // Space 1 holds the plant from the JSON, so the plant shows as the current item.
        Assert.NotNull(PanelItem(scene, "CurrentItem", "Plant1"));
        Click(PanelItem(scene, "SellItem", "Statue1"));
        Assert.Equal("Statue1", restaurant.GetDecorationSpace(1).DecorationOnSpace.DecorationID);
        // Taking the plant off the space puts it in the bag: one Plant1.
        Assert.Equal(1, scene.Shop.Dic_ItemNum["Plant1"]);
        Assert.True(scene.Shop.ShoppingCart.ShoppingButton.gameObject.activeSelf);

        // equip the lamp from the bag on the empty space
        OpenSpace(restaurant, 2);
        // Lamp1 is owned through UnusedOuterDecorations, so it is equipped from the bag without
        // going into the cart.
        Click(PanelItem(scene, "BagItem", "Lamp1"));
        Assert.Equal("Lamp1", restaurant.GetDecorationSpace(2).DecorationOnSpace.DecorationID);

        // the cart holds the statue only; 5000 earns the coupon: 5 % off
        scene.Shop.ShoppingCart.ShoppingButton.onClick.Invoke();
        Assert.True(scene.Shop.ShoppingCart.Obj.activeSelf);
        // A count of 1: only the statue is bought, since the lamp was owned already.
        Assert.Equal("1", scene.Shop.ShoppingCart.ItemCountText.text);
        Assert.True(scene.Shop.ShoppingCart.CouponObjs[0].activeSelf);
        Assert.True(scene.Shop.ShoppingCart.PayButton.interactable);
        scene.Shop.ShoppingCart.CouponObjs[0].GetComponent<Button>().onClick.Invoke();
        Assert.Equal("250", scene.Shop.ShoppingCart.DiscountText.text);
        Assert.Equal("4750", scene.Shop.ShoppingCart.TotalPriceText.text);

        scene.Shop.ShoppingCart.PayButton.onClick.Invoke();
        Host.Frames(5);
        string sent = Sent("SetRestaurantDecoration").Single();
        // WatchTimes 1 and both decoration IDs travel in one request, so the purchase and the lamp
        // placement are saved together.
        Assert.Contains("\"WatchTimes\":1", sent);
        Assert.Contains("\"DecorationID\":\"Statue1\"", sent);
        Assert.Contains("\"DecorationID\":\"Lamp1\"", sent);
        Assert.Contains(Hints(), h => Content(h) == HintText("TM_DecorateSuccess"));

        // the cart closes, the restaurant is shown again and keeps what was bought
        Assert.False(scene.Shop.ShoppingCart.Obj.activeSelf);
        // State Show after paying means decoration mode has ended.
        Assert.Equal(RestaurantState.Show, restaurant.State);
        // Ordering by key gives space 1 then space 2: Statue1, Lamp1.
        Assert.Equal(new[] { "Statue1", "Lamp1" }, scene.Controller.GetCurrentRestaurantData().Dic_PositionItem.OrderBy(p => p.Key).Select(p => p.Value.DecorationID));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J49_TriedOnItemsLeaveTheBagsTheSpacesAndTheFloorAsTheyWere()
    {
        UseRestaurants();
        Scene scene = BuildScene();
        Wake();
        Host.Frames(5);
        scene.Controller.UI_DecorationMode();
        Host.Frame();
        Restaurant restaurant = Shown(scene);
        MyRestaurantShopList shop = scene.Shop;
        // Counts copies of one ID in a bag list, so a duplicate shows up as a count above 1.
        int Count(List<DecorationData> bag, string id) => bag.Count(d => d.DecorationID == id);

        // a removed try-on leaves its space empty
        OpenSpace(restaurant, 1);
        // A try-on from the sell list, removed again through its current-item entry.
        Click(PanelItem(scene, "SellItem", "Lamp1"));
        PanelItem(scene, "CurrentItem", "Lamp1").ButtonUnassign.onClick.Invoke();
        Host.Frame();
        // Both the object on the space and the recorded decoration have to be gone.
        Assert.Null(restaurant.GetDecorationSpace(1).GetCurrentObj());
        Assert.Null(restaurant.GetDecorationSpace(1).DecorationOnSpace);

        // walls: the wall in use goes to the bag once, an unpaid try-on never
        scene.Controller.RestaurantItems.ButtonMateria.onClick.Invoke();
        Host.Frame();
        // The same unpaid wall clicked twice: Wall1 has to land in the bag once only, and Wall2
        // never.
        Click(PanelItem(scene, "SellItem", "Wall2"));
        Click(PanelItem(scene, "SellItem", "Wall2"));
        Assert.Equal(1, Count(shop.MyDecorationDataClone, "Wall1"));
        Assert.Equal(0, Count(shop.MyDecorationDataClone, "Wall2"));

        // inner items: the cashier in use goes to the inner bag only
        shop.ShowScrollPanel_Cashier(12);
        Host.Frame();
        Click(PanelItem(scene, "SellItem", "Cashier2"));
        // The replaced cashier goes to the inner bag and stays out of the outer one.
        Assert.Equal(1, Count(shop.MyInnerDecorationDataClone, "Cashier1_1"));
        Assert.Equal(0, Count(shop.MyDecorationDataClone, "Cashier1_1"));

        // a floor taken out of the cart is no longer shown
        shop.ShowScrollPanel_Floor(11);
        Host.Frame();
        Click(PanelItem(scene, "SellItem", "Floor2"));
        Assert.Equal("Floor2", shop.Items.FloorMateria.GetComponent<Image>().sprite.name);
        shop.ShoppingCart.ShoppingButton.onClick.Invoke();
        Host.Frame();
        // Trashing the Floor2 line in the cart has to bring back Floor1 in both the shown floor
        // and its frame image.
        shop.ShoppingCart.ItemCollection.GetComponentsInChildren<MyRestaurantShopItem>()
            .Single(i => i.ItemIMG.sprite.name == "Floor2").TrashBTN.onClick.Invoke();
        Host.Frame();
        Assert.Equal("Floor1", shop.Items.FloorMateria.GetComponent<Image>().sprite.name);
        Assert.Equal("Floor1", shop.Items.FloorFrameImage.sprite.name);
        Assert.Empty(Host.Errors);
    }

    // ---------- J52 ----------

    [Fact]
    public void J52_FriendsRestaurantsAreVisitedAndLiked()
    {
        // The like reward in J52 shows a RewardIcon clone, so this prefab is registered before the
        // scene wakes.
        GameObject icon = Make("RewardIcon");
        icon.AddComponent<RewardIcon>().RewardText = Tmp("Text", icon.transform);
        Host.RegisterAsset("Common/Prefab/UI/RewardIcon", icon);
        UseRestaurants();
        Scene scene = BuildScene();
        Wake();
        Host.Frames(5);
        FriendRestaurantController friends = scene.Friends;

        // The category enum is passed as its int value.
        friends.InitFriendRestaurant((int)FriendRestaurantController.SocialRestaurantCategory.FriendRestaurant);
        Host.Frames(2);
        Restaurant visited = friends.Main.RestaurantObj.GetComponent<Restaurant>();
        Assert.Equal("Western", visited.CurrentData.RestaurantType);
        // TextDetail holds the full text of the ScrollText.
        Assert.Equal("Lulu", visited.Items.RestaurantName.TextDetail);
        Assert.True(friends.Main.LikeBtn[0].gameObject.activeSelf);
        var rows = friends.ItemControllerLimitedArray[0].GetComponentsInChildren<Assets.Resource.MyRestaurant.FriendRestaurantItem>();
        // Each row shows the nickname and an ID joined by #.
        Assert.Equal(new[] { "Lulu#2001", "Momo#2002" }, rows.Select(r => r.Main.FriendNicknameText.text));

        // visit Momo, who was liked today already, then go back to Lulu and like her restaurant
        rows[1].ShowPlayerRestaurant();
        Host.Frame();
        Assert.Equal("Momo", friends.Main.RestaurantObj.GetComponent<Restaurant>().Items.RestaurantName.TextDetail);
        Assert.False(friends.Main.LikeBtn[0].gameObject.activeSelf);
        rows[0].ShowPlayerRestaurant();
        Host.Frame();
        friends.LikeFriendRestaurant();
        // Fifteen frames for the like request and the reward icon.
        Host.Frames(15);
        // The like request has to carry the first friend's ID string.
        Assert.Contains("8a3e51c4-2d6f-4b7a-9c10-3f5e6d7a8b21", Sent("LikeFriendRestaurant").Single());
        Assert.False(friends.Main.LikeBtn[0].gameObject.activeSelf);
        // After the like, the row's count reads 13.
        Assert.Equal("13", rows[0].Main.LikeCountText.text);
        Assert.Contains(Host.AllObjects, o => o != null && o.name == "RewardIcon(Clone)");

        // the recommended restaurants
        friends.InitFriendRestaurant((int)FriendRestaurantController.SocialRestaurantCategory.RecommendRestaurant);
        Host.Frames(2);
        Assert.Equal("Chinese", friends.Main.RestaurantObj.GetComponent<Restaurant>().CurrentData.RestaurantType);
        Assert.Empty(Host.Errors);
    }

    // ---------- J53 ----------

    private class Inner
    {
        /// <summary>
        /// Handles that BuildInner returns.
        /// </summary>
        public MyRestaurantInnerManager Manager;
        public RoleManager_MRI Roles;
        public MyRestaurantInnerFoodPlate[] Plates;
    }

    /// <summary>
    /// An empty marker at a world position, used for role paths.
    /// </summary>
    private static GameObject Point(Transform parent, string name, float x, float y)
    {
        GameObject go = Make(name, parent);
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// Registers and returns the same object, so each prefab setup reads in one line.
    /// </summary>
    private static GameObject Prefab(string key, GameObject go)
    {
        Host.RegisterAsset(key, go);
        return go;
    }

    /// <summary>
    /// Builds the kitchen step button: a Button on the object, two fill images under animated L and
    /// R children, four frame-circle sprites and three table objects.
    /// </summary>
    private static FoodStepButton StepButton(GameObject go)
    {
        go.AddComponent<Animator>();
        FoodStepButton button = go.AddComponent<FoodStepButton>();
        GameObject left = Make("L", go.transform);
        left.AddComponent<Animator>();
        GameObject right = Make("R", go.transform);
        right.AddComponent<Animator>();
        button.SetButton = new FoodStepButton.Set_Food_Btn
        {
            FoodBtn = go.AddComponent<Button>(),
            FoodBtn_L = Add<Image>("Fill", left.transform),
            FoodBtn_R = Add<Image>("Fill", right.transform),
            Action_Image = Add<Image>("Action", go.transform),
            MaskAction_image = Add<Image>("Mask", go.transform),
            MaxStep_image = Add<Image>("MaxStep", go.transform)
        };
        button.FrameImage = new FoodStepButton.Frame_Circle
        {
            Circle_White = new Sprite(), Circle_Greed = new Sprite(), Circle_Red = new Sprite(), Circle_Yellow = new Sprite()
        };
        button.TableType = new FoodStepButton.Table_Type { Tables = new[] { Make("T0", go.transform), Make("T1", go.transform), Make("T2", go.transform) } };
        return button;
    }

    private static void RegisterInnerPrefabs()
    {
        GameObject chair = Make("Chair1");
        Furniture furniture = chair.AddComponent<Furniture>();
        furniture.animator = chair.AddComponent<Animator>();
        furniture.UseDistance = 0.5f;
        Prefab("MyRestaurant Inner/Prefab/Chair/Chair1", chair);

        // Assistant walking targets at height 3.6, mirror images of each other around x 0.
        GameObject assistant = Make("SimpleAssistant_Telly");
        AssistantSimple simple = assistant.AddComponent<AssistantSimple>();
        simple.CurrentAnimator = assistant.AddComponent<Animator>();
        simple.Assistant = assistant;
        simple.TargetLeft = new Vector2(-2, 3.6f);
        simple.TargetRight = new Vector2(2, 3.6f);
        Prefab("MyRestaurant/Prefab/Assistant/SimpleAssistant_Telly", assistant);

        GameObject stand = Make("AlertStand");
        AlertStand alert = stand.AddComponent<AlertStand>();
        alert.StandAnimator = stand.AddComponent<Animator>();
        // The alert stand's target point sits two units up.
        alert.Target = new Vector3(0, 2, 0);
        Prefab("MyRestaurant/Prefab/Assistant/AlertStand", stand);

        Prefab("Common/Prefab/Effect/Money_CoinFX", Make("Money_CoinFX"));

        // The sushi dish has one step, Serve. Its collider and kinematic body let code move it by
        // position rather than by physics while it is dragged.
        GameObject dish = Make("Sushi");
        Food food = dish.AddComponent<Food>();
        GameObject serve = Make("Serve", dish.transform);
        serve.AddComponent<BoxCollider2D>();
        serve.AddComponent<Rigidbody2D>().isKinematic = true;
        Serve_Action action = serve.AddComponent<Serve_Action>();
        action.FoodSprite = Make("FoodSprite", serve.transform);
        action.FoodSprite.AddComponent<SpriteRenderer>();
        action.FoodSprite.AddComponent<Animator>();
        food.steps = new[] { serve };
        // Registered under the food folder with the recipe ID as file name, the same ID that J53
        // puts in the recipe list.
        Prefab(GameConfig.FoodResource + "/Sushi", dish);
    }

    /// <summary>
    /// ActionStage is filled with five events before RoleStageCalls is added, so the array exists
    /// whenever that component's Awake runs.
    /// </summary>
    private static GameObject RolePrefab()
    {
        GameObject role = Make("Role_MRI");
        role.AddComponent<Animator>();
        RoleActionData data = role.AddComponent<RoleActionData>();
        data.RoleSprite = Add<SpriteRenderer>("Sprite", role.transform);
        RoleControl_MRI control = role.AddComponent<RoleControl_MRI>();
        control.ActionData = data;
        control.Speed = 0.1f;
        control.ActionStage = Enumerable.Range(0, 5).Select(i => new UnityEngine.Events.UnityEvent()).ToArray();
        role.AddComponent<RoleStageCalls>();
        Host.RegisterAsset("Test/Role_MRI", role);
        return role;
    }

    /// <summary>
    /// Builds the inner scene on the restaurant data already loaded, in the same inactive-then-Wake
    /// way as BuildScene.
    /// </summary>
    private static Inner BuildInner()
    {
        // the restaurant data the outer scene loaded
        UnitySingleton<MyRestaurantDataLoader>.Instance.SortData(null);
        // Two frames for the data loader before any inner object wakes.
        Host.Frames(2);
        RegisterInnerPrefabs();
        var inner = new Inner();
        GameObject camera = Top("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        UIManager ui = TopAdd<UIManager>("UIManager");
        ui.UiInfo.Money = Tmp("Money", ui.transform);

        RoleManager_MRI roles = TopAdd<RoleManager_MRI>("RoleManager");
        inner.Roles = roles;
        roles.RoleList = new List<GameObject> { RolePrefab() };
        // Bus riders come from the same prefab list as walking customers.
        roles.RoleBusList = roles.RoleList;
        // Customers start at x -6 or 6, walk through four outdoor points and the door at (0,-1),
        // and reach the indoor point at (0,0).
        roles.RolePathCreatePos = new List<GameObject> { Point(roles.transform, "CreateL", -6, -1), Point(roles.transform, "CreateR", 6, -1) };
        roles.RolePath_StageOutDoor = new List<GameObject> { Point(roles.transform, "Out0", -3, -1), Point(roles.transform, "Out1", -2, -1), Point(roles.transform, "Out2", 2, -1), Point(roles.transform, "Out3", 3, -1) };
        roles.RolePath_StageDoor = new List<GameObject> { Point(roles.transform, "Door", 0, -1) };
        roles.RolePath_StageInDoor = new List<GameObject> { Point(roles.transform, "InDoor", 0, 0) };
        GameObject bus = Make("Bus");
        Add<Animator>("Body", bus.transform);
        Host.RegisterAsset("Test/Bus", bus);
        // The bus prefab carries an animated Body child.
        roles.Bus = bus;

        GameObject root = Top("MRI");
        root.AddComponent<ButtonTools>();
        MyRestaurantInnerManager manager = root.AddComponent<MyRestaurantInnerManager>();
        inner.Manager = manager;
        manager.BGM = Resources.Load<AudioClip>("Test/BGM");
        manager.UiObj.UI_BG = Make("UI_BG", root.transform);
        manager.UiObj.UI_FoodMenu = Make("UI_FoodMenu", root.transform);
        manager.UiObj.UI_Income = Tmp("Income", root.transform);
        manager.UiObj.StoreOpen = Add<Toggle>("StoreOpen", root.transform);
        manager.UiObj.StoreOff = Add<Toggle>("StoreOff", root.transform);
        // Both toggles call their handler on every change, on or off; the tests switch them in
        // pairs, one off and then the other on.
        manager.UiObj.StoreOpen.onValueChanged.AddListener(on => manager.Toggle_For_OpenStore());
        manager.UiObj.StoreOff.onValueChanged.AddListener(on => manager.Toggle_For_Kitchen());
        manager.restaurantObj.Floor = Add<SpriteRenderer>("Floor", root.transform);
        manager.restaurantObj.Cashier = Add<Image>("Cashier", root.transform);
        SpriteLayoutTools chairs = Add<SpriteLayoutTools>("Chairs", root.transform);
        chairs.SidePos_Left = new Vector3(-3, 1, 0);
        chairs.SidePos_Right = new Vector3(3, 1, 0);
        manager.targetLayout.ChairGroups = chairs;
        manager.kitchen.Kitchen_Main = Make("Kitchen", root.transform);
        manager.kitchen.Create_Pos = Make("CreatePos", manager.kitchen.Kitchen_Main.transform);
        manager.kitchen.FoodStep_Btn = StepButton(Make("StepButton", manager.kitchen.Kitchen_Main.transform));
        // Invoking Init_Furniture creates chairs, floor and cashier in that order.
        manager.Init_Furniture.AddListener(manager.Create_Chair);
        manager.Init_Furniture.AddListener(manager.Create_Floor);
        manager.Init_Furniture.AddListener(manager.Create_Cashier);
        inner.Plates = new MyRestaurantInnerFoodPlate[3];
        for (int i = 0; i < 3; i++)
        {
            // Plates sit at x -2, 0 and 2 on y -3; plate i is table i.
            MyRestaurantInnerFoodPlate plate = Add<MyRestaurantInnerFoodPlate>("Plate" + i, root.transform);
            plate.transform.position = new Vector3(-2 + 2 * i, -3, 0);
            plate.PlateFood = Add<SpriteRenderer>("Food", plate.transform);
            plate.PlateFoodBtn = Add<Button>("FoodBtn", plate.transform);
            plate.PlateAdd = Make("Add", plate.transform);
            plate.PlateTimeMain = Add<Image>("Time", plate.transform);
            Tmp("Text", plate.PlateTimeMain.transform);
            plate.PlateMoneyBtn = Add<Button>("MoneyBtn", plate.transform);
            Tmp("Text", plate.PlateMoneyBtn.transform);
            plate.PlateNumText = Tmp("Num", plate.transform);
            // Copying i into table gives each closure its own number; a lambda capturing i
            // directly would see 3 for every plate once the loop ends.
            int table = i;
            plate.customUnityEvent.PlateFoodCreate.AddListener(() => manager.Call_FoodMenu(table));
            plate.customUnityEvent.PlateMoneyGet.AddListener(plate.Get_FoodMoney);
            inner.Plates[i] = plate;
        }
        // The manager holds the same array the tests check.
        manager.FoodPlate = inner.Plates;
        return inner;
    }

    private static string Table(int table, string recipe, int qty, DateTime sellOut)
    {
        // One entry of the table-food reply, e.g. Table(1, "Sushi", 1, t) gives TableID 1,
        // RecipeID Sushi, Qty 1 and t formatted as yyyy-MM-ddTHH:mm:ss, with no zone and no
        // fraction of a second.
        return "{ \"TableID\": " + table + ", \"RecipeID\": \"" + recipe + "\", \"Qty\": " + qty + ", \"SellOutTime\": \"" + sellOut.ToString("yyyy-MM-ddTHH:mm:ss") + "\" }";
    }

    // The finger drags the cooked dish from the kitchen onto the plate and lets go there.
    private static void ServeOnto(Serve_Action dish, MyRestaurantInnerFoodPlate plate)
    {
        // The drop point is 0.3 above the plate's centre, e.g. plate 1 at (0,-3) gives (0,-2.7).
        Vector3 onPlate = plate.transform.position + new Vector3(0, 0.3f, 0);
        Host.SetMouse(dish.transform.position, true);
        Host.SendMouse(dish.gameObject, "OnMouseDown");
        // Ten drag steps to the same point before release, so the dish is over the plate when it
        // is let go.
        for (int i = 0; i < 10; i++)
        {
            CookingScene.Drag(onPlate);
        }
        CookingScene.Release(dish.gameObject, onPlate);
    }

    [Fact]
    public void J53_InnerRestaurantRestoresCooksOpensAndCollects()
    {
        Inner inner = BuildInner();
        Wake();
        // Three frames for the plates to be restored from the table-food reply loaded at start.
        Host.Frames(3);
        MyRestaurantInnerManager manager = inner.Manager;
        MyRestaurantInnerFoodPlate[] plates = inner.Plates;

        // the plates come back from the server: the hamburger still sells, the store is open
        Assert.Equal("Hamburger", plates[0].PlateInfo.RecipeID);
        // X3 is the shown count of three hamburgers; stage 3 with an hh:mm:ss countdown is a plate
        // on sale.
        Assert.Equal("X3", plates[0].PlateNumText.text);
        Assert.Equal(3, plates[0].UIStage);
        Assert.Matches(@"^\d\d:\d\d:\d\d$", plates[0].PlateTimeMain.GetComponentInChildren<TextMeshProUGUI>().text);
        Assert.True(manager.UiObj.StoreOpen.isOn);
        // Contains only checks that 2.5 appears somewhere, leaving the rest of the income text's
        // format free.
        Assert.Contains("2.5", manager.UiObj.UI_Income.text);
        Assert.Equal(4, manager.AllFurniture.Length);

        // customers come by bus and take seats
        for (int i = 0; i < 1500 && !inner.Roles.RolePath_Stage_Chair.Any(c => c.IsUse); i++)
        {
            // Up to 1500 frames, stopping as soon as any chair is taken.
            Host.Frame();
        }
        Assert.Contains(inner.Roles.RolePath_Stage_Chair, c => c.IsUse);
        Assert.NotEmpty(inner.Roles.RoleLogs);

        // the kitchen: customers leave, the assistant puts up the alert stand
        manager.UiObj.StoreOpen.isOn = false;
        manager.UiObj.StoreOff.isOn = true;
        Host.Frame();
        Assert.Empty(inner.Roles.RoleLogs);
        AssistantSimple assistant = UnityEngine.Object.FindObjectsOfType<AssistantSimple>().Single();
        // Get reads the animator's triggers field, the set of triggers that were set.
        Assert.Contains("Throw", Get<HashSet<string>>(assistant.CurrentAnimator, "triggers"));
        // The board is placed by hand, then two seconds let the stand reach its target and stop
        // moving.
        assistant.InstantiateBoard();
        Host.Run(2f);
        AlertStand stand = UnityEngine.Object.FindObjectsOfType<AlertStand>().Single();
        Assert.False(stand.CanMove);

        // cook sushi for the empty plate: the ingredients are deducted on the server
        plates[1].PlateFoodBtn.onClick.Invoke();
        Assert.True(manager.UiObj.UI_BG.activeSelf);
        RecipeNotepadController._CurrentRecipeIDList = new List<string> { "Sushi" };
        manager.Close_FoodMenu();
        Host.Frame();
        string deducted = Sent("SubPlayerIngredients").Single();
        // Sushi needs Rice and then Fish, in that order, in the deduction request.
        Assert.Contains("\"DemandIngredientIDs\":[\"Rice\",\"Fish\"]", deducted);
        Serve_Action dish = manager.kitchen.Create_Pos.GetComponentInChildren<Serve_Action>();
        // IsUse marks the kitchen busy while a dish waits to be served.
        Assert.True(manager.kitchen.IsUse);

        // serve it onto the plate
        ServeOnto(dish, plates[1]);
        Assert.Equal("Sushi", plates[1].PlateInfo.RecipeID);
        // Stage 1 means filled but not yet on sale; serving freed the kitchen.
        Assert.Equal(1, plates[1].UIStage);
        Assert.False(manager.kitchen.IsUse);

        // open the store: the plate is uploaded and counts down to its sell-out time; the stand is taken in
        DateTime sellOut = DateTime.Now.AddSeconds(1.5);
        Answer("GetRestaurantTableFood", "{ \"RestaurantTableFoodList\": [ " + Table(0, "Hamburger", 3, new DateTime(2030, 1, 1)) + ", " + Table(1, "Sushi", 1, sellOut) + " ] }");
        manager.UiObj.StoreOff.isOn = false;
        manager.UiObj.StoreOpen.isOn = true;
        Host.Frame();
        // Last() takes the newest upload; only table 1, the newly filled plate, is in it.
        string uploaded = Sent("AddFoodToRestaurantTable").Last();
        Assert.Contains("\"TableIDList\":[1]", uploaded);
        Assert.Contains("\"RecipeIDList\":[\"Sushi\"]", uploaded);
        Assert.Equal(3, plates[1].UIStage);
        // Opening the store takes the alert stand away.
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<AlertStand>());

        // sold out: the plate waits to be collected, then is empty again
        Thread.Sleep(Math.Max(0, (int)(sellOut - DateTime.Now).TotalMilliseconds) + 100);
        Host.Frame();
        // Stage 2 is sold out with money waiting. Collecting turns it to 0 and clears the recipe,
        // while TableID stays.
        Assert.Equal(2, plates[1].UIStage);
        plates[1].PlateMoneyBtn.onClick.Invoke();
        Assert.Equal(0, plates[1].UIStage);
        Assert.Null(plates[1].PlateInfo.RecipeID);
        Assert.Equal(1, plates[1].PlateInfo.TableID);     // its next dish is uploaded for its own table

        // the cashier collects the revenue
        manager.Call_Cashier(false);
        Assert.Single(Sent("CheckRestaurantRevenue"));
        Assert.Single(Sent("ReceiveRestaurantRevenue"));
        Assert.Contains(Host.AllObjects, o => o != null && o.name == "Money_CoinFX(Clone)");
        Assert.Empty(Host.Errors);
    }

    // A plate filled with five of one dish is still uploaded and timed when the store opens.
    [Fact]
    public void J53_APlateOfFiveIsUploadedWhenTheStoreOpens()
    {
        Inner inner = BuildInner();
        Wake();
        Host.Frames(3);
        MyRestaurantInnerManager manager = inner.Manager;
        MyRestaurantInnerFoodPlate plate = inner.Plates[1];
        // The store is closed first, so the kitchen can cook.
        manager.UiObj.StoreOpen.isOn = false;
        manager.UiObj.StoreOff.isOn = true;
        Host.Frame();
        RecipeNotepadController._CurrentRecipeIDList = new List<string> { "Sushi" };
        // Five rounds of choose, cook and serve on the same plate add up to Qty 5.
        for (int n = 0; n < 5; n++)
        {
            plate.PlateFoodBtn.onClick.Invoke();
            manager.Close_FoodMenu();
            Host.Frame();
            ServeOnto(manager.kitchen.Create_Pos.GetComponentInChildren<Serve_Action>(), plate);
        }
        Assert.Equal(5, plate.PlateInfo.Qty);

        // Reply for table 1 with five sushi and a far-off sell-out time.
        Answer("GetRestaurantTableFood", "{ \"RestaurantTableFoodList\": [ " + Table(1, "Sushi", 5, new DateTime(2030, 1, 1)) + " ] }");
        manager.UiObj.StoreOff.isOn = false;
        manager.UiObj.StoreOpen.isOn = true;
        Host.Frame();
        Assert.Contains("\"QtyList\":[5]", Sent("AddFoodToRestaurantTable").Last());
        Assert.Equal(3, plate.UIStage);
        // The plate's sell-out time has to equal the one in the reply.
        Assert.Equal(new DateTime(2030, 1, 1), plate.SellOutTime);
    }
}

// The persistent calls of a restaurant customer's stages, as its prefab holds them.
public class RoleStageCalls : MonoBehaviour
{
    /// <summary>
    /// Events 0 to 4 are wired to the outdoor, door, indoor, chair and leaving stages, matching the
    /// five events RolePrefab creates.
    /// </summary>
    private void Awake()
    {
        RoleControl_MRI role = GetComponent<RoleControl_MRI>();
        role.ActionStage[0].AddListener(role.Stage_OutDoor_Noraml);
        role.ActionStage[1].AddListener(role.Stage_Door_Normal);
        role.ActionStage[2].AddListener(role.Stage_InDoor_Normal);
        role.ActionStage[3].AddListener(role.Stage_Chair_Normal);
        role.ActionStage[4].AddListener(role.Stage_ExitStore_Normal);
    }
}
