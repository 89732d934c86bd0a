/*
 * Builds a playable Cooking stage for tests. Build first writes the chosen level and country to
 * their static fields and registers every asset the stage will load. It then assembles the scene
 * objects under one root that stays inactive. The step buttons and lockers are wired into
 * CookingManager by kitchen index, the clock's TimerController goes to the manager, and
 * CookingDataLoader gets the manager and the street. Open must come after Build and activates the
 * root; Customer then finds spawned customers by object name.
 */
using Assets.Resource.MainMenu;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static GameTest;

// The Cooking scene as it holds the stage: the main camera with CookingManager, three kitchens with their step
// buttons, the food lockers, the stage clock, RoleManager with its create points and chairs, CookingDataLoader and
// the street (OutDoorController). Built inactive and then opened, so that every Awake sees its Inspector fields.
// The prefabs the stage loads (assistant, customer, dish, street objects) are registered as Resources/bundles.
public class CookingStage
{
    /// <summary>
    /// The inactive scene root; every object Build creates hangs under it.
    /// </summary>
    public GameObject Root;
    public CookingManager Manager;
    public CookingDataLoader Loader;
    public OutDoorController OutDoor;
    public RoleManager Roles;
    public TimerFunc Timer;
    /// <summary>
    /// One step button and one locker per kitchen; index i belongs to Manager.Kitchen[i].
    /// </summary>
    public FoodStepButton[] Buttons = new FoodStepButton[3];
    public UI_Lockers[] Lockers = new UI_Lockers[3];

    /// <summary>
    /// The level and country are written to static fields, not to the stage object; the role name
    /// is both the customer prefab's name and the only entry in RoleManager.RoleList.
    /// </summary>
    public static CookingStage Build(int level, CountryCategory country, string role = "Role_Normal", Role_Type roleType = Role_Type.NORMAL_CUSTOMER)
    {
        LevelManager.PlayerSelectLevel = level;
        MainMenuController._CountryCategory = country;
        RegisterPrefabs(country, role, roleType);

        var s = new CookingStage();
        s.Root = new GameObject("CookingScene");
        // Kept inactive so no component added below wakes up before its fields are assigned.
        s.Root.SetActive(false);
        Transform root = s.Root.transform;

        s.Manager = CookingScene.Manager(root);
        var camera = s.Manager.gameObject;
        for (int i = 0; i < 3; i++)
        {
            s.Buttons[i] = StepButton(Make("FoodStep_Btn_" + i, root));
            s.Manager.Kitchen[i].FoodStep_Btn = s.Buttons[i];
            s.Lockers[i] = Locker(Make("Locker_" + i, root));
        }
        s.Manager.Lockers = s.Lockers;

        s.Timer = CookingScene.Clock(root);
        // The manager's TimerController is the one CookingScene.Clock added to the same GameTimer
        // object as TimerFunc.
        s.Manager.TimerController = s.Timer.GetComponent<TimerController>();

        s.Roles = CookingScene.Roles(root, role);
        // Replaces the default Setting with a new one where only Auto is set to true.
        s.Roles.Setting = new RoleManager.Set_Function { Auto = true };

        s.OutDoor = Street(root, camera);
        var loader = Make("CookingDataLoader", root);
        s.Loader = loader.AddComponent<CookingDataLoader>();
        s.Loader.cookingManager = s.Manager;
        s.Loader.outDoorController = s.OutDoor;
        return s;
    }

    /// <summary>
    /// Activating the root lets the built components run their startup; it returns the same stage
    /// so calls can chain, as in Build(...).Open().
    /// </summary>
    public CookingStage Open()
    {
        Root.SetActive(true);
        return this;
    }

    /// <summary>
    /// Finds a customer by the name "Role_" plus its number, e.g. "Role_2" for no 2;
    /// GameObject.Find sees only active objects, so an absent or inactive customer gives null.
    /// </summary>
    public RoleControl Customer(int no)
    {
        GameObject go = GameObject.Find("Role_" + no);
        return go != null ? go.GetComponent<RoleControl>() : null;
    }

    /// <summary>
    /// Loads "Test/&lt;name&gt;" from Resources, which yields null when nothing is stored there.
    /// </summary>
    private static Sprite Sprite(string name)
    {
        return Resources.Load<Sprite>("Test/" + name);
    }

    /// <summary>
    /// Builds the Inspector fields FoodStepButton reads: a Button on the object itself, the left
    /// and right fill images under L and R, the action, mask and max-step images, four frame
    /// sprites and three table children.
    /// </summary>
    private static FoodStepButton StepButton(GameObject go)
    {
        go.AddComponent<Animator>();
        var button = go.AddComponent<FoodStepButton>();
        var left = Make("L", go.transform);
        left.AddComponent<Animator>();
        var right = Make("R", go.transform);
        right.AddComponent<Animator>();
        button.SetButton = new FoodStepButton.Set_Food_Btn
        {
            FoodBtn = go.AddComponent<Button>(),
            FoodBtn_L = Make("Fill", left.transform).AddComponent<Image>(),
            FoodBtn_R = Make("Fill", right.transform).AddComponent<Image>(),
            Action_Image = Make("Action", go.transform).AddComponent<Image>(),
            MaskAction_image = Make("Mask", go.transform).AddComponent<Image>(),
            MaxStep_image = Make("MaxStep", go.transform).AddComponent<Image>()
        };
        button.FrameImage = new FoodStepButton.Frame_Circle
        {
            Circle_White = Sprite("Circle_White"), Circle_Greed = Sprite("Circle_Green"),
            Circle_Red = Sprite("Circle_Red"), Circle_Yellow = Sprite("Circle_Yellow")
        };
        button.TableType = new FoodStepButton.Table_Type
        {
            Tables = new[] { Make("Table_0", go.transform), Make("Table_1", go.transform), Make("Table_2", go.transform) }
        };
        return button;
    }

    /// <summary>
    /// A locker is a collider plus an Image, with the kept dish shown on the Image of its "Food"
    /// child.
    /// </summary>
    private static UI_Lockers Locker(GameObject go)
    {
        go.AddComponent<BoxCollider2D>();
        var locker = go.AddComponent<UI_Lockers>();
        locker.Imager = go.AddComponent<Image>();
        locker.Imager_Child = Make("Food", go.transform).AddComponent<Image>();
        // The locker's image keeps a dish that a finger brings onto it (Pointer Enter, wired in the scene).
        var entry = new EventTrigger.Entry { eventID = EventTriggerType.PointerEnter };
        entry.callback.AddListener(data => locker.SaveFood());
        go.AddComponent<EventTrigger>().triggers.Add(entry);
        return locker;
    }

    /// <summary>
    /// Builds the street behind the kitchen: a sky with one cloud, four landmark slots under
    /// LandMarks, two street slots under Street, the traffic spawn points, the represented vehicle,
    /// the zebra crossing and the traffic light.
    /// </summary>
    private static OutDoorController Street(Transform root, GameObject camera)
    {
        var go = Make("OutDoor", root);
        var outDoor = go.AddComponent<OutDoorController>();
        var sky = Make("Sky", go.transform).AddComponent<SkyController>();
        sky.Sky = new SkyController.SkyComponent { SkyObj = Make("SkyObj", sky.transform) };
        var cloud = Make("Cloud", sky.transform);
        cloud.AddComponent<Animator>();
        sky.Cloud = new SkyController.CloudComponent
        {
            CloudObj = cloud, CloudObjList = new List<GameObject> { Cloud(cloud.transform) },
            StarObj = Make("Star", sky.transform)
        };
        outDoor.SkyController = sky;
        outDoor.LandMarkObjPos = Make("LandMarks", go.transform).transform;
        outDoor.NextLandMarkObj = Make("Next", outDoor.LandMarkObjPos);
        outDoor.CurrentLandMarkObj = Make("Current", outDoor.LandMarkObjPos);
        outDoor.PreviousLandMarkObj = Make("Previous", outDoor.LandMarkObjPos);
        outDoor.PrePreviousLandMarkObj = Make("PrePrevious", outDoor.LandMarkObjPos);
        var traffic = Make("Transportation", go.transform).AddComponent<TransportationController>();
        // The bottom spawn points sit at x ±12 and height 1.2, the top pair at x ±12 and height
        // 2.2, and the middle one at (0, 2.5).
        traffic.TransportationSpawn = new TransportationController.TransportationSpawnComponent
        {
            SpawnPos_Bottom_L = Point(go.transform, "Traffic_Bottom_L", -12f, 1.2f),
            SpawnPos_Bottom_R = Point(go.transform, "Traffic_Bottom_R", 12f, 1.2f),
            SpawnPos_M = Point(go.transform, "Traffic_M", 0f, 2.5f),
            SpawnPos_Top_L = Point(go.transform, "Traffic_Top_L", -12f, 2.2f),
            SpawnPos_Top_R = Point(go.transform, "Traffic_Top_R", 12f, 2.2f),
            AirPathList = new List<GameObject>()
        };
        // No air traffic: the flag is off and AirPathList is empty.
        traffic.hasAirTransportation = false;
        outDoor.TransportationController = traffic;
        var car = Make("RepresentTransportation", go.transform);
        car.transform.position = new Vector3(3f, 1.8f, 0f);
        car.AddComponent<Animator>();
        Make("Seat", car.transform);
        outDoor.RepresentTransportation = car;
        // The street's own spawn points at x ±12 share the height 1.8 of the represented vehicle
        // at (3, 1.8).
        outDoor.SpawnPos_Bottom_R = Make("SpawnPos_Bottom_R", go.transform).transform;
        outDoor.SpawnPos_Bottom_R.position = new Vector3(12f, 1.8f, 0f);
        outDoor.SpawnPos_Bottom_L = Make("SpawnPos_Bottom_L", go.transform).transform;
        outDoor.SpawnPos_Bottom_L.position = new Vector3(-12f, 1.8f, 0f);
        outDoor.ZebraCrossingObj = Make("ZebraCrossing", go.transform);
        outDoor.ZebraCrossingObj.transform.position = new Vector3(0f, 1.5f, 0f);
        outDoor.ZebraCrossingObj.AddComponent<SpriteRenderer>();
        outDoor.ZebraCrossingLSpriteArray = new[] { Sprite("Zebra_L0"), Sprite("Zebra_L1"), Sprite("Zebra_L2") };
        outDoor.ZebraCrossingRSpriteArray = new[] { Sprite("Zebra_R0"), Sprite("Zebra_R1"), Sprite("Zebra_R2") };
        outDoor.TrafficLightObj = Make("TrafficLight", go.transform);
        outDoor.TrafficLightObj.transform.localPosition = new Vector3(2f, 2f, 0f);
        outDoor.TrafficLightObj.AddComponent<Animator>();
        outDoor.StreetObjPos = Make("Street", go.transform).transform;
        outDoor.CurrentStreetObj = Make("CurrentStreet", outDoor.StreetObjPos);
        outDoor.PreviousStreetObj = Make("PreviousStreet", outDoor.StreetObjPos);
        return outDoor;
    }

    /// <summary>
    /// Places the new object at a world position with z 0.
    /// </summary>
    private static Transform Point(Transform parent, string name, float x, float y)
    {
        var go = Make(name, parent);
        go.transform.position = new Vector3(x, y, 0f);
        return go.transform;
    }

    private static GameObject Cloud(Transform parent)
    {
        var go = Make("Cloud_0", parent);
        go.AddComponent<SpriteRenderer>();
        return go;
    }

    /// <summary>
    /// Registers every path the stage loads, so the assets exist before the scene is opened.
    /// </summary>
    private static void RegisterPrefabs(CountryCategory country, string role, Role_Type roleType)
    {
        // The assistant prefab path uses the active assistant's ID from PlayerData.
        var assistant = UnitySingleton<PlayerData>.Instance.Data_Assistant.ActiveAssistant.AssistantID;
        Host.RegisterAsset("Cooking/Prefab/Assistant/" + assistant, AssistantPrefab());

        // The country must be a key of MainMenuData._CountryDictionary; a missing key throws
        // KeyNotFoundException.
        CountryDataModel data = MainMenuData._CountryDictionary[country];
        Host.RegisterAsset("MainMenu/Prefab/Transportation/" + data.RepresentTransportationStr, new GameObject(data.RepresentTransportationStr));
        foreach (TransportationItem item in data.SourceTransportationObjStrList)
        {
            Host.RegisterAsset("MainMenu/Prefab/Transportation/" + item.TransportationItemStr, Kept(item.TransportationItemStr));
        }
        // Street and landmark paths repeat the country name: for a country c and a name n the path
        // ends in "/c/cn", and the object is named "cn".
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

        // The customer moves at speed 0.5 and waits 10 outside, 30 for its order and 3 while
        // eating.
        CookingScene.Customer(role, roleType, new Role_Data { Speed = 0.5f, WaitTime_OutDoor = 10f, WaitTime_Order = 30f, WaitTime_Eat = 3f });
        // All six dishes get the same two-step prefab, registered under the lowercase path
        // "cooking/food/<dish>".
        foreach (string dish in new[] { "Hamburger", "Pizza", "Sushi", "BeefNoodle", "FishAndChips", "BraisedPorkRice" })
        {
            Host.RegisterAsset("cooking/food/" + dish, DishPrefab(dish));
        }
    }

    private static GameObject AssistantPrefab()
    {
        var go = Kept("Assistant");
        go.AddComponent<AssistantControl>();
        // the assistant's own work is J37's; here it only has to be there, not running
        go.SetActive(false);
        return go;
    }

    // A dish: step 0 opens it (Open_Action, done at once), step 1 is the serving step (Serve_Action).
    private static GameObject DishPrefab(string name)
    {
        var go = Kept(name);
        var food = go.AddComponent<Food>();
        // Masking with 0xffff keeps the low 16 bits, so the type is a non-negative number from 0
        // to 65535; two names can still end up with the same type.
        food.FoodType = name.GetHashCode() & 0xffff;
        var open = Make("Step_0", go.transform);
        open.AddComponent<Open_Action>();
        var serve = Make("Step_1", go.transform);
        // Only step 0 starts active; the serving step waits inactive.
        serve.SetActive(false);
        // The serving step gets a 1.5 by 1.5 collider and a kinematic Rigidbody2D, which physics
        // does not move.
        serve.AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 1.5f);
        serve.AddComponent<Rigidbody2D>().isKinematic = true;
        var action = serve.AddComponent<Serve_Action>();
        action.FoodSprite = Make("FoodSprite", serve.transform);
        action.FoodSprite.AddComponent<SpriteRenderer>();
        action.FoodSprite.AddComponent<Animator>();
        // The array order is the step order: index 0 opens, index 1 serves.
        food.steps = new[] { open, serve };
        return go;
    }
}
