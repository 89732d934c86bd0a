/*
 * Static helpers used by other scripts. They check a recipe against ingredient stock, roll a
 * percentage chance, and run coroutine animations that move, scale, fade and spin objects. Each
 * public starter runs its coroutine on the MonoBehaviour passed as sender, so the animation stops
 * when that sender is disabled or destroyed, not when the moved object is. Most animations step a
 * transform or an alpha value by a fixed amount per tick until the value is within tolerance, then
 * invoke the callback. Callers chain animations through that callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Item : MonoBehaviour
{
    public static Coroutine LastCoroutine;
    //-- 檢查自己持有的食材是否足夠製作這樣的食物
    public static bool CheckIngredients(string FoodID)
    {
        Debug.Log(">>> 要製作的食物名稱：" + FoodID);
        // t is the number of ingredient entries in the recipe. Each array slot is read only in the
        // same iteration that fills it.
        int t = GameData.MenuIngredientDictionary[FoodID].IngredientList.Count;
        int[] temp = new int[t];    //製作的食材數量
        int[] NowTemp = new int[t]; //自身持有的食材數量

        // Returns false at the first ingredient whose stock is below the required count, and a
        // recipe with an empty list passes. Example: a recipe needs 2 eggs and 1 flour, and the
        // stock is 3 and 0, so the check fails on flour.
        for (int i = 0; i < temp.Length; i++)
        {
            temp[i] = GameData.MenuIngredientDictionary[FoodID].IngredientList[i].Count;
            NowTemp[i] = RefrigeratorSortting.GetIngredientStock(GameData.MenuIngredientDictionary[FoodID].IngredientList[i].IngredientID);
            if (NowTemp[i] < temp[i])
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Random.Range with ints excludes the upper bound, so the roll is 0 to 99 and Chances acts as
    /// a percentage. With 30, rolls 0 to 29 succeed (30%). A value of 100 or more always succeeds,
    /// and 0 or less never does.
    /// </summary>
    public static bool Dice(float Chances)
    {
        int i = Random.Range(0, 100);
        if (i < Chances)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Moves in local space by MoveSpeed each tick. The current scale is passed as the target with
    /// a scale speed of 0, so only position changes.
    /// </summary>
    public static void MoveItem(MonoBehaviour sender, GameObject Current, Vector3 TargetPos, float MoveSpeed,  System.Action NextAction)
    {
        Vector3 tempScale = Current.transform.localScale;
        float ScaleSpeed = 0;
        sender.StartCoroutine(MoveItemCoroutine(Current, TargetPos, tempScale, ScaleSpeed, MoveSpeed, NextAction));
    }

    /// <summary>
    /// MoveSpeed here is SmoothDamp's smoothing time in seconds, not a distance per step, so larger
    /// values arrive more slowly.
    /// </summary>
    public static void MoveItem_SmoothDamp(MonoBehaviour sender, GameObject Current, Vector3 TargetPos, float MoveSpeed,  System.Action NextAction)
    {
        Vector3 tempScale = Current.transform.localScale;
        sender.StartCoroutine(MoveItemSmoothDampCoroutine(Current, TargetPos, tempScale, MoveSpeed, NextAction));
    }

    /// <summary>
    /// The step size is worked out inside the coroutine from the starting distance, so short and
    /// long moves take about the same number of ticks.
    /// </summary>
    public static void MoveItem(MonoBehaviour sender, GameObject Current, Vector3 TargetPos, System.Action NextAction)
    {
        Vector3 tempScale = Current.transform.localScale;
        float tempSpeed = 0;
        sender.StartCoroutine(MoveItemCoroutine(Current, TargetPos, tempScale, tempSpeed, NextAction));
    }

    public static void MoveItem(MonoBehaviour sender, GameObject Current, Vector3 TargetPos, Vector3 TargetScale, float ScaleSpeed, float MoveSpeed, System.Action NextAction)
    {
        sender.StartCoroutine(MoveItemCoroutine(Current, TargetPos, TargetScale, ScaleSpeed, NextAction));
    }

    /// <summary>
    /// Waits in real time, so this keeps animating while Time.timeScale is 0, for example when the
    /// speed control has paused the game.
    /// </summary>
    public static void MoveItemUST(MonoBehaviour sender, GameObject Current, Vector3 TargetPos, System.Action NextAction)
    {
        Vector3 tempScale = Current.transform.localScale;
        float tempSpeed = 0;
        sender.StartCoroutine(MoveItemCoroutineUST(Current, TargetPos, tempScale, tempSpeed, NextAction));
    }

    public static void MoveItemWorld(MonoBehaviour sender, GameObject Current, Vector3 TargetPos, Vector3 TargetScale, float ScaleSpeed, float MoveSpeed, System.Action NextAction)
    {
        sender.StartCoroutine(MoveItemWolrdCoroutine(Current, TargetPos, TargetScale, ScaleSpeed, NextAction));
    }

    /// <summary>
    /// Stops once the object is within TriggerDis of the target rather than exactly on it.
    /// MoveSpeed is applied once per frame, so the speed follows the frame rate.
    /// </summary>
    public static void RoleMove(MonoBehaviour sender, GameObject Current, Vector3 TargetPos, float MoveSpeed, float TriggerDis, System.Action NextAction)
    {
        sender.StartCoroutine(PlayerMoveCoroution(Current, TargetPos, MoveSpeed, TriggerDis, NextAction));
    }

    public static void FadeOut(MonoBehaviour sender, SpriteRenderer current, float Speed, float delay)
    {
        sender.StartCoroutine(FadeOutCoroutine(current, Speed, delay));
    }

    public static void FadeOutForScenes(MonoBehaviour sender, SpriteRenderer current, float speed, float delay, System.Action function)
    {
        sender.StartCoroutine(FadeOutCoroutine(current, speed, delay, function));
    }

    public static void FadeIn(MonoBehaviour sender, SpriteRenderer current, float speed, float delay, System.Action function)
    {
        sender.StartCoroutine(FadeInCoroutine(current, speed, delay, function));
    }

    /// <summary>
    /// Spins about the Z axis at speed degrees per scaled second, so it halts while time is paused.
    /// It runs until the transform is destroyed.
    /// </summary>
    public static void RotateObj(MonoBehaviour sender, Transform current, float speed)
    {
        sender.StartCoroutine(RotateCoroutine(current, speed));
    }

    //-- 角色平移獨立處理
    static IEnumerator PlayerMoveCoroution(GameObject current, Vector3 TargetPos, float MoveSpeed, float TriggerDis, System.Action NextAction)
    {
        while (current != null && Vector3.Distance(current.transform.position, TargetPos) > TriggerDis)
        {
            Vector3 tempPos = current.transform.position;
            Vector3 tempScale = current.transform.localScale;
            current.transform.position = Vector3.MoveTowards(tempPos, TargetPos, MoveSpeed);
            yield return new WaitForEndOfFrame();
        }
        NextAction.Invoke();
    }

    //-- 座標轉移_世界(包含放大縮小)-Coroutine
    static IEnumerator MoveItemWolrdCoroutine(GameObject current, Vector3 TargetPos, Vector3 TargetScale, float ScaleSpeed, System.Action NextAction)
    {
        // Works on world position. Scale stays in local space.
        float tempSpeed = Vector3.Distance(current.transform.localPosition, TargetPos) * 0.05f;
        while (current != null && Vector3.Distance(current.transform.position, TargetPos) > 0.1f || Vector3.Distance(current.transform.localScale, TargetScale) > 0.1f)
        {
            Vector3 tempPos = current.transform.position;
            Vector3 tempScale = current.transform.localScale;
            current.transform.position = Vector3.MoveTowards(tempPos, TargetPos, tempSpeed);
            current.transform.localScale = Vector3.MoveTowards(tempScale, TargetScale, ScaleSpeed);

            yield return new WaitForEndOfFrame();
        }
        NextAction.Invoke();
    }

    //-- 座標轉移(包含放大縮小)-Coroutine
    static IEnumerator MoveItemCoroutine(GameObject current, Vector3 TargetPos, Vector3 TargetScale, float ScaleSpeed, System.Action NextAction)
    {
        // Each step is 5% of the starting distance, so the move closes in about 20 ticks whatever
        // the distance. Example: 10 units gives a step of 0.5.
        float tempSpeed = Vector3.Distance(current.transform.localPosition, TargetPos) * 0.05f;
        // The loop needs both position and scale within 0.1. ScaleSpeed must be positive whenever
        // TargetScale differs from the starting scale, or the loop never ends.
        while (current != null && Vector3.Distance(current.transform.localPosition, TargetPos) > 0.1f || Vector3.Distance(current.transform.localScale, TargetScale) > 0.1f)
        {
            Vector3 tempPos = current.transform.localPosition;
            Vector3 tempScale = current.transform.localScale;
            current.transform.localPosition = Vector3.MoveTowards(tempPos, TargetPos, tempSpeed);
            current.transform.localScale = Vector3.MoveTowards(tempScale, TargetScale, ScaleSpeed);
            // Waiting 0.01 s of scaled time still takes at least one frame, so the step rate in
            // practice follows the frame rate.
            yield return new WaitForSeconds(.01f);
        }
        NextAction.Invoke();
    }

    //-- 座標轉移(包含放大縮小)-Coroutine
    static IEnumerator MoveItemCoroutine(GameObject current, Vector3 TargetPos, Vector3 TargetScale, float ScaleSpeed, float MoveSpeed, System.Action NextAction)
    {
        while (current != null && Vector3.Distance(current.transform.localPosition, TargetPos) > 0.1f || Vector3.Distance(current.transform.localScale, TargetScale) > 0.1f)
        {
            Vector3 tempPos = current.transform.localPosition;
            Vector3 tempScale = current.transform.localScale;
            current.transform.localPosition = Vector3.MoveTowards(tempPos, TargetPos, MoveSpeed);
            current.transform.localScale = Vector3.MoveTowards(tempScale, TargetScale, ScaleSpeed);
            yield return new WaitForSeconds(.01f);
        }
        NextAction.Invoke();
    }

    //-- 座標轉移(包含放大縮小)-Unscaltime-Coroutine
    static IEnumerator MoveItemCoroutineUST(GameObject current, Vector3 TargetPos, Vector3 TargetScale, float ScaleSpeed, System.Action NextAction)
    {
        float tempSpeed = Vector3.Distance(current.transform.localPosition, TargetPos) * 0.05f;
        while (current != null && Vector3.Distance(current.transform.localPosition, TargetPos) > 0.1f || Vector3.Distance(current.transform.localScale, TargetScale) > 0.1f)
        {
            Vector3 tempPos = current.transform.localPosition;
            Vector3 tempScale = current.transform.localScale;
            current.transform.localPosition = Vector3.MoveTowards(tempPos, TargetPos, tempSpeed);
            current.transform.localScale = Vector3.MoveTowards(tempScale, TargetScale, ScaleSpeed);
            yield return new WaitForSecondsRealtime(.01f);
        }
        NextAction.Invoke();
    }

    //-- 座標轉移-SmoothDamp-Coroutine
    static IEnumerator MoveItemSmoothDampCoroutine(GameObject current, Vector3 TargetPos, Vector3 TargetScale, float MoveSpeed, System.Action NextAction)
    {
        // The velocity has to persist between SmoothDamp calls; resetting it each tick would stall
        // the ease. TargetScale is the starting scale, so only the position condition matters.
        Vector3 tempVelocity = Vector3.zero;
        while (current != null && Vector3.Distance(current.transform.localPosition, TargetPos) > 0.1f || Vector3.Distance(current.transform.localScale, TargetScale) > 0.1f)
        {
            Vector3 tempPos = current.transform.localPosition;
            Vector3 tempScale = current.transform.localScale;
            current.transform.localPosition = Vector3.SmoothDamp(tempPos, TargetPos, ref tempVelocity, MoveSpeed);
            yield return new WaitForSeconds(.01f);
        }
        NextAction.Invoke();
    }

    //-- 透明淡出-Coroutine
    static IEnumerator FadeOutCoroutine(SpriteRenderer current, float speed, float Delay)
    {
        // Resets the sprite to opaque white before the delay, which overwrites any tint it had.
        Color temp = new Color(1, 1, 1, 1);
        current.color = temp;

        yield return new WaitForSeconds(Delay);

        while (current != null && temp.a > 0)
        {
            // Alpha drops by speed each frame. Example: 0.05 fades out in about 20 frames.
            temp.a = Mathf.MoveTowards(temp.a, 0, speed);
            current.color = temp;
            yield return new WaitForEndOfFrame();
        }
        // Destroys the whole GameObject once it has faded, so callers must not keep using it.
        Destroy(current.gameObject);
    }

    //-- 透明淡出-Coroutine
    static IEnumerator FadeOutCoroutine(SpriteRenderer current, float speed, float Delay, System.Action function)
    {
        Color temp = new Color(1, 1, 1, 1);
        current.color = temp;

        yield return new WaitForSeconds(Delay);

        while (current != null && temp.a > 0)
        {
            temp.a = Mathf.MoveTowards(temp.a, 0, speed);
            current.color = temp;
            yield return new WaitForEndOfFrame();
        }
        // Unlike the plain fade, the object stays in place, invisible, and the callback decides
        // what happens next.
        function.Invoke();
    }

    //-- 透明淡入-Coroutine
    static IEnumerator FadeInCoroutine(SpriteRenderer current, float speed, float Delay, System.Action Function)
    {
        Color temp = new Color(1, 1, 1, 0);
        current.color = temp;

        yield return new WaitForSeconds(Delay);

        while (current != null && temp.a < 1)
        {
            temp.a = Mathf.MoveTowards(temp.a, 1, speed);
            current.color = temp;
            yield return new WaitForEndOfFrame();
        }
        Function.Invoke();
    }

    //-- UI本身旋轉-Coroutine
    static IEnumerator RotateCoroutine(Transform current, float speed)
    {
        while (current != null)
        {
            current.Rotate(Vector3.forward * speed * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
    }
}
