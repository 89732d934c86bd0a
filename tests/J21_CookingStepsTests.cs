/*
 * Builds one cooking step at a time, mostly on a test dish, and drives it with simulated mouse,
 * drag, swipe, collision and tilt input through Host and CookingScene. The steps covered are cut,
 * fill, fry, stir, squeeze along a line, squeeze round a circle, cream dots and roast. Each setup
 * helper adds the step component, fills the fields the step reads and registers any prefab it
 * loads with Host.RegisterAsset; the test then calls CookingScene.Open and one Host.Frame before
 * any input. Counts are read from CurrentAction, and most tests then play 1.1 s and expect
 * CookingScene.StepOf(food) to be 1, with the dish handed on to its next step. AtAngle, Stir,
 * Draggable, MoveRange and DragAlong build the circles, bodies and drag paths that several steps
 * share.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J21_CookingStepsTests : GameTest
{
    // ---- J21 cut ----

    // The cut step as the scene holds it: a board collider, the ingredient, the score digits and the time
    // feedback; the knife mark prefab under Resources.
    private static Cut_Action CutStep(Food food, int cuts)
    {
        // The board's 6×4 collider is centred on the step, and the two boundary parts sit on its
        // corners at (-3, 2) and (3, -2), so the cutting area covers the whole board. DeductTime 3
        // is the number of seconds a miss costs, which is why the miss row below expects 60 to
        // drop to 57.
        var cut = CookingScene.Step<Cut_Action>(food);
        cut.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(6f, 4f);
        cut.MaxAction = cuts;
        cut.DeductTime = 3;
        cut.Bundary_Top_Left_Transform = CookingScene.Part(cut, "TopLeft", new Vector3(-3f, 2f, 0f)).transform;
        cut.Bundary_Under_Right_Transform = CookingScene.Part(cut, "UnderRight", new Vector3(3f, -2f, 0f)).transform;
        cut.DenoScrObj = CookingScene.Score(cut, "Deno");
        cut.SumScrObj = CookingScene.Score(cut, "Sum");
        var deduct = CookingScene.Part(cut, "DeductTime");
        deduct.AddComponent<Text>();
        deduct.AddComponent<Animator>();
        cut.DeductTimeObj = deduct;
        var ingredient = CookingScene.Part(cut, "Ingredient");
        // The tag marks the part a knife mark must touch for a cut to count.
        ingredient.tag = "CookingFoodIngredient";
        ingredient.AddComponent<BoxCollider2D>().isTrigger = true;

        // The knife mark is a thin 2.6×0.2 trigger on a kinematic Rigidbody2D, registered under
        // the cut step's Resources path; its Knifemarks component gets a child with a
        // SpriteRenderer for the drawn mark.
        var mark = new GameObject("Knife_marks");
        mark.tag = "KnifeMark";
        var box = mark.AddComponent<BoxCollider2D>();
        box.size = new Vector2(2.6f, 0.2f);
        box.isTrigger = true;
        mark.AddComponent<Rigidbody2D>().isKinematic = true;
        var marks = mark.AddComponent<Knifemarks>();
        marks.KnifemarksObj = CookingScene.Part(marks, "Mark");
        marks.KnifemarksObj.AddComponent<SpriteRenderer>();
        Host.RegisterAsset("CookingAction/Cut_Action/Knife_marks", mark);
        return cut;
    }

    [Fact]
    public void J21_CutSwipesEndOnTheNextStep()
    {
        CookingScene.MainCamera();
        var food = CookingScene.Dish(2);
        var cut = CutStep(food, 2);
        CookingScene.Open(food);
        Host.Frame();

        // Two swipes across the board at y = 0.5, one per cut, each followed by 0.3 s of play
        // before the next.
        for (int i = 0; i < 2; i++)
        {
            CookingScene.Swipe(new Vector3(-2.5f, 0.5f, 0f), new Vector3(2.5f, 0.5f, 0f));
            Host.Run(0.3f);
        }
        Assert.Equal(2f, cut.CurrentAction);
        Host.Run(1.1f);

        Assert.Equal(1f, CookingScene.StepOf(food));
        Assert.False(food.steps[0].activeSelf);
        Assert.True(food.steps[1].activeSelf);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// The row at y = 0.5 expects one cut with the clock untouched at 60; the row at y = 1.8
    /// expects no cut and 60 − DeductTime 3 = 57.
    /// </summary>
    [Theory]
    [InlineData(0.5f, 1f, 60)]     // over the ingredient: one cut, after touching another trigger first
    [InlineData(1.8f, 0f, 57)]     // beside it: a miss costs DeductTime seconds
    public void J21_AKnifeMarkCountsOnlyTheIngredient(float y, float cuts, int timeLeft)
    {
        CookingScene.MainCamera();
        var timer = Add<TimerFunc>("GameTimer");
        timer.TimeNow = 60;
        // An 8×8 trigger plate behind the board gives the knife mark something other than the
        // ingredient to touch first.
        var plate = Add<BoxCollider2D>("Plate");
        plate.size = new Vector2(8f, 8f);
        plate.isTrigger = true;
        plate.transform.position = new Vector3(0f, 0f, 1f);
        var food = CookingScene.Dish(2);
        var cut = CutStep(food, 2);
        CookingScene.Open(food);
        Host.Frame();

        // The swipe is done by hand: press at the left edge, move the mouse to the right edge with
        // the button up, then send OnMouseUp to the board, so the new mark can be found and made
        // to hit the plate before play goes on.
        var board = CookingScene.Press(new Vector3(-2.5f, y, 0f));
        Host.SetMouse(new Vector3(2.5f, y, 0f), false);
        Host.SendMouse(board, "OnMouseUp");
        var mark = cut.GetComponentInChildren<Knifemarks>();
        Host.Hit(mark.gameObject, plate.gameObject);
        Host.Run(0.3f);

        Assert.Equal(cuts, cut.CurrentAction);
        Assert.Equal(timeLeft, timer.TimeNow);
        Assert.True(cut.GetComponent<Collider2D>().enabled);
    }

    // ---- J22 fill ----

    [Theory]
    [InlineData(false)]
    [InlineData(true)]     // the filling eases onto the dish (EasingFunc) instead of gliding
    public void J22_FillTapPutsTheFillingOnAndEndsOnTheNextStep(bool easing)
    {
        CookingScene.MainCamera();
        var food = CookingScene.Dish(2);
        var fill = CookingScene.Step<Fill_Action_SynoNix>(food);
        // The step sits at (3, 0) with a collider so the taps below, pressed and released on that
        // point, hit it.
        fill.transform.position = new Vector3(3f, 0f, 0f);
        fill.gameObject.AddComponent<BoxCollider2D>();
        // Both fillings start 3 units above the dish; in the easing row only the first gets
        // EasingFunc, so one filling eases and the other glides in the same run.
        var fillings = new[] { CookingScene.Part(food, "Patty", new Vector3(0f, 3f, 0f)), CookingScene.Part(food, "Cheese", new Vector3(0f, 3f, 0f)) };
        if (easing)
        {
            fillings[0].AddComponent<EasingFunc>().duration = 0.5f;
        }
        var done = new[] { CookingScene.Part(food, "PattyOnBun"), CookingScene.Part(food, "CheeseOnBun") };
        fill.TargetPos = CookingScene.Part(food, "Bun");
        fill.FillObjList.AddRange(fillings);
        fill.FillFinishObjList.AddRange(done);
        CookingScene.Open(food);
        Host.Frame();
        Assert.False(done[0].activeSelf);

        // each tap on the hint puts the next filling on; the hint comes back for the second
        for (int i = 0; i < 2; i++)
        {
            // Press and release on the same point make one tap; 1 s of play lets that filling land
            // and the hint return before the next tap.
            CookingScene.Release(CookingScene.Press(new Vector3(3f, 0f, 0f)), new Vector3(3f, 0f, 0f));
            Host.Run(1f);
            Assert.Equal(i + 1f, fill.CurrentAction);
        }
        Host.Run(1.1f);

        Assert.Equal(1f, CookingScene.StepOf(food));
        Assert.All(done, d => Assert.True(d.activeSelf));
        Assert.All(fillings, f => Assert.False(f.activeSelf));
        Assert.Empty(Host.Errors);
    }

    // ---- J23 fry by shaking ----

    private static Fry_Action FryStep(Food food, int shakes)
    {
        // MaxAction is the number of shakes the step needs; J23 shows 4 shakes giving
        // CurrentAction 4.
        var fry = CookingScene.Step<Fry_Action>(food);
        fry.MaxAction = shakes;
        fry.everyTimeSpeed = 1f;
        fry.mainFoodAnimator = CookingScene.Part(fry, "Egg").AddComponent<Animator>();
        fry.DenoScrObj = CookingScene.Score(fry, "Deno");
        fry.SumScrObj = CookingScene.Score(fry, "Sum");
        return fry;
    }

    /// <summary>
    /// Each ingredient gets `states` empty sprites as its browning stages and one sprite object to
    /// show them, or no sprite object at all when states is 0, the empty item J23's second test
    /// lists first.
    /// </summary>
    private static Fry_Action.IngredientItem_Fry FryItem(Fry_Action fry, string name, int states)
    {
        var item = new Fry_Action.IngredientItem_Fry();
        item.IngredientStates = Enumerable.Range(0, states).Select(i => Sprite.Create(null, new Rect(), Vector2.zero)).ToArray();
        item.IngredientSpriteObj = states == 0 ? new GameObject[0] : new[] { CookingScene.Part(fry, name) };
        foreach (var go in item.IngredientSpriteObj)
        {
            go.AddComponent<SpriteRenderer>();
        }
        fry.IngredientStateList.Add(item);
        return item;
    }

    private static void Shake(int times)
    {
        for (int i = 0; i < times; i++)
        {
            // Flips acceleration z between -1 and 0 once per frame by reading back the current
            // value, so every frame is one change in tilt; J23 expects each such frame to count as
            // one shake.
            Host.SetAcceleration(new Vector3(0f, 0f, Input.acceleration.z == 0f ? -1f : 0f));
            Host.Frame();
        }
    }

    [Fact]
    public void J23_FryShakesEndOnTheNextStep()
    {
        var food = CookingScene.Dish(2);
        var fry = FryStep(food, 4);
        var egg = FryItem(fry, "EggSprite", 2);
        CookingScene.Open(food);
        Host.Frame();

        Shake(4);
        Assert.Equal(4f, fry.CurrentAction);
        Assert.Same(egg.IngredientStates[1], egg.IngredientSpriteObj[0].GetComponent<SpriteRenderer>().sprite);
        Host.Run(1.1f);

        Assert.Equal(1f, CookingScene.StepOf(food));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J23_AnIngredientListedAfterAnEmptyOneBrownsOneStateEveryMaxActionByStatesShakes()
    {
        var food = CookingScene.Dish(2);
        // With MaxAction 6 and 3 states the bacon moves one state every 6 / 3 = 2 shakes: still
        // state 0 after one shake, state 1 after two. The empty item listed before it must not
        // stop this.
        var fry = FryStep(food, 6);
        FryItem(fry, "Empty", 0);
        var bacon = FryItem(fry, "Bacon", 3);
        var sprite = bacon.IngredientSpriteObj[0].GetComponent<SpriteRenderer>();
        CookingScene.Open(food);
        Host.Frame();
        Assert.Same(bacon.IngredientStates[0], sprite.sprite);

        Shake(1);
        Assert.Same(bacon.IngredientStates[0], sprite.sprite);
        Shake(1);
        Assert.Same(bacon.IngredientStates[1], sprite.sprite);
    }

    // ---- J24 stir ----

    // Six check points round the pot, list order going clockwise (angle -60° × index); the bear hand is the
    // step's object, held inside CenterRad of the pot's centre.
    private static Stir_Action StirStep(Food food, int laps)
    {
        // The check points sit every -60° on a ring of radius 1.5, trigger circles of radius 0.3
        // tagged SqueezeCheckPoint; the hand carries its own 0.3 circle on a kinematic body so its
        // contacts with those triggers are reported.
        var stir = CookingScene.Step<Stir_Action>(food);
        stir.MaxAction = laps;
        stir.BearHandObj = stir.gameObject;
        stir.gameObject.AddComponent<CircleCollider2D>().radius = 0.3f;
        stir.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
        stir.CenterPos = CookingScene.Part(food, "PotCenter");
        stir.CenterRad = 1.5f;
        stir.StirTarget = CookingScene.Part(food, "Soup").AddComponent<Animator>();
        stir.DenoScrObj = CookingScene.Score(stir, "Deno");
        stir.SumScrObj = CookingScene.Score(stir, "Sum");
        for (int i = 0; i < 6; i++)
        {
            var point = CookingScene.Part(food, "Point" + i, AtAngle(-60f * i, 1.5f));
            point.tag = "SqueezeCheckPoint";
            var c = point.AddComponent<CircleCollider2D>();
            c.radius = 0.3f;
            c.isTrigger = true;
            stir.StirCheckPointList.Add(point);
        }
        return stir;
    }

    /// <summary>
    /// A point on a circle of the given radius round the origin, the angle in degrees anticlockwise
    /// from +x; e.g. AtAngle(-60, 1.5) = (0.75, -1.299, 0), where point 1 sits.
    /// </summary>
    private static Vector3 AtAngle(float degrees, float radius)
    {
        float r = degrees * Mathf.Deg2Rad;
        return new Vector3(Mathf.Cos(r) * radius, Mathf.Sin(r) * radius, 0f);
    }

    // The finger held down and turned round the pot, 10° a frame, from the angle of list point `start`.
    private static void Stir(int start, int direction, float degrees)
    {
        // The finger runs on radius 2, outside the ring of points at 1.5, one 10° step per frame
        // with the end angle included, so 3 × 360 gives 109 frames; direction 1 lowers the angle,
        // turning clockwise, and -1 turns anticlockwise. The finger is lifted for one frame at the
        // end.
        for (float a = 0f; a <= degrees; a += 10f)
        {
            Host.SetMouse(AtAngle(-60f * start - direction * a, 2f), true);
            Host.Frame();
        }
        Host.SetMouse(Vector3.zero, false);
        Host.Frame();
    }

    [Fact]
    public void J24_StirLapsEndOnTheNextStep()
    {
        CookingScene.MainCamera();
        var food = CookingScene.Dish(2);
        var stir = StirStep(food, 2);
        CookingScene.Open(food);
        Host.Frame();

        // Three finger laps against MaxAction 2: the count is expected to be exactly 2.
        Stir(0, 1, 3 * 360f);
        Assert.Equal(2f, stir.CurrentAction);
        Host.Run(1.1f);

        Assert.Equal(1f, CookingScene.StepOf(food));
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData(4, 1)]     // clockwise from the second-to-last point
    [InlineData(1, -1)]    // counter-clockwise from the second point
    public void J24_OneLapCountsFromAnyStartPointInEitherDirection(int start, int direction)
    {
        CookingScene.MainCamera();
        var food = CookingScene.Dish(2);
        var stir = StirStep(food, 3);
        CookingScene.Open(food);
        Host.Frame();

        // 400° is one lap plus 40°, so exactly one of the 3 laps counts whether the start is point
        // 4 going clockwise or point 1 going anticlockwise.
        Stir(start, direction, 400f);

        Assert.Equal(1f, stir.CurrentAction);
    }

    // ---- J25 squeeze a sauce line ----

    // A draggable body: a small circle collider on a kinematic Rigidbody2D.
    private static T Draggable<T>(Component parent, string name, Vector3 position) where T : Component
    {
        // The kinematic Rigidbody2D lets the hand-moved body report contacts with trigger check
        // points without being pushed by physics.
        var go = CookingScene.Part(parent, name, position);
        go.AddComponent<CircleCollider2D>().radius = 0.2f;
        go.AddComponent<Rigidbody2D>().isKinematic = true;
        return go.AddComponent<T>();
    }

    /// <summary>
    /// A 5×2 trigger box at z = 1 under the parent, so positions within 2.5 across and 1 up or down
    /// of it are inside; J25's bear hand is sent back once dragged beyond it.
    /// </summary>
    private static GameObject MoveRange(Component parent)
    {
        var range = CookingScene.Part(parent, "MoveRange", new Vector3(0f, 0f, 1f));
        var box = range.AddComponent<BoxCollider2D>();
        box.size = new Vector2(5f, 2f);
        box.isTrigger = true;
        return range;
    }

    // The sauce bottle on the step, the line's check points (Inspector order as given) beside it on the dish.
    private static Squeeze_Action SqueezeStep(Food food, params float[] pointsX)
    {
        // The bottle is the step object on steps[0]; the points lie on y = 0 at the given x
        // values, and CheckPointList is set by name to that list in the given order.
        var bottle = Draggable<Squeeze_Action>(food.steps[0].transform, "SauceBottle", Vector3.zero);
        bottle.SauceBar = CookingScene.Part(food, "SauceBar").AddComponent<Image>();
        bottle.TouchMin = CookingScene.Part(food, "TouchMin");
        bottle.TouchMax = CookingScene.Part(food, "TouchMax");
        MoveRange(food);
        var points = new List<GameObject>();
        foreach (float x in pointsX)
        {
            var point = CookingScene.Part(food, "Point", new Vector3(x, 0f, 0f));
            point.tag = "SqueezeCheckPoint";
            var c = point.AddComponent<CircleCollider2D>();
            c.radius = 0.2f;
            c.isTrigger = true;
            points.Add(point);
        }
        Set(bottle, "CheckPointList", points);
        return bottle;
    }

    /// <summary>
    /// Presses the body where it stands (it must be what gets hit), drags in 0.25 steps from fromX
    /// to toX inclusive, then releases at toX; e.g. -1.5 to 2 gives 15 drag positions. The 1e-4
    /// keeps the last step if the running sum lands a hair above toX.
    /// </summary>
    private static void DragAlong(GameObject held, float fromX, float toX)
    {
        var pressed = CookingScene.Press(held.transform.position);
        Assert.Same(held, pressed);
        for (float x = fromX; x <= toX + 1e-4f; x += 0.25f)
        {
            CookingScene.Drag(new Vector3(x, 0f, 0f));
        }
        CookingScene.Release(held, new Vector3(toX, 0f, 0f));
    }

    [Fact]
    public void J25_SqueezeAlongTheLineEndsOnTheNextStep()
    {
        CookingScene.MainCamera();
        var food = CookingScene.Dish(2);
        var bottle = SqueezeStep(food, -1.5f, -0.5f, 0.5f, 1.5f);
        CookingScene.Open(food);
        Host.Frame();

        // Crossing all four points counts 4 actions, and the bottle is expected to hide
        // afterwards.
        DragAlong(bottle.gameObject, -1.5f, 2f);
        Assert.Equal(4f, bottle.CurrentAction);
        Assert.False(bottle.gameObject.activeSelf);
        Host.Run(1.1f);

        Assert.Equal(1f, CookingScene.StepOf(food));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J25_TheSauceBarFillsFromTheLeftmostPointWhateverTheInspectorOrder()
    {
        CookingScene.MainCamera();
        var food = CookingScene.Dish(2);
        var bottle = SqueezeStep(food, 1.5f, 0.5f, -0.5f, -1.5f);
        CookingScene.Open(food);
        Host.Frame();

        DragAlong(bottle.gameObject, -1.5f, 0.25f);

        // The points are listed right to left here. Dragging from -1.5 to 0.25 passes the points
        // at -1.5 and -0.5, giving 2 actions, and the bar reads 1.75 / 3: the 1.75 dragged from
        // the leftmost point over the 3 units the line spans from -1.5 to 1.5.
        Assert.Equal(2f, bottle.CurrentAction);
        Assert.Equal(1.75f / 3f, bottle.SauceBar.fillAmount, 3);
    }

    [Fact]
    public void J25_TheBearHandGoesBackWhenDraggedOutOfTheMoveRange()
    {
        CookingScene.MainCamera();
        var range = MoveRange(Add<Transform>("Kitchen"));
        var hand = Draggable<BearHand_Action>(range.transform.parent, "BearHand", new Vector3(1f, 0f, 0f));
        Host.Frame();

        var pressed = CookingScene.Press(hand.transform.position);
        CookingScene.Drag(new Vector3(2f, 0.5f, 0f));
        Assert.Equal(new Vector3(2f, 0.5f, 0f), hand.transform.position);
        CookingScene.Drag(new Vector3(4f, 0.5f, 0f));
        CookingScene.Drag(new Vector3(4.5f, 0.5f, 0f));

        // Dragging to x = 4 and 4.5, past the range's 2.5 edge, sends the hand to (-1.65, -1.25,
        // 0) rather than leaving it where it was dragged.
        Assert.Equal(new Vector3(-1.65f, -1.25f, 0f), hand.transform.position);
    }

    // ---- J26 squeeze a sauce circle ----

    [Fact]
    public void J26_SqueezeRoundTheCircleEndsOnTheNextStep()
    {
        CookingScene.MainCamera();
        var food = CookingScene.Dish(2);
        // The bottle doubles as Bear; CheckInit sits at angle 0 on the 1.5 ring, and eight trigger
        // points follow every -45°, that is, clockwise.
        var bottle = Draggable<SqueezeCircle_Action>(food.steps[0].transform, "SauceBottle", Vector3.zero);
        bottle.Bear = bottle.gameObject;
        bottle.SauceBar = CookingScene.Part(food, "SauceBar").AddComponent<Image>();
        bottle.CheckPoint_Center = CookingScene.Part(food, "Center");
        bottle.CheckInit = CookingScene.Part(food, "Init", AtAngle(0f, 1.5f));
        bottle.FinishObj = CookingScene.Part(food, "SauceCircle");
        bottle.FinishObj.SetActive(false);
        var points = new List<GameObject>();
        for (int i = 0; i < 8; i++)
        {
            var point = CookingScene.Part(food, "Point" + i, AtAngle(-45f * i, 1.5f));
            point.tag = "SqueezeCheckPoint";
            var c = point.AddComponent<CircleCollider2D>();
            c.radius = 0.2f;
            c.isTrigger = true;
            points.Add(point);
        }
        Set(bottle, "CheckPointList", points);
        CookingScene.Open(food);
        Host.Frame();

        var pressed = CookingScene.Press(bottle.transform.position);
        Assert.Same(bottle.gameObject, pressed);
        // Drags clockwise round the ring in 10° steps from 0° to 360° inclusive; halfway, at 180°,
        // the bar is expected half full, and after the full turn all 8 points are counted, the
        // finished circle shown and the bar turned off.
        for (float a = 0f; a <= 360f; a += 10f)
        {
            CookingScene.Drag(AtAngle(-a, 1.5f));
            if (a == 180f)
            {
                Assert.Equal(0.5f, bottle.SauceBar.fillAmount, 2);
            }
        }
        Assert.Equal(8f, bottle.CurrentAction);
        Assert.True(bottle.FinishObj.activeSelf);
        Assert.False(bottle.SauceBar.enabled);
        Host.Run(1.1f);

        Assert.Equal(1f, CookingScene.StepOf(food));
        Assert.Empty(Host.Errors);
    }

    // ---- J27 cream dots ----

    [Fact]
    public void J27_CreamEveryDotEndsOnTheNextStep()
    {
        CookingScene.MainCamera();
        var food = CookingScene.Dish(2);
        var cream = CookingScene.Step<Cream_Action>(food);
        var paw = new GameObject("Bear's_Paw");
        Host.RegisterAsset("Cooking/Prefab/BearPaw/Bear's_Paw", paw);
        cream.BearPawPrefab = paw;
        var dots = new List<GameObject>();
        // Three dots at x = -1, 0 and 1, each with a collider, a sprite and a child Cream whose
        // CreamSelf has a 0.5 s ProductionTime.
        for (int i = 0; i < 3; i++)
        {
            var dot = CookingScene.Part(cream, "Dot" + i, new Vector3(i - 1f, 0f, 0f));
            dot.tag = "SqueezeCheckPoint";
            dot.AddComponent<CircleCollider2D>().radius = 0.3f;
            dot.AddComponent<SpriteRenderer>();
            var drop = CookingScene.Part(dot.transform, "Cream", dot.transform.position);
            drop.AddComponent<Animation>();
            drop.AddComponent<CreamSelf>().ProductionTime = 0.5f;
            dots.Add(dot);
        }
        Set(cream, "allCreamPointList", dots);
        CookingScene.Open(food);
        Host.Frame();

        foreach (var dot in dots)
        {
            var self = dot.GetComponentInChildren<CreamSelf>();
            // Holds the mouse on the dot for the 0.5 s ProductionTime; meanwhile every other dot
            // whose collider is still enabled is expected to be hidden, and lifting the mouse
            // afterwards hides this dot's bear paw.
            Host.SetMouse(dot.transform.position, true);
            Host.Run(0.5f);
            Assert.All(dots.Where(d => d != dot && d.GetComponent<Collider2D>().enabled), d => Assert.False(d.activeSelf));
            Call(self, "SqueezeFinish");     // the event at the end of the "CreamAni" clip (no clip runs here)
            Host.SetMouse(dot.transform.position, false);
            Host.Frame();
            Assert.False(self.BearPawObj.activeSelf);
        }
        Assert.Equal(3f, cream.CurrentAction);
        Host.Run(1.1f);

        Assert.Equal(1f, CookingScene.StepOf(food));
        Assert.Empty(Host.Errors);
    }

    // ---- J28 roast ----

    private static Roast_Action RoastStep(Food food, float seconds, Sprite[] states)
    {
        // MaxAction is given in seconds here; the chicken starts on states[0] with a collider and
        // RoastOnFood, and both the LockPoint and Tutorial_ChangeTable prefabs are registered for
        // the step to instantiate.
        var roast = CookingScene.Step<Roast_Action>(food);
        roast.MaxAction = seconds;
        roast.mainFoodStates = states;
        roast.foodMain = CookingScene.Part(roast, "Chicken");
        roast.foodMain.AddComponent<SpriteRenderer>().sprite = states[0];
        roast.foodMain.AddComponent<CircleCollider2D>();
        roast.foodMain.AddComponent<RoastOnFood>();
        var lockPoint = new GameObject("LockPoint");
        Host.RegisterAsset("Cooking/Prefab/LockPoint", lockPoint);
        roast.lockPoint = lockPoint;
        Host.RegisterAsset("Cooking/Prefab/Tutorial/Tutorial_ChangeTable", new GameObject("Tutorial_ChangeTable"));
        return roast;
    }

    private static Sprite[] Sprites(int count)
    {
        return Enumerable.Range(0, count).Select(i => Sprite.Create(null, new Rect(), Vector2.zero)).ToArray();
    }

    /// <summary>
    /// Counts live objects by exact name; Unity names instantiated copies with a "(Clone)" suffix,
    /// which is what the roast tests search for.
    /// </summary>
    private static int Count(string name)
    {
        return Host.AllObjects.Count(o => o.name == name);
    }

    [Fact]
    public void J28_RoastTapInTapOutEndsOnTheNextStep()
    {
        CookingTutorialManager.LearnedTutorialList.Clear();
        CookingTutorialManager.LearnedTutorialList.Add((int)ActionType_Tutorial.ActionType_Roast);
        CookingScene.MainCamera();
        var food = CookingScene.Dish(2);
        var states = Sprites(3);
        var roast = RoastStep(food, 2f, states);
        CookingScene.Open(food);
        Host.Frame();
        Assert.Equal(1, Count("LockPoint(Clone)"));

        // Pressing the chicken (tap in) removes the one lock point shown after opening; after 2.1
        // s of roasting the chicken is on its last state and the marker is back for the tap out.
        CookingScene.Press(Vector3.zero);
        Host.Frame();
        Assert.Equal(0, Count("LockPoint(Clone)"));
        Host.Run(2.1f);
        Assert.Same(states[2], roast.foodMain.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(1, Count("LockPoint(Clone)"));
        CookingScene.Release(CookingScene.Press(Vector3.zero), Vector3.zero);
        Assert.Equal(2f, roast.CurrentAction);
        Host.Run(1.1f);

        Assert.Equal(1f, CookingScene.StepOf(food));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J28_TheChangeTableTutorialShowsOnceAndPausesTenSeconds()
    {
        CookingTutorialManager.LearnedTutorialList.Clear();
        CookingScene.MainCamera();
        var food = CookingScene.Dish(2);
        var roast = RoastStep(food, 2f, Sprites(3));
        CookingScene.Open(food);
        Host.Frame();

        // The first tap in shows one tutorial and sets Time.timeScale to 0; 10.1 s later the scale
        // is back to 1 and the tutorial is gone.
        CookingScene.Release(CookingScene.Press(Vector3.zero), Vector3.zero);
        Assert.Equal(1, Count("Tutorial_ChangeTable(Clone)"));
        Assert.Equal(0f, Time.timeScale);
        Host.Run(10.1f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0, Count("Tutorial_ChangeTable(Clone)"));
        // After the roast time, the tap out brings no second tutorial, and the roast is recorded
        // as learned.
        Host.Run(2.1f);
        CookingScene.Release(CookingScene.Press(Vector3.zero), Vector3.zero);

        Assert.Equal(0, Count("Tutorial_ChangeTable(Clone)"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains((int)ActionType_Tutorial.ActionType_Roast, CookingTutorialManager.LearnedTutorialList);
    }

    [Theory]
    [InlineData(1f)]
    public void J28_BelowTwoSecondsTheChickenBrownsOverTheTwoSecondsItRoasts(float inspectorSeconds)
    {
        CookingTutorialManager.LearnedTutorialList.Clear();
        CookingTutorialManager.LearnedTutorialList.Add((int)ActionType_Tutorial.ActionType_Roast);
        CookingScene.MainCamera();
        var food = CookingScene.Dish(2);
        var states = Sprites(3);
        var roast = RoastStep(food, inspectorSeconds, states);
        var chicken = roast.foodMain.GetComponent<SpriteRenderer>();
        CookingScene.Open(food);
        Host.Frame();
        Assert.Same(states[0], chicken.sprite);

        // With MaxAction 1 the chicken still browns as if over 2 s: state 0 at 0.6 s, state 1 by
        // 1.1 s and state 2 by 2.1 s, one state per second.
        CookingScene.Release(CookingScene.Press(Vector3.zero), Vector3.zero);
        Host.Run(0.6f);
        Assert.Same(states[0], chicken.sprite);
        Host.Run(0.5f);
        Assert.Same(states[1], chicken.sprite);
        Host.Run(1f);
        Assert.Same(states[2], chicken.sprite);
    }
}
