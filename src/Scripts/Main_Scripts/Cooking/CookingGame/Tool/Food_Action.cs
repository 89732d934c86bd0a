using System.Collections;
using UnityEngine;

/// <summary>
/// 料理步驟動作的基底類別
/// The base of every step of a dish (cut, fry, stir …): it reports the step's progress to the dish,
/// and once the step sets IsFoodChangeNextStep it hands the dish on to its next step.
/// </summary>
public abstract class Food_Action : MonoBehaviour
{
    // 完成步驟後到下一步驟開始的間隔秒數 (scaled time, as Food.DelayChange waits)
    private const float NextStepDelay = 1f;

    [Tooltip("完成此步驟所需的動作數")]
    public float MaxAction;
    [SerializeField]
    private float currentAction;
    [SerializeField]
    private AudioClip soundEffectClip;
    [Tooltip("此步驟所屬的食物(留空則使用父物件上的Food)")]
    [SerializeField]
    private Food foodOfStep;
    private bool isFoodChangeNextStep;

    /// <summary>此步驟所屬的食物: the Food on this object or on one of its parents</summary>
    public Food food
    {
        get
        {
            Transform parent = transform;
            while (foodOfStep == null && parent != null)
            {
                foodOfStep = parent.GetComponent<Food>();
                parent = parent.parent;
            }
            return foodOfStep;
        }
        set { foodOfStep = value; }
    }

    /// <summary>食物所在的廚房編號 (compared with CookingManager.KitchenNum)</summary>
    public int Num
    {
        get { return food != null ? food.Num : 0; }
    }

    /// <summary>目前的動作數; each change is reported to the dish's step button</summary>
    public float CurrentAction
    {
        get { return currentAction; }
        set
        {
            currentAction = value;
            if (MaxAction > 0)
            {
                FoodActionChangeEventArgs e = new FoodActionChangeEventArgs();
                e.CurrentAction = currentAction;
                e.MaxAction = MaxAction;
                updatestatus(e);
            }
        }
    }

    /// <summary>步驟完成: turning true hands the dish on to its next step (once)</summary>
    public bool IsFoodChangeNextStep
    {
        get { return isFoodChangeNextStep; }
        set
        {
            bool finished = value && !isFoodChangeNextStep;
            isFoodChangeNextStep = value;
            if (finished && food != null && !food.hasChangeStep)
            {
                food.StartDelayChange(NextStepDelay);
            }
        }
    }

    public ActionType_Tutorial ActionType_ForTutorial { get; set; }

    public AudioClip SoundEffectClip
    {
        get { return soundEffectClip; }
        set { soundEffectClip = value; }
    }

    /// <summary>決定遊戲列表中的動作種類 (called each time the step becomes active)</summary>
    public abstract void SettingActionStatusType();

    private void OnEnable()
    {
        SettingActionStatusType();
    }

    /// <summary>回報動作進度給食物 (and so to the kitchen's step button)</summary>
    protected void updatestatus(FoodActionChangeEventArgs e)
    {
        if (food != null)
        {
            food.OnActionChangeEvent(e);
        }
    }

    /// <summary>在真實時間後恢復遊戲時間並刪除物件 (a tutorial shown while the game is paused)</summary>
    protected IEnumerator DestroyObjectRealtime(float seconds, GameObject obj)
    {
        yield return new WaitForSecondsRealtime(seconds);
        Time.timeScale = 1;
        Destroy(obj);
    }
}
