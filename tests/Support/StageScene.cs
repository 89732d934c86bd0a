using UnityEngine;
using static GameTest;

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

        /// <summary>
        /// Looked up on each read because the instance comes from CookingManager.Awake. It is null
        /// before Build activates the root.
        /// </summary>
        public AssistantMissionManager Assistant
        {
            get { return UnityEngine.Object.FindObjectOfType<AssistantMissionManager>(); }
        }
    }

    // Builds the scene inactive, sets the Inspector fields, then activates it (Awake/OnEnable); Start runs on the
    // first frame. kusoRate 0: no Kuso event; 100: the stage's Kuso event comes.
    public static Stage Build(int level = 1, int kusoRate = 0)
    {
        // RegisterFood reads this back at the end of Build, so it must be set before any asset is
        // registered.
        LevelManager.PlayerSelectLevel = level;
        // Registered before the root is activated, because CookingManager.Awake instantiates this
        // prefab.
        RegisterAssistant();

        var scene = new Stage();
        var root = new GameObject("Scene");
        root.SetActive(false);

        var cm = CookingScene.Manager(root.transform);
        scene.Manager = cm;
        scene.Timer = CookingScene.Clock(root.transform);
        cm.TimerController = scene.Timer.GetComponent<TimerController>();
        cm.TimerController.IsEnabled = true;

        // CookingDataLoader's own loads of the bill rows, stage time and kitchenware (the street intro is J18's).
        var loaderObj = new GameObject("CookingDataLoader");
        // This object stays inactive and outside the root, so its own Awake and Start never run.
        // The loads below are called by hand instead.
        loaderObj.SetActive(false);
        scene.Loader = loaderObj.AddComponent<CookingDataLoader>();
        scene.Loader.cookingManager = cm;
        scene.Loader.stageIndex = level;
        // Set by hand, since this loader object is never activated.
        CookingDataLoader.instance = scene.Loader;
        scene.Loader.DataLoad_Foods();
        scene.Loader.DataLoad_Kuso();
        scene.Loader.DataLoad_Setting();
        scene.Loader.DataLoad_Kitchenware();
        scene.Loader.kusoRate = kusoRate;

        scene.Roles = CookingScene.Roles(root.transform, RoleName);

        scene.BlackMask = Make("BlackMask", root.transform);
        scene.BlackMask.AddComponent<SpriteRenderer>();

        root.SetActive(true);
        // Registered after activation but before the first frame, when Start runs and RoleManager
        // can spawn.
        CookingScene.Customer(RoleName, Role_Type.NORMAL_CUSTOMER,
            new Role_Data { Speed = 0.5f, WaitTime_OutDoor = 60, WaitTime_Order = 60, WaitTime_Eat = 2 });
        RegisterFood();
        return scene;
    }

    // The active assistant's prefab, "Cooking/Prefab/Assistant/<AssistantID>": its sprite, animator, trail, mission
    // manager and the tap that revives it.
    static void RegisterAssistant()
    {
        var go = Kept("Assistant");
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
        var cup = Kept("Item_Water");
        cup.AddComponent<SpriteRenderer>();
        manager.item_Water = cup;
        Host.RegisterAsset("Test/Item_Water", cup);
        manager.effect_Heart = Make("Heart", go.transform);
        manager.effect_Heart.SetActive(false);
        var touch = go.AddComponent<TouchOnAssistant>();
        touch.enabled = false;
        // The key uses the assistant that is active at this call. Changing the active assistant
        // later leaves the prefab under the old key.
        Host.RegisterAsset("Cooking/Prefab/Assistant/" + PlayerData.Instance.Data_Assistant.ActiveAssistant.AssistantID, go);
    }

    // The dishes of the stage in the cooking bundle ("cooking/food/<name>").
    static void RegisterFood()
    {
        // An unknown level throws here rather than registering nothing.
        foreach (var item in GameData.StagesDictionary[(int)LevelManager.PlayerSelectLevel].StageFoodMenuItemList)
        {
            var food = Kept(item.FoodMenuItemID);
            // An empty array, so Food never holds null steps.
            food.AddComponent<Food>().steps = new GameObject[0];
            Host.RegisterAsset(GameConfig.FoodResource + "/" + item.FoodMenuItemID, food);
        }
    }
}
