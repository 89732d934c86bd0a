using UnityEngine;

// A dish in the kitchen in front, as the Cooking scene holds it: the main camera, a Food with its step children
// (only the current one active), the step's *_Action on a step object. Built inactive so that the Inspector fields
// can be set before Awake; Open() activates the dish as CookingManager.CreatFood's Instantiate does.
public static class CookingScene
{
    public static Camera MainCamera()
    {
        var go = new GameObject("Main Camera");
        go.tag = "MainCamera";
        return go.AddComponent<Camera>();
    }

    // A dish with `stepCount` steps in kitchen 1 (the one in front), step 0 current; inactive until Open.
    public static Food Dish(int stepCount)
    {
        CookingManager.KitchenNum = 1;
        var root = new GameObject("Food");
        root.SetActive(false);
        var food = root.AddComponent<Food>();
        food.steps = new GameObject[stepCount];
        for (int i = 0; i < stepCount; i++)
        {
            var step = new GameObject("Step_" + i);
            step.transform.SetParent(root.transform, false);
            step.SetActive(i == 0);
            food.steps[i] = step;
        }
        return food;
    }

    // The step's action on the step object (fields still to be set by the test).
    public static T Step<T>(Food food, int index = 0) where T : Food_Action
    {
        return food.steps[index].AddComponent<T>();
    }

    // A child object of the dish (a tool, a point, a sprite …).
    public static GameObject Part(Component parent, string name, Vector3 position = default(Vector3))
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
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

    private static Number_Digits Digit(Component parent, string name)
    {
        var go = Part(parent, name);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<Animation>();
        return go.AddComponent<Number_Digits>();
    }

    public static Food Open(Food food)
    {
        food.gameObject.SetActive(true);
        return food;
    }

    // Unity's mouse events: the collider under the pointer gets OnMouseDown; OnMouseDrag and OnMouseUp go to it.
    public static GameObject Press(Vector3 point)
    {
        Host.SetMouse(point, true);
        Collider2D hit = Physics2D.Raycast(point, Vector2.zero).collider;
        GameObject pressed = hit != null ? hit.gameObject : null;
        Host.SendMouse(pressed, "OnMouseDown");
        Host.Frame();
        return pressed;
    }

    public static void Drag(GameObject pressed, Vector3 point)
    {
        Host.SetMouse(point, true);
        Host.SendMouse(pressed, "OnMouseDrag");
        Host.Frame();
    }

    public static void Release(GameObject pressed, Vector3 point)
    {
        Host.SetMouse(point, false);
        Host.SendMouse(pressed, "OnMouseUp");
        Host.Frame();
    }

    public static void Swipe(Vector3 from, Vector3 to)
    {
        Release(Press(from), to);
    }

    public static float StepOf(Food food)
    {
        return food.FoodStep.CurrentStep;
    }
}
