/*
 * Drives cooking-step actions (rolling, pouring, opening, shaking, spreading, finger shaping,
 * stuffing) through simulated presses, drags, releases, device tilt and frame time. It then checks
 * that each action completes and the dish moves on. Each test builds a two-step dish, attaches one
 * action to the first step with the scene parts and values that action reads, opens the dish, and
 * runs one frame so the action can start before input arrives. The setup helpers return the
 * configured action, so a test can change fields after setup but before opening. Most tests finish
 * with a run of 1.1 s followed by the shared next-step check.
 */
using UnityEngine;
using Xunit;

public class J29_CookingStepsTests : GameTest
{
    private const string BearPaw = "Cooking/Prefab/BearPaw/Bear's_Paw_Hint";
    private const string BearPawFixed = "Cooking/Prefab/BearPaw/Bear's_Paw_White_Hint_FixedPoint";
    private const string OkLittle = "CookingAction/Spread_Action/OKLittle";

    // The hint and "OK" prefabs that the steps load from Resources.
    private static void Prefabs(params string[] paths)
    {
        foreach (string path in paths)
        {
            // Each asset is a fresh empty object named after the text following the last slash, so
            // OkLittle registers an object named "OKLittle". With no slash, LastIndexOf returns -1
            // and the whole path becomes the name.
            Host.RegisterAsset(path, new GameObject(path.Substring(path.LastIndexOf('/') + 1)));
        }
    }

    private static GameObject Hidden(Component parent, string name)
    {
        var go = CookingScene.Part(parent, name);
        // Deactivated right away so that only the action under test can show it; tests then read
        // activeSelf to prove the action did.
        go.SetActive(false);
        return go;
    }

    private static void AssertOnNextStep(Food food)
    {
        // Errors are checked first, so a logged error fails the test even if the step index did
        // move on.
        Assert.Empty(Host.Errors);
        // A step index of 1 means the dish has left step 0 for step 1.
        Assert.Equal(1f, CookingScene.StepOf(food));
        Assert.False(food.steps[0].activeSelf);
        Assert.True(food.steps[1].activeSelf);
    }

    // ---- J29 roll dough ----

    // The rolling pin (its collider takes the drags, its body meets the dough), the 3D pin, its start point,
    // the dough to roll over, the finished dough pieces and the score digits.
    private static Roll_Action RollStep(Food food, int pieces, int rollsEach)
    {
        // The pin starts at y = -1; RollOnce drags it down to y = -3, across the dough at y =
        // -2.5, so the kinematic body meets the dough's trigger collider.
        var pin = CookingScene.Part(food.steps[0].transform, "Pin", new Vector3(0f, -1f, 0f));
        pin.AddComponent<BoxCollider2D>().size = new Vector2(3f, 0.2f);
        pin.AddComponent<Rigidbody2D>().isKinematic = true;
        var roll = pin.AddComponent<Roll_Action>();
        // MaxAction is the total number of rolls: 2 pieces of 2 rolls each give 4.
        roll.MaxAction = pieces * rollsEach;
        roll.DoughCount = pieces;
        roll.EachOneCount = rollsEach;
        roll.Pin3D = CookingScene.Part(pin.transform, "Pin3D", pin.transform.position);
        roll.OriginalLocationObj = CookingScene.Part(food.steps[0].transform, "PinStart");
        roll.BearObj = CookingScene.Part(food.steps[0].transform, "Bear");
        roll.DenoScrObj = CookingScene.Score(food.steps[0].transform, "Deno");
        roll.SumScrObj = CookingScene.Score(food.steps[0].transform, "Sum");
        roll.DoughComp = CookingScene.Part(food.steps[0].transform, "Dough", new Vector3(0f, -2.5f, 0f));
        roll.DoughComp.tag = "CookingFoodIngredient";
        // The same Sprite object is stored as DoughCompOriginal and shown on the renderer, so
        // tests can compare by reference with Assert.Same.
        roll.DoughComp.AddComponent<SpriteRenderer>().sprite = roll.DoughCompOriginal = new Sprite { name = "Dough" };
        roll.DoughComp.AddComponent<BoxCollider2D>().isTrigger = true;
        roll.DoughCompFinish = new Sprite { name = "DoughRolled" };
        // One finished object per piece; piece i is expected to appear once its rolls are done.
        roll.FinishedDough = new GameObject[pieces];
        for (int i = 0; i < pieces; i++)
        {
            roll.FinishedDough[i] = CookingScene.Part(food.steps[0].transform, "Finished" + i);
        }
        return roll;
    }

    // One roll: press the pin and drag it down over the dough; answers the dough's sprite while the pin is on it.
    private static Sprite RollOnce(Roll_Action roll)
    {
        Vector3 start = roll.transform.position;
        GameObject pin = CookingScene.Press(start);
        // Ten drag steps of 0.2 move the finger from 0.2 to 2.0 below the start.
        for (int i = 1; i <= 10; i++)
        {
            CookingScene.Drag(start + new Vector3(0f, -0.2f * i, 0f));
        }
        // Read before release, because the rolled sprite is expected while the pin is still over
        // the dough.
        Sprite shown = roll.DoughComp.GetComponent<SpriteRenderer>().sprite;
        CookingScene.Release(pin, start + new Vector3(0f, -2f, 0f));
        // The 0.4 s run gives the pin time to return, which the caller checks against its start
        // point.
        Host.Run(0.4f);
        return shown;
    }

    [Fact]
    public void J29_RollingTheDoughEndsOnTheNextStep()
    {
        CookingScene.MainCamera();
        var food = CookingScene.Dish(2);
        var roll = RollStep(food, 2, 2);
        CookingScene.Open(food);
        Host.Frame();
        Assert.False(roll.FinishedDough[0].activeSelf);

        for (int i = 0; i < 4; i++)
        {
            Assert.Same(roll.DoughCompFinish, RollOnce(roll));
            Assert.Equal(new Vector3(0f, -1f, 0f), roll.transform.position);
            // With 2 rolls per piece, piece 0 appears after the second roll (i = 1) and stays
            // shown for the rest of the loop.
            Assert.Equal(i >= 1, roll.FinishedDough[0].activeSelf);
        }
        Assert.True(roll.FinishedDough[1].activeSelf);
        // After the fourth roll, the raw dough is expected to be hidden.
        Assert.False(roll.DoughComp.activeSelf);
        Host.Run(1.1f);

        AssertOnNextStep(food);
    }

    // ---- J30 pour by tilting ----

    // The bottle (Liquid_CreateControl picks its sauce) with its water particles, the soup that rises and its smoke.
    private static Liquid_Action PourStep(Food food, float seconds)
    {
        var bottle = CookingScene.Part(food.steps[0].transform, "Bottle");
        var control = bottle.AddComponent<Liquid_CreateControl>();
        // SesameOil matches the second SauceObj entry, so the test expects index 1 shown and index
        // 0 hidden.
        control.SetSauceType = Liquid_CreateControl.SauceType.SesameOil;
        control.SauceObj = new[] { CookingScene.Part(bottle.transform, "SoySauce"), CookingScene.Part(bottle.transform, "SesameOil") };
        control.LP_Object = CookingScene.Part(bottle.transform, "LP").transform;
        var pour = bottle.AddComponent<Liquid_Action>();
        // MaxAction here is seconds of pouring, and the tilt range is 0° to 60°.
        pour.MaxAction = seconds;
        pour.MinRotLimit = 0f;
        pour.MaxRotLimit = 60f;
        pour.WaterMaxSpwans = 50f;
        pour.Water = CookingScene.Part(bottle.transform, "Water").AddComponent<ParticleSystem>();
        pour.SoupTarget = CookingScene.Part(food.steps[0].transform, "Soup");
        pour.Smoke = CookingScene.Part(food.steps[0].transform, "Smoke");
        // With AutoSmoke on, the test expects the smoke hidden at start and shown once pouring
        // begins.
        pour.toolsetting.AutoSmoke = true;
        return pour;
    }

    [Fact]
    public void J30_PouringByTiltingEndsOnTheNextStep()
    {
        CookingScene.MainCamera();
        var food = CookingScene.Dish(2);
        var pour = PourStep(food, 1f);
        var control = pour.GetComponent<Liquid_CreateControl>();
        CookingScene.Open(food);
        Host.Frame();
        Assert.False(control.SauceObj[0].activeSelf);
        Assert.True(control.SauceObj[1].activeSelf);
        Assert.False(pour.Smoke.activeSelf);

        Host.SetAcceleration(new Vector3(-0.2f, 0f, 0f));   // a slight tilt pours nothing
        Host.Run(0.5f);
        Assert.Equal(0f, pour.CurrentAction);
        Assert.False(pour.Water.isPlaying);

        // A stronger tilt starts the water. After 0.6 s of a 1 s pour, the soup's x scale is
        // expected between 0.4 and 0.7; after another 0.5 s it should be about 1.
        Host.SetAcceleration(new Vector3(-0.6f, 0f, 0f));
        Host.Run(0.6f);
        Assert.True(pour.Water.isPlaying);
        Assert.InRange(pour.SoupTarget.transform.localScale.x, 0.4f, 0.7f);
        Assert.True(pour.Smoke.activeSelf);
        Host.Run(0.5f);
        Assert.InRange(pour.SoupTarget.transform.localScale.x, 0.99f, 1.05f);
        // The extra second lets the pour hand over to the next step.
        Host.Run(1f);

        AssertOnNextStep(food);
    }

    // While the bottle pours, each frame asks for one soup update: the updates end instead of piling up.
    [Fact]
    public void PouringKeepsNoSoupTimerRunning()
    {
        CookingScene.MainCamera();
        var food = CookingScene.Dish(2);
        // A 5 s pour is still unfinished after the 1 s run, so soup updates are still being
        // requested when the count is taken.
        var pour = PourStep(food, 5f);
        CookingScene.Open(food);
        Host.SetAcceleration(new Vector3(-0.6f, 0f, 0f));
        Host.Run(1f);

        // Counts coroutines owned by the pour that are not done and whose root type name contains
        // SoupTimer. A bound of 3 allows a few overlapping updates but not an unended timer for
        // each frame of the second.
        int timers = Coroutines.running.Count(c => !c.done && c.owner == pour && c.root.GetType().Name.Contains("SoupTimer"));
        Assert.InRange(timers, 0, 3);
    }

    // ---- J31 open ----

    [Fact]
    public void J31_OpeningEndsOnTheNextStep()
    {
        CookingScene.MainCamera();
        var food = CookingScene.Dish(2);
        var open = CookingScene.Step<Open_Action>(food);
        CookingScene.Open(food);
        Host.Frame();
        // Opening completes its single action on the first frame, yet the step index stays 0 until
        // the 1.1 s run.
        Assert.Equal(1f, open.CurrentAction);
        Assert.Equal(0f, CookingScene.StepOf(food));
        Host.Run(1.1f);

        AssertOnNextStep(food);
    }

    // ---- J32 shake ----

    [Fact]
    public void J32_ShakingEndsOnTheNextStep()
    {
        CookingScene.MainCamera();
        var food = CookingScene.Dish(2);
        var shake = CookingScene.Step<Shake_Action>(food);
        shake.gameObject.AddComponent<Animator>();
        // Four counted shakes are needed to finish.
        shake.MaxAction = 4;
        shake.DenoScrObj = CookingScene.Score(shake, "Deno");
        shake.SumScrObj = CookingScene.Score(shake, "Sum");
        CookingScene.Open(food);
        Host.Frame();

        Host.SetAcceleration(new Vector3(0.3f, 0f, 0f));   // a gentle move is no shake
        Host.Frame();
        Assert.Equal(0f, shake.CurrentAction);
        for (int i = 0; i < 4; i++)
        {
            // The x acceleration alternates -0.5, 0.5, -0.5, 0.5, and each reversal is expected to
            // count one, giving 4.
            Host.SetAcceleration(new Vector3(i % 2 == 0 ? -0.5f : 0.5f, 0f, 0f));
            Host.Frame();
        }
        Assert.Equal(4f, shake.CurrentAction);
        Host.Run(1.1f);

        AssertOnNextStep(food);
    }

    // ---- J33 spread toppings ----

    // The dough to spread on (its sprite sizes the sectors, its collider takes the taps), the hidden topping
    // that each tap copies, and the finished look.
    private static Spread_Action SpreadStep(Food food, SplitType type, int pieces)
    {
        Prefabs(BearPaw, OkLittle);
        var dough = CookingScene.Part(food.steps[0].transform, "Dough");
        dough.tag = "SpreadFood";
        // The dough is scaled 4 times. The grid test taps at ±1 for the four cells and at (5, 5)
        // off the dough.
        dough.transform.localScale = new Vector3(4f, 4f, 1f);
        dough.AddComponent<SpriteRenderer>().sprite = new Sprite();
        dough.AddComponent<BoxCollider2D>();
        var spread = dough.AddComponent<Spread_Action>();
        spread.currentType = type;
        spread.radialType = RadialCutType.fromHotizantal;
        spread.circlePiecesCount = pieces;
        spread.splitCountX = 2;
        spread.splitCountY = 2;
        spread.radialRadius = 1f;
        // Each sector or cell takes at most 2 taps, and each tap spawns between 1 and 2 topping
        // copies.
        spread.maxTouch = 2;
        spread.bornTimesMin = 1;
        spread.bornTimesMax = 2;
        spread.spreadRadius = 0.2f;
        spread.addOnFood = Hidden(food.steps[0].transform, "Cheese");
        spread.finishObj = Hidden(food.steps[0].transform, "Finished");
        return spread;
    }

    private static void Tap(Vector3 point)
    {
        CookingScene.Release(CookingScene.Press(point), point);
    }

    [Fact]
    public void J33_SpreadingToppingsEndsOnTheNextStep()
    {
        CookingScene.MainCamera();
        var food = CookingScene.Dish(2);
        var spread = SpreadStep(food, SplitType.radialPattern, 6);
        CookingScene.Open(food);
        Host.Frame();
        Transform paws = spread.transform.Find("LockPointsCollection;");
        // One hint paw per sector is expected under this child: 6 here.
        Assert.Equal(6, paws.childCount);

        // Positions are copied into a list first, because paws are expected to disappear as
        // sectors finish (childCount reaches 0), which would shift GetChild indices during the
        // loop.
        foreach (Vector3 paw in Enumerable.Range(0, 6).Select(i => paws.GetChild(i).position).ToList())
        {
            Tap(paw);
            Tap(paw);
        }
        // 6 sectors × 2 taps = 12.
        Assert.Equal(12f, spread.CurrentAction);
        Assert.Equal(0, paws.childCount);
        Assert.True(spread.finishObj.activeSelf);
        // 12 taps, each spawning 1 to 2 copies, give between 12 and 24 toppings.
        Assert.InRange(spread.transform.Find("SpiceCollection").childCount, 12, 24);
        Host.Run(1.1f);

        AssertOnNextStep(food);
    }

    // Every sector counts its taps, the last one up to 360° too, also when the count does not divide 360.
    [Fact]
    public void ATapNear360DegreesCountsInTheLastSector()
    {
        CookingScene.MainCamera();
        var food = CookingScene.Dish(2);
        var spread = SpreadStep(food, SplitType.radialPattern, 7);
        CookingScene.Open(food);
        Host.Frame();

        // With 7 sectors each spans about 51.43°, so the last runs from about 308.57° to 360°. A
        // tap at 358.5° and radius 1.5 falls near its upper end.
        float rad = 358.5f * Mathf.Deg2Rad;
        Tap(new Vector3(1.5f * Mathf.Cos(rad), 1.5f * Mathf.Sin(rad), 0f));

        Assert.Equal(1f, spread.CurrentAction);
    }

    // From the vertical with four pieces the last sector starts at 360°, taken as 0°: a tap at 45° counts there.
    [Fact]
    public void ATapInTheFirstQuadrantCountsWhenAVerticalSectorStartsAt360Degrees()
    {
        CookingScene.MainCamera();
        var food = CookingScene.Dish(2);
        var spread = SpreadStep(food, SplitType.radialPattern, 4);
        // Set after setup but before opening, so the step starts measuring its sectors from the
        // vertical.
        spread.radialType = RadialCutType.fromVerticle;
        CookingScene.Open(food);
        Host.Frame();

        float rad = 45f * Mathf.Deg2Rad;
        // 45° at radius 1.5 from the dough's center, inside the first quadrant.
        Tap(new Vector3(1.5f * Mathf.Cos(rad), 1.5f * Mathf.Sin(rad), 0f));

        Assert.Equal(1f, spread.CurrentAction);
    }

    // The grid pattern: each cell takes its taps; taps off the dough count nothing.
    [Fact]
    public void GridSpreadEndsWhenEveryCellIsDone()
    {
        CookingScene.MainCamera();
        var food = CookingScene.Dish(2);
        var spread = SpreadStep(food, SplitType.straightPattern, 0);
        CookingScene.Open(food);
        Host.Frame();

        // (5, 5) lies off the dough, so it counts nothing.
        Tap(new Vector3(5f, 5f, 0f));
        Assert.Equal(0f, spread.CurrentAction);
        foreach (Vector3 cell in new[] { new Vector3(-1f, -1f, 0f), new Vector3(1f, -1f, 0f), new Vector3(-1f, 1f, 0f), new Vector3(1f, 1f, 0f) })
        {
            Tap(cell);
            Tap(cell);
            // The third tap per cell goes past maxTouch 2, so 4 cells give 8 rather than 12.
            Tap(cell);
        }
        Assert.Equal(8f, spread.CurrentAction);
        Host.Run(1.1f);

        AssertOnNextStep(food);
    }

    // ---- J34 shape with the finger ----

    [Fact]
    public void J34_ShapingWithTheFingerEndsOnTheNextStep()
    {
        Prefabs(BearPaw, OkLittle);
        CookingScene.MainCamera();
        var food = CookingScene.Dish(2);
        var shaping = CookingScene.Part(food.steps[0].transform, "Shaping").AddComponent<ShapingFinger_Action>();
        shaping.mainFood = CookingScene.Part(shaping, "Dough");
        shaping.mainFood.AddComponent<SpriteRenderer>();
        shaping.mainFood.AddComponent<BoxCollider2D>();
        shaping.mainFood.AddComponent<ShapingFingerOnFood>();
        // Three looks: the first tap moves the dough from Ball to Pressed, and the second finishes
        // the piece.
        shaping.allStates = new[] { new Sprite { name = "Ball" }, new Sprite { name = "Pressed" }, new Sprite { name = "Shaped" } };
        shaping.finishedItems = new[] { Hidden(shaping, "Cake0"), Hidden(shaping, "Cake1") };
        // 2 pieces of 2 taps each give a CurrentAction of 4.
        shaping.maxProcess = 2;
        CookingScene.Open(food);
        Host.Frame();
        var dough = shaping.mainFood.GetComponent<SpriteRenderer>();

        for (int piece = 0; piece < 2; piece++)
        {
            Assert.Same(shaping.allStates[0], dough.sprite);
            Tap(Vector3.zero);
            Assert.Same(shaping.allStates[1], dough.sprite);
            Tap(Vector3.zero);
            // The dough is expected back on Ball at the start of the next piece.
            Assert.True(shaping.finishedItems[piece].activeSelf);
        }
        Assert.Equal(4f, shaping.CurrentAction);
        // After the last piece, the dough's sprite is cleared.
        Assert.Null(dough.sprite);
        Host.Run(1.1f);

        AssertOnNextStep(food);
    }

    // ---- J35 stuff ----

    // The wrapper to hold (FoodToStuff hands the hold to the step), its states and the finished pieces.
    private static Stuff_Action_Gartatia StuffStep(Food food, int pieces)
    {
        Prefabs(BearPawFixed, OkLittle);
        var stuff = CookingScene.Part(food.steps[0].transform, "Stuffing").AddComponent<Stuff_Action_Gartatia>();
        stuff.mainFood = CookingScene.Part(stuff, "Wrapper");
        stuff.mainFood.AddComponent<SpriteRenderer>();
        stuff.mainFood.AddComponent<BoxCollider2D>();
        stuff.mainFood.AddComponent<FoodToStuff>();
        stuff.allStates = new[] { new Sprite { name = "Open" }, new Sprite { name = "Half" }, new Sprite { name = "Closed" } };
        stuff.finishedItems = Enumerable.Range(0, pieces).Select(i => Hidden(stuff, "Bun" + i)).ToArray();
        stuff.howManyFood = pieces;
        // Each piece's hold lasts 1 s in the step's own timing.
        stuff.eachOneSpendTime = 1f;
        return stuff;
    }

    private static void Hold(GameObject held, int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            // Repeated drags at the origin keep the finger down on the wrapper.
            CookingScene.Drag(Vector3.zero);
        }
    }

    [Fact]
    public void J35_StuffingEndsOnTheNextStep()
    {
        CookingScene.MainCamera();
        var food = CookingScene.Dish(2);
        var stuff = StuffStep(food, 2);
        CookingScene.Open(food);
        Host.Frame();
        var wrapper = stuff.mainFood.GetComponent<SpriteRenderer>();

        for (int piece = 0; piece < 2; piece++)
        {
            GameObject held = CookingScene.Press(Vector3.zero);
            Assert.Same(stuff.allStates[0], wrapper.sprite);
            // 30 frames of holding reach Half and 30 more reach Closed; each stage adds 1, so 2
            // pieces total 4.
            Hold(held, 30);
            Assert.Same(stuff.allStates[1], wrapper.sprite);
            Hold(held, 30);
            Assert.Same(stuff.allStates[2], wrapper.sprite);
            // Releasing once the wrapper is Closed completes the piece and shows its finished
            // item.
            CookingScene.Release(held, Vector3.zero);
            Assert.True(stuff.finishedItems[piece].activeSelf);
        }
        Assert.Equal(4f, stuff.CurrentAction);
        // After the last piece, the wrapper itself is hidden.
        Assert.False(stuff.mainFood.activeSelf);
        Host.Run(1.1f);

        AssertOnNextStep(food);
    }

    // Letting go before the wrapper is closed finishes nothing, and the time stops while it is not held.
    [Fact]
    public void StuffingStopsWhileNotHeld()
    {
        CookingScene.MainCamera();
        var food = CookingScene.Dish(2);
        var stuff = StuffStep(food, 1);
        CookingScene.Open(food);
        Host.Frame();

        GameObject held = CookingScene.Press(Vector3.zero);
        Hold(held, 30);
        // Released at Half, before the wrapper is closed.
        CookingScene.Release(held, Vector3.zero);
        Host.Run(2f);

        // One 30-frame hold counts 1. The 2 s without a hold adds nothing, the piece stays hidden
        // and the dish stays on step 0.
        Assert.Equal(1f, stuff.CurrentAction);
        Assert.False(stuff.finishedItems[0].activeSelf);
        Assert.Equal(0f, CookingScene.StepOf(food));
    }
}
