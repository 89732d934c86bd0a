using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static GameTest;

// A dish in the kitchen in front, as the Cooking scene holds it: the main camera, a Food with its step children
// (only the current one active), the step's *_Action on a step object. Built inactive so that the Inspector fields
// can be set before Awake; Open() activates the dish as CookingManager.CreatFood's Instantiate does.
// Also the pieces of the Cooking scene that CookingStage and StageScene both hold: CookingManager on the main
// camera, the stage clock and RoleManager.
public static class CookingScene
{
    /// <summary>
    /// Five chair spots, 2 units apart along y = 0.5, from x = -4 to x = 4. Roles reads
    /// Chairs[0..4], so the array needs at least five entries.
    /// </summary>
    public static readonly Vector3[] Chairs =
    {
        new Vector3(-4f, 0.5f, 0f), new Vector3(-2f, 0.5f, 0f), new Vector3(0f, 0.5f, 0f),
        new Vector3(2f, 0.5f, 0f), new Vector3(4f, 0.5f, 0f)
    };

    public static Camera MainCamera(Transform parent = null)
    {
        var go = Make("Main Camera", parent);
        // The tag lets Camera.main find this camera.
        go.tag = "MainCamera";
        return go.AddComponent<Camera>();
    }

    // CookingManager on the main camera: the three kitchens' pots and their points, the tips, the game info (VIP,
    // guests, money, the dish targets) and the scene's door, glass and floor.
    public static CookingManager Manager(Transform root)
    {
        var camera = MainCamera(root).gameObject;
        // At z = -10 the camera sits in front of the z = 0 plane that every other object here
        // uses, so they fall in its view.
        camera.transform.position = new Vector3(0f, 0f, -10f);
        var cm = camera.AddComponent<CookingManager>();
        cm.ChageSpeed = 0.5f;
        cm.KitchenPoint = new AnchorPoint
        {
            L_Point = new Vector3(-8f, -2.5f, 0f), C_Point = new Vector3(0f, -2.5f, 0f), R_Point = new Vector3(8f, -2.5f, 0f)
        };
        // Three kitchens, indexed 0 to 2. Dish puts its food in kitchen 1.
        cm.Kitchen = new Kitchen[3];
        for (int i = 0; i < 3; i++)
        {
            cm.Kitchen[i].Kitchen_Pot = Make("Kitchen_" + i, root);
        }
        cm.UICtrl = new UIObject { Tips = Make("Tips", root) };
        var targets = Make("FoodTargetCollection", root);
        // Four food targets, each with an Image on an "Image" child.
        for (int i = 0; i < 4; i++)
        {
            Make("Image", Make("FoodTarget_" + i, targets.transform).transform).AddComponent<Image>();
        }
        cm.GameInfo = new GameInfo
        {
            VIPAmountText = Make("VIPAmount", root).AddComponent<TextMeshProUGUI>(),
            GuestText = Make("Guest", root).AddComponent<TextMeshProUGUI>(),
            MoneyText = Make("Money", root).AddComponent<TextMeshProUGUI>(),
            FoodTargetCollection = targets
        };
        var glass = Make("Glass", root);
        // The glass starts hidden.
        glass.SetActive(false);
        cm.ScenesCtrl = new Scenes
        {
            MainCamera = camera.AddComponent<Animator>(), DoorGroup = Make("DoorGroup", root).AddComponent<Animator>(),
            Glass = glass, FloorRender = Make("Floor", root).AddComponent<SpriteRenderer>(),
            FloorSprite = new[] { Resources.Load<Sprite>("Test/Floor_Normal"), Resources.Load<Sprite>("Test/Floor_Black") }
        };
        return cm;
    }

    // The stage clock "GameTimer": TimerFunc and TimerController, the time on its Text child, the lost time beside.
    public static TimerFunc Clock(Transform root)
    {
        var timer = Make("GameTimer", root);
        var func = timer.AddComponent<TimerFunc>();
        timer.AddComponent<Animator>();
        func.TextCtrl = Make("LostTime", root).AddComponent<Text>();
        Make("TimeText", timer.transform).AddComponent<Text>();
        timer.AddComponent<TimerController>();
        return func;
    }

    // RoleManager with its four door points and five chairs, spawning the customer prefab `role`.
    public static RoleManager Roles(Transform root, string role)
    {
        var roles = Make("RoleManager", root).AddComponent<RoleManager>();
        roles.Point_Create = new RoleManager.PointStatus[4];
        for (int i = 0; i < 4; i++)
        {
            roles.Point_Create[i].Point = Make("Create_" + i, root).transform;
            roles.Point_Create[i].Point.position = new Vector3(-3f + 2f * i, 3.5f, 0f);
        }
        roles.Point_Chair = new RoleManager.PointStatus[5];
        for (int i = 0; i < 5; i++)
        {
            roles.Point_Chair[i].Point = Make("Chair_" + i, root).transform;
            roles.Point_Chair[i].Point.position = Chairs[i];
        }
        roles.key = new[] { new RoleManager.Keys(), new RoleManager.Keys() };
        roles.RoleList = new[] { role };
        roles.roleLayer = -200;
        return roles;
    }

    // A customer's prefab "Cooking/Prefab/Role/<name>": the collider, the sprite with its animator, the chair, the
    // plate, the order bubble (with its picture) and the tip coin.
    public static void Customer(string name, Role_Type roleType, Role_Data data)
    {
        // Kept holds the customer under an inactive holder, so none of its components wake until
        // it is instantiated.
        var go = Kept(name);
        go.AddComponent<BoxCollider2D>();
        var control = go.AddComponent<RoleControl>();
        control.RoleType = roleType;
        control.DataCtrl = data;
        var sprite = Make("Sprite", go.transform);
        control.SpriteCtrl = sprite.AddComponent<SpriteRenderer>();
        sprite.AddComponent<Animator>();
        var actions = sprite.AddComponent<RoleActionData>();
        actions.RoleChair = Make("Chair", go.transform).AddComponent<Animator>();
        var plate = Make("Plate", go.transform);
        Make("PlateSprite", plate.transform).AddComponent<Animator>();
        actions.Plate = plate;
        control.AnimationCtrl = actions;
        control.EffectCtrl = new Role_Effect { Effect_SmokeFire = Make("SmokeFire", go.transform).AddComponent<SpriteRenderer>() };
        var tips = Make("FoodTips", go.transform);
        // The order bubble sits 2.5 units above the customer.
        tips.transform.localPosition = new Vector3(0f, 2.5f, 0f);
        control.FoodTipsSprite = tips.AddComponent<SpriteRenderer>();
        tips.AddComponent<Animator>();
        Make("Bubble", tips.transform).AddComponent<SpriteRenderer>();
        control.MoneyCtrl = TipCoin();
        // The path must match the one the stage loads "Cooking/Prefab/Role/<name>" from.
        Host.RegisterAsset("Cooking/Prefab/Role/" + name, go);
    }

    // The tip a customer may leave on the table (MoneyControl), also kept as "Test/Money".
    static GameObject TipCoin()
    {
        var coin = Kept("Money");
        coin.AddComponent<BoxCollider2D>();
        var money = coin.AddComponent<MoneyControl>();
        money.MoneyData.MoneySpriteCtrl = coin.AddComponent<SpriteRenderer>();
        // Four coin sprites.
        money.MoneyData.MoneySprite = new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
        money.MoneyInfo = new Money_Info();
        money.MoneyCoinFX = Kept("CoinFX");
        Host.RegisterAsset("Test/CoinFX", money.MoneyCoinFX);
        Host.RegisterAsset("Test/Money", coin);
        return coin;
    }

    // A dish with `stepCount` steps in kitchen 1 (the one in front), step 0 current; inactive until Open.
    public static Food Dish(int stepCount)
    {
        // The static kitchen number is set before the dish exists, so it is already in place when
        // Open wakes the dish.
        CookingManager.KitchenNum = 1;
        var root = new GameObject("Food");
        // The root is inactive, so Food's Awake waits until Open and sees the steps array filled.
        root.SetActive(false);
        var food = root.AddComponent<Food>();
        food.steps = new GameObject[stepCount];
        for (int i = 0; i < stepCount; i++)
        {
            var step = new GameObject("Step_" + i);
            step.transform.SetParent(root.transform, false);
            // Only step 0 starts active. Later steps stay asleep until the dish switches to them.
            step.SetActive(i == 0);
            food.steps[i] = step;
        }
        return food;
    }

    // The step's action on the step object (fields still to be set by the test).
    public static T Step<T>(Food food, int index = 0) where T : Food_Action
    {
        // The action is added on the step object. While the dish is inactive, its Awake waits
        // until Open.
        return food.steps[index].AddComponent<T>();
    }

    // A child object of the dish (a tool, a point, a sprite …).
    public static GameObject Part(Component parent, string name, Vector3 position = default(Vector3))
    {
        var go = Make(name, parent.transform);
        // This sets the world position. SetParent with false leaves the local position at zero
        // first.
        go.transform.position = position;
        return go;
    }

    // The step's score digits (DenoScrObj / SumScrObj).
    public static GameObject Score(Component parent, string name)
    {
        var number = Part(parent, name).AddComponent<NumberCtrl>();
        number.rightDigitsScr = Digit(number, "Right");
        number.leftDigitsScr = Digit(number, "Left");
        return number.gameObject;
    }

    /// <summary>
    /// SpriteRenderer and Animation are added before Number_Digits, so both exist whenever it
    /// wakes.
    /// </summary>
    private static Number_Digits Digit(Component parent, string name)
    {
        var go = Part(parent, name);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<Animation>();
        return go.AddComponent<Number_Digits>();
    }

    /// <summary>
    /// Activating the root wakes Food and the components on the active step with the fields the
    /// test has set. Inactive steps stay asleep.
    /// </summary>
    public static Food Open(Food food)
    {
        food.gameObject.SetActive(true);
        return food;
    }

    // Unity's mouse events: the collider under the pointer gets OnMouseDown; OnMouseDrag (each frame while held)
    // and OnMouseUp go to it.
    public static GameObject Press(Vector3 point)
    {
        Host.SetMouse(point, true);
        // A zero-length 2D raycast returns the collider overlapping the point, or none.
        Collider2D hit = Physics2D.Raycast(point, Vector2.zero).collider;
        GameObject pressed = hit != null ? hit.gameObject : null;
        Host.SendMouse(pressed, "OnMouseDown");
        // One frame passes with the button held at the press point.
        Host.Frame();
        return pressed;
    }

    public static void Drag(Vector3 point)
    {
        Host.SetMouse(point, true);
        Host.Frame();
    }

    public static void Release(GameObject pressed, Vector3 point)
    {
        Host.SetMouse(point, false);
        // OnMouseUp goes to the object that took OnMouseDown, not to whatever lies under the
        // release point.
        Host.SendMouse(pressed, "OnMouseUp");
        Host.Frame();
    }

    public static void Swipe(Vector3 from, Vector3 to)
    {
        // No frame passes with the button held at `to`. Code that watches the drag needs Drag
        // calls in between.
        Release(Press(from), to);
    }

    public static float StepOf(Food food)
    {
        return food.FoodStep.CurrentStep;
    }
}
