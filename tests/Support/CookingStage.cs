using Assets.Resource.MainMenu;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// The Cooking scene as it holds the stage: the main camera with CookingManager, three kitchens with their step
// buttons, the food lockers, the stage clock, RoleManager with its create points and chairs, CookingDataLoader and
// the street (OutDoorController). Built inactive and then opened, so that every Awake sees its Inspector fields.
// The prefabs the stage loads (assistant, customer, dish, street objects) are registered as Resources/bundles.
public class CookingStage
{
    public GameObject Root;
    public CookingManager Manager;
    public CookingDataLoader Loader;
    public OutDoorController OutDoor;
    public RoleManager Roles;
    public TimerFunc Timer;
    public FoodStepButton[] Buttons = new FoodStepButton[3];
    public UI_Lockers[] Lockers = new UI_Lockers[3];

    public static readonly Vector3[] Chairs =
    {
        new Vector3(-4f, 0.5f, 0f), new Vector3(-2f, 0.5f, 0f), new Vector3(0f, 0.5f, 0f),
        new Vector3(2f, 0.5f, 0f), new Vector3(4f, 0.5f, 0f)
    };

    public static CookingStage Build(int level, CountryCategory country, string role = "Role_Normal", Role_Type roleType = Role_Type.NORMAL_CUSTOMER)
    {
        LevelManager.PlayerSelectLevel = level;
        MainMenuController._CountryCategory = country;
        RegisterPrefabs(country, role, roleType);

        var s = new CookingStage();
        s.Root = new GameObject("CookingScene");
        s.Root.SetActive(false);
        Transform root = s.Root.transform;

        var camera = Part(root, "Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0f, 0f, -10f);
        camera.AddComponent<Camera>();
        s.Manager = camera.AddComponent<CookingManager>();
        s.Manager.ChageSpeed = 0.5f;
        s.Manager.KitchenPoint = new AnchorPoint
        {
            L_Point = new Vector3(-8f, -2.5f, 0f), C_Point = new Vector3(0f, -2.5f, 0f), R_Point = new Vector3(8f, -2.5f, 0f)
        };
        s.Manager.Kitchen = new Kitchen[3];
        for (int i = 0; i < 3; i++)
        {
            var pot = Part(root, "Kitchen_" + i);
            s.Buttons[i] = StepButton(Part(root, "FoodStep_Btn_" + i));
            s.Manager.Kitchen[i] = new Kitchen { Kitchen_Pot = pot, FoodStep_Btn = s.Buttons[i] };
            s.Lockers[i] = Locker(Part(root, "Locker_" + i));
        }
        s.Manager.Lockers = s.Lockers;

        var door = Part(root, "DoorGroup").AddComponent<Animator>();
        var floor = Part(root, "Floor").AddComponent<SpriteRenderer>();
        var glass = Part(root, "Glass");
        glass.SetActive(false);
        s.Manager.ScenesCtrl = new Scenes
        {
            MainCamera = camera.AddComponent<Animator>(), DoorGroup = door, Glass = glass, FloorRender = floor,
            FloorSprite = new[] { Sprite("Floor_Normal"), Sprite("Floor_Black") }
        };
        s.Manager.UICtrl = new UIObject { Tips = Part(root, "Tips") };
        var targets = Part(root, "FoodTargetCollection");
        for (int i = 0; i < 3; i++)
        {
            Part(Part(targets.transform, "FoodTarget_" + i).transform, "Image").AddComponent<Image>();
        }
        s.Manager.GameInfo = new GameInfo
        {
            VIPAmountText = Part(root, "VIPAmount").AddComponent<TextMeshProUGUI>(),
            GuestText = Part(root, "Guest").AddComponent<TextMeshProUGUI>(),
            MoneyText = Part(root, "Money").AddComponent<TextMeshProUGUI>(),
            FoodTargetCollection = targets
        };

        var timer = Part(root, "GameTimer");
        s.Timer = timer.AddComponent<TimerFunc>();
        timer.AddComponent<Animator>();
        s.Timer.TextCtrl = Part(root, "LostTime").AddComponent<Text>();
        Part(timer.transform, "TimeText").AddComponent<Text>();
        s.Manager.TimerController = timer.AddComponent<TimerController>();
        s.Timer.NextSceneName = "";

        s.Roles = Part(root, "RoleManager").AddComponent<RoleManager>();
        s.Roles.Point_Create = new RoleManager.PointStatus[4];
        for (int i = 0; i < 4; i++)
        {
            s.Roles.Point_Create[i].Point = Part(root, "Create_" + i).transform;
            s.Roles.Point_Create[i].Point.position = new Vector3(-3f + 2f * i, 3.5f, 0f);
        }
        s.Roles.Point_Chair = new RoleManager.PointStatus[5];
        for (int i = 0; i < 5; i++)
        {
            s.Roles.Point_Chair[i].Point = Part(root, "Chair_" + i).transform;
            s.Roles.Point_Chair[i].Point.position = Chairs[i];
        }
        s.Roles.key = new[] { new RoleManager.Keys(), new RoleManager.Keys() };
        s.Roles.RoleList = new[] { role };
        s.Roles.Setting = new RoleManager.Set_Function { Auto = true };
        s.Roles.roleLayer = -200;

        s.OutDoor = Street(root, camera);
        var loader = Part(root, "CookingDataLoader");
        s.Loader = loader.AddComponent<CookingDataLoader>();
        s.Loader.cookingManager = s.Manager;
        s.Loader.outDoorController = s.OutDoor;
        return s;
    }

    public CookingStage Open()
    {
        Root.SetActive(true);
        return this;
    }

    public RoleControl Customer(int no)
    {
        GameObject go = GameObject.Find("Role_" + no);
        return go != null ? go.GetComponent<RoleControl>() : null;
    }

    private static GameObject Part(Transform parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go;
    }

    private static Sprite Sprite(string name)
    {
        return Resources.Load<Sprite>("Test/" + name);
    }

    private static FoodStepButton StepButton(GameObject go)
    {
        go.AddComponent<Animator>();
        var button = go.AddComponent<FoodStepButton>();
        var left = Part(go.transform, "L");
        left.AddComponent<Animator>();
        var right = Part(go.transform, "R");
        right.AddComponent<Animator>();
        button.SetButton = new FoodStepButton.Set_Food_Btn
        {
            FoodBtn = go.AddComponent<Button>(),
            FoodBtn_L = Part(left.transform, "Fill").AddComponent<Image>(),
            FoodBtn_R = Part(right.transform, "Fill").AddComponent<Image>(),
            Action_Image = Part(go.transform, "Action").AddComponent<Image>(),
            MaskAction_image = Part(go.transform, "Mask").AddComponent<Image>(),
            MaxStep_image = Part(go.transform, "MaxStep").AddComponent<Image>()
        };
        button.FrameImage = new FoodStepButton.Frame_Circle
        {
            Circle_White = Sprite("Circle_White"), Circle_Greed = Sprite("Circle_Green"),
            Circle_Red = Sprite("Circle_Red"), Circle_Yellow = Sprite("Circle_Yellow")
        };
        button.TableType = new FoodStepButton.Table_Type
        {
            Tables = new[] { Part(go.transform, "Table_0"), Part(go.transform, "Table_1"), Part(go.transform, "Table_2") }
        };
        return button;
    }

    private static UI_Lockers Locker(GameObject go)
    {
        go.AddComponent<BoxCollider2D>();
        var locker = go.AddComponent<UI_Lockers>();
        locker.Imager = go.AddComponent<Image>();
        locker.Imager_Child = Part(go.transform, "Food").AddComponent<Image>();
        return locker;
    }

    private static OutDoorController Street(Transform root, GameObject camera)
    {
        var go = Part(root, "OutDoor");
        var outDoor = go.AddComponent<OutDoorController>();
        var sky = Part(go.transform, "Sky").AddComponent<SkyController>();
        sky.Sky = new SkyController.SkyComponent { SkyObj = Part(sky.transform, "SkyObj") };
        var cloud = Part(sky.transform, "Cloud");
        cloud.AddComponent<Animator>();
        sky.Cloud = new SkyController.CloudComponent
        {
            CloudObj = cloud, CloudObjList = new List<GameObject> { Cloud(cloud.transform) },
            StarObj = Part(sky.transform, "Star")
        };
        outDoor.SkyController = sky;
        outDoor.LandMarkObjPos = Part(go.transform, "LandMarks").transform;
        outDoor.NextLandMarkObj = Part(outDoor.LandMarkObjPos, "Next");
        outDoor.CurrentLandMarkObj = Part(outDoor.LandMarkObjPos, "Current");
        outDoor.PreviousLandMarkObj = Part(outDoor.LandMarkObjPos, "Previous");
        outDoor.PrePreviousLandMarkObj = Part(outDoor.LandMarkObjPos, "PrePrevious");
        var traffic = Part(go.transform, "Transportation").AddComponent<TransportationController>();
        traffic.TransportationSpawn = new TransportationController.TransportationSpawnComponent
        {
            SpawnPos_Bottom_L = Point(go.transform, "Traffic_Bottom_L", -12f, 1.2f),
            SpawnPos_Bottom_R = Point(go.transform, "Traffic_Bottom_R", 12f, 1.2f),
            SpawnPos_M = Point(go.transform, "Traffic_M", 0f, 2.5f),
            SpawnPos_Top_L = Point(go.transform, "Traffic_Top_L", -12f, 2.2f),
            SpawnPos_Top_R = Point(go.transform, "Traffic_Top_R", 12f, 2.2f),
            AirPathList = new List<GameObject>()
        };
        traffic.hasAirTransportation = false;
        outDoor.TransportationController = traffic;
        var car = Part(go.transform, "RepresentTransportation");
        car.transform.position = new Vector3(3f, 1.8f, 0f);
        car.AddComponent<Animator>();
        Part(car.transform, "Seat");
        outDoor.RepresentTransportation = car;
        outDoor.SpawnPos_Bottom_R = Part(go.transform, "SpawnPos_Bottom_R").transform;
        outDoor.SpawnPos_Bottom_R.position = new Vector3(12f, 1.8f, 0f);
        outDoor.SpawnPos_Bottom_L = Part(go.transform, "SpawnPos_Bottom_L").transform;
        outDoor.SpawnPos_Bottom_L.position = new Vector3(-12f, 1.8f, 0f);
        outDoor.ZebraCrossingObj = Part(go.transform, "ZebraCrossing");
        outDoor.ZebraCrossingObj.transform.position = new Vector3(0f, 1.5f, 0f);
        outDoor.ZebraCrossingObj.AddComponent<SpriteRenderer>();
        outDoor.ZebraCrossingLSpriteArray = new[] { Sprite("Zebra_L0"), Sprite("Zebra_L1"), Sprite("Zebra_L2") };
        outDoor.ZebraCrossingRSpriteArray = new[] { Sprite("Zebra_R0"), Sprite("Zebra_R1"), Sprite("Zebra_R2") };
        outDoor.TrafficLightObj = Part(go.transform, "TrafficLight");
        outDoor.TrafficLightObj.transform.localPosition = new Vector3(2f, 2f, 0f);
        outDoor.TrafficLightObj.AddComponent<Animator>();
        outDoor.StreetObjPos = Part(go.transform, "Street").transform;
        outDoor.CurrentStreetObj = Part(outDoor.StreetObjPos, "CurrentStreet");
        outDoor.PreviousStreetObj = Part(outDoor.StreetObjPos, "PreviousStreet");
        return outDoor;
    }

    private static Transform Point(Transform parent, string name, float x, float y)
    {
        var go = Part(parent, name);
        go.transform.position = new Vector3(x, y, 0f);
        return go.transform;
    }

    private static GameObject Cloud(Transform parent)
    {
        var go = Part(parent, "Cloud_0");
        go.AddComponent<SpriteRenderer>();
        return go;
    }

    // A prefab is built inactive, so that none of its Awake/OnEnable runs, and active once it is an asset.
    private static GameObject Prefab(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    private static void Register(string key, GameObject prefab, bool active = true)
    {
        Host.RegisterAsset(key, prefab);
        prefab.SetActive(active);
    }

    private static void RegisterPrefabs(CountryCategory country, string role, Role_Type roleType)
    {
        var assistant = UnitySingleton<PlayerData>.Instance.Data_Assistant.ActiveAssistant.AssistantID;
        Register("Cooking/Prefab/Assistant/" + assistant, AssistantPrefab(), false);

        CountryDataModel data = MainMenuData._CountryDictionary[country];
        Host.RegisterAsset("MainMenu/Prefab/Transportation/" + data.RepresentTransportationStr, new GameObject(data.RepresentTransportationStr));
        foreach (TransportationItem item in data.SourceTransportationObjStrList)
        {
            Register("MainMenu/Prefab/Transportation/" + item.TransportationItemStr, Prefab(item.TransportationItemStr));
        }
        string c = country.ToString();
        foreach (StreetObjItem item in data.StreetObjItemList)
        {
            foreach (string name in new[] { item.CurrentStreetObjStr, item.PreviousStreetObjStr })
            {
                Host.RegisterAsset("Cooking/Prefab/OutDoor/StreetObject/" + c + "/" + c + name, new GameObject(c + name));
            }
        }
        foreach (LandMarkItem item in data.LandMarkItemList)
        {
            foreach (string name in new[] { item.NextLandMarkStr, item.CurrentLandMarkStr, item.PreviousLandMarkStr, item.PrePreviousLandMarkStr })
            {
                Host.RegisterAsset("Cooking/Prefab/OutDoor/LandMarkObject/" + c + "/" + c + name, new GameObject(c + name));
            }
        }

        Register("Cooking/Prefab/Role/" + role, RolePrefab(roleType));
        foreach (string dish in new[] { "Hamburger", "Pizza", "Sushi", "BeefNoodle", "FishAndChips", "BraisedPorkRice" })
        {
            Register("cooking/food/" + dish, DishPrefab(dish));
        }
    }

    private static GameObject AssistantPrefab()
    {
        var go = Prefab("Assistant");
        go.AddComponent<AssistantControl>();
        // the assistant's own work is J37's; here it only has to be there, not running
        return go;
    }

    // A customer as its prefab holds it: the collider, the sprite with its animator, the chair, the order bubble
    // (with its picture) and the tip coin.
    private static GameObject RolePrefab(Role_Type roleType)
    {
        var go = Prefab("Role");
        go.AddComponent<BoxCollider2D>();
        var control = go.AddComponent<RoleControl>();
        control.RoleType = roleType;
        control.DataCtrl = new Role_Data { Speed = 0.5f, WaitTime_OutDoor = 10f, WaitTime_Order = 30f, WaitTime_Eat = 3f };
        var sprite = Part(go.transform, "Sprite");
        control.SpriteCtrl = sprite.AddComponent<SpriteRenderer>();
        sprite.AddComponent<Animator>();
        var actions = sprite.AddComponent<RoleActionData>();
        actions.RoleChair = Part(go.transform, "Chair").AddComponent<Animator>();
        var plate = Part(go.transform, "Plate");
        Part(plate.transform, "PlateSprite").AddComponent<Animator>();
        actions.Plate = plate;
        control.AnimationCtrl = actions;
        control.EffectCtrl = new Role_Effect { Effect_SmokeFire = Part(go.transform, "SmokeFire").AddComponent<SpriteRenderer>() };
        var tips = Part(go.transform, "FoodTips");
        tips.transform.localPosition = new Vector3(0f, 2.5f, 0f);
        control.FoodTipsSprite = tips.AddComponent<SpriteRenderer>();
        tips.AddComponent<Animator>();
        Part(tips.transform, "Bubble").AddComponent<SpriteRenderer>();

        var coin = Prefab("Money");
        coin.AddComponent<BoxCollider2D>();
        var money = coin.AddComponent<MoneyControl>();
        money.MoneyData.MoneySpriteCtrl = coin.AddComponent<SpriteRenderer>();
        money.MoneyData.MoneySprite = new[] { Sprite("Coin_0"), Sprite("Coin_1"), Sprite("Coin_2"), Sprite("Coin_3") };
        Register("Test/Money", coin);
        control.MoneyCtrl = coin;
        return go;
    }

    // A dish: step 0 opens it (Open_Action, done at once), step 1 is the serving step (Serve_Action).
    private static GameObject DishPrefab(string name)
    {
        var go = Prefab(name);
        var food = go.AddComponent<Food>();
        food.FoodType = name.GetHashCode() & 0xffff;
        var open = Part(go.transform, "Step_0");
        open.AddComponent<Open_Action>();
        var serve = Part(go.transform, "Step_1");
        serve.SetActive(false);
        serve.AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 1.5f);
        serve.AddComponent<Rigidbody2D>().isKinematic = true;
        var action = serve.AddComponent<Serve_Action>();
        action.FoodSprite = Part(serve.transform, "FoodSprite");
        action.FoodSprite.AddComponent<SpriteRenderer>();
        action.FoodSprite.AddComponent<Animator>();
        food.steps = new[] { open, serve };
        return go;
    }
}
