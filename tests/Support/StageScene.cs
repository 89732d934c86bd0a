using TMPro;
using UnityEngine;
using UnityEngine.UI;

// The Cooking scene around the dishes (J37-J41): the main camera with CookingManager, the stage clock (TimerFunc,
// TimerController), RoleManager with its door and chair points, the assistant prefab that CookingManager.Awake
// instantiates, and a customer prefab RoleManager spawns. Stage 1 (one dish, "Hamburger") unless told otherwise.
public static class StageScene
{
    public const string RoleName = "Role_Test";

    public class Stage
    {
        public CookingManager Manager;
        public CookingDataLoader Loader;
        public TimerFunc Timer;
        public RoleManager Roles;
        public GameObject BlackMask;

        public AssistantMissionManager Assistant
        {
            get { return UnityEngine.Object.FindObjectOfType<AssistantMissionManager>(); }
        }
    }

    // An object built the way a prefab is kept: no Awake/OnEnable until it is instantiated.
    static GameObject Prefab(string name)
    {
        var holder = new GameObject("Prefab");
        holder.SetActive(false);
        var go = new GameObject(name);
        go.transform.SetParent(holder.transform, false);
        return go;
    }

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    // Builds the scene inactive, sets the Inspector fields, then activates it (Awake/OnEnable); Start runs on the
    // first frame. kusoRate 0: no Kuso event; 100: the stage's Kuso event comes.
    public static Stage Build(int level = 1, int kusoRate = 0)
    {
        LevelManager.PlayerSelectLevel = level;
        RegisterAssistant();

        var scene = new Stage();
        var root = new GameObject("Scene");
        root.SetActive(false);

        var camera = Child(root, "Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        var cm = camera.AddComponent<CookingManager>();
        scene.Manager = cm;
        cm.Kitchen = new Kitchen[3];
        for (int i = 0; i < 3; i++)
        {
            cm.Kitchen[i].Kitchen_Pot = Child(root, "Kitchen_" + i);
        }
        cm.KitchenPoint = new AnchorPoint { L_Point = new Vector3(-10, -3), C_Point = new Vector3(0, -3), R_Point = new Vector3(10, -3) };
        cm.ChageSpeed = 100;
        cm.UICtrl = new UIObject { Tips = Child(root, "Tips") };
        var info = Child(root, "GameInfo");
        var targets = Child(info, "FoodTarget");
        for (int i = 0; i < 4; i++)
        {
            Child(Child(targets, "Target_" + i), "Image").AddComponent<Image>();
        }
        cm.GameInfo = new GameInfo
        {
            VIPAmountText = Child(info, "VIP").AddComponent<TextMeshProUGUI>(),
            GuestText = Child(info, "Guest").AddComponent<TextMeshProUGUI>(),
            MoneyText = Child(info, "Money").AddComponent<TextMeshProUGUI>(),
            FoodTargetCollection = targets,
        };
        var floor = Child(root, "Floor").AddComponent<SpriteRenderer>();
        cm.ScenesCtrl = new Scenes
        {
            MainCamera = camera.AddComponent<Animator>(),
            DoorGroup = Child(root, "Door").AddComponent<Animator>(),
            Glass = Child(root, "Glass"),
            FloorRender = floor,
            FloorSprite = new[] { new Sprite(), new Sprite() },
        };

        var timerObj = Child(root, "Timer");
        timerObj.AddComponent<Animator>();
        Child(timerObj, "Text").AddComponent<Text>();
        scene.Timer = timerObj.AddComponent<TimerFunc>();
        scene.Timer.TextCtrl = Child(timerObj, "Lost").AddComponent<Text>();
        cm.TimerController = timerObj.AddComponent<TimerController>();
        cm.TimerController.IsEnabled = true;

        // CookingDataLoader's own loads of the bill rows, stage time and kitchenware (the street intro is J18's).
        var loaderObj = new GameObject("CookingDataLoader");
        loaderObj.SetActive(false);
        scene.Loader = loaderObj.AddComponent<CookingDataLoader>();
        scene.Loader.cookingManager = cm;
        scene.Loader.stageIndex = level;
        CookingDataLoader.instance = scene.Loader;
        scene.Loader.DataLoad_Foods();
        scene.Loader.DataLoad_Kuso();
        scene.Loader.DataLoad_Setting();
        scene.Loader.DataLoad_Kitchenware();
        scene.Loader.kusoRate = kusoRate;

        var rmObj = new GameObject("RoleManager");
        rmObj.transform.SetParent(root.transform, false);
        scene.Roles = rmObj.AddComponent<RoleManager>();
        scene.Roles.Point_Create = new RoleManager.PointStatus[4];
        for (int i = 0; i < 4; i++)
        {
            scene.Roles.Point_Create[i].Point = Child(rmObj, "Create_" + i).transform;
            scene.Roles.Point_Create[i].Point.position = new Vector3(i < 2 ? -3 : 3, 3.5f + 0.2f * i);
        }
        scene.Roles.Point_Chair = new RoleManager.PointStatus[5];
        for (int i = 0; i < 5; i++)
        {
            scene.Roles.Point_Chair[i].Point = Child(rmObj, "Chair_" + i).transform;
            scene.Roles.Point_Chair[i].Point.position = new Vector3(-3 + 1.5f * i, 0.5f);
        }
        scene.Roles.key = new[] { new RoleManager.Keys(), new RoleManager.Keys() };
        scene.Roles.RoleList = new[] { RoleName };
        scene.Roles.roleLayer = -100;

        scene.BlackMask = Child(root, "BlackMask");
        scene.BlackMask.AddComponent<SpriteRenderer>();

        root.SetActive(true);
        // Registered once CookingManager is up: a prefab taken out of its holder is woken by the stand-in.
        RegisterCustomer();
        RegisterFood();
        return scene;
    }

    // The active assistant's prefab, "Cooking/Prefab/Assistant/<AssistantID>": its sprite, animator, trail, mission
    // manager and the tap that revives it.
    static void RegisterAssistant()
    {
        var go = Prefab("Assistant");
        var animator = go.AddComponent<Animator>();
        var sprite = go.AddComponent<SpriteRenderer>();
        go.AddComponent<BoxCollider2D>();
        var ghost = go.AddComponent<GhostSprites>();
        var data = go.AddComponent<AssistantSpriteData>();
        data.AssistantAnimator = animator;
        data.assistantSprite = sprite;
        var control = go.AddComponent<AssistantControl>();
        control.assistantAnimCTRL = data;
        control.assistandAnimatorController = animator;
        control.assistantSpriteRenderer = sprite;
        control.ghostSprites = ghost;
        control.waterSprite = new Sprite();
        control.VIPSprite = new Sprite();
        control.waterCupInScene = new List<GameObject>();
        control.waterCupIsUsing = new List<GameObject>();
        control.positionCollection.preparePoints.preparePosition = new[]
        {
            new Vector3(-2, 2), new Vector3(2, 2), new Vector3(-2, 0.8f), new Vector3(2, 0.8f)
        };
        control.positionCollection.middlePos.middleInside = new Vector3(0, 2);
        control.positionCollection.middlePos.middleOutside = new Vector3(0, 3.5f);
        control.positionCollection.middlePos.Zone1Center = new Vector3(0, 0.5f);
        control.positionCollection.middlePos.Zone2Center = new Vector3(0, 2);
        var manager = go.AddComponent<AssistantMissionManager>();
        manager.assistantControl = control;
        var cup = Prefab("Item_Water");
        cup.AddComponent<SpriteRenderer>();
        manager.item_Water = cup;
        Host.RegisterAsset("Test/Item_Water", cup);
        manager.effect_Heart = Child(go, "Heart");
        manager.effect_Heart.SetActive(false);
        var touch = go.AddComponent<TouchOnAssistant>();
        touch.enabled = false;
        Host.RegisterAsset("Cooking/Prefab/Assistant/" + PlayerData.Instance.Data_Assistant.ActiveAssistant.AssistantID, go);
    }

    // A normal customer, "Cooking/Prefab/Role/Role_Test".
    static void RegisterCustomer()
    {
        var go = Prefab(RoleName);
        var animator = go.AddComponent<Animator>();
        go.AddComponent<BoxCollider2D>();
        var sprite = Child(go, "Sprite").AddComponent<SpriteRenderer>();
        var action = go.AddComponent<RoleActionData>();
        action.RoleSprite = sprite;
        action.RoleChair = Child(go, "Chair").AddComponent<Animator>();
        action.Plate = Child(go, "Plate");
        var role = go.AddComponent<RoleControl>();
        role.RoleType = Role_Type.NORMAL_CUSTOMER;
        role.DataCtrl = new Role_Data { Speed = 0.5f, WaitTime_OutDoor = 60, WaitTime_Order = 60, WaitTime_Eat = 2 };
        role.AnimationCtrl = action;
        role.SpriteCtrl = sprite;
        role.EffectCtrl = new Role_Effect { Effect_SmokeFire = Child(go, "Smoke").AddComponent<SpriteRenderer>() };
        var tips = Child(go, "FoodTips");
        tips.AddComponent<Animator>();
        role.FoodTipsSprite = tips.AddComponent<SpriteRenderer>();
        Child(tips, "Dish").AddComponent<SpriteRenderer>();
        role.MoneyCtrl = TipCoin();
        Host.RegisterAsset("Cooking/Prefab/Role/" + RoleName, go);
    }

    // The tip a customer may leave on the table (MoneyControl).
    public static GameObject TipCoin()
    {
        var coin = Prefab("Money");
        coin.AddComponent<BoxCollider2D>();
        var money = coin.AddComponent<MoneyControl>();
        money.MoneyData.MoneySpriteCtrl = coin.AddComponent<SpriteRenderer>();
        money.MoneyData.MoneySprite = new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
        money.MoneyInfo = new Money_Info();
        money.MoneyCoinFX = Prefab("CoinFX");
        Host.RegisterAsset("Test/CoinFX", money.MoneyCoinFX);
        Host.RegisterAsset("Test/Money", coin);
        return coin;
    }

    // The dishes of the stage in the cooking bundle ("cooking/food/<name>").
    static void RegisterFood()
    {
        foreach (var item in GameData.StagesDictionary[(int)LevelManager.PlayerSelectLevel].StageFoodMenuItemList)
        {
            var food = Prefab(item.FoodMenuItemID);
            food.AddComponent<Food>().steps = new GameObject[0];
            Host.RegisterAsset(GameConfig.FoodResource + "/" + item.FoodMenuItemID, food);
        }
    }

    // Plays frames until the condition holds (at most `seconds` of game time).
    public static bool Until(Func<bool> condition, float seconds)
    {
        for (int i = 0; i < seconds / 0.02f; i++)
        {
            if (condition())
            {
                return true;
            }
            Host.Frame();
        }
        return condition();
    }
}
