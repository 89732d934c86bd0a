/*
 * Runs a roasting step that has two clicks. The first click, through StartTimer or RoastOnFood,
 * starts roastTimer, the roaster animation, the particles and the report countdown. Update then
 * advances roastTimer up to MaxAction seconds. ChangeState swaps the food sprite at evenly spaced
 * times, and ReportActionProcess adds one to CurrentAction each report period. Once the timer is
 * full, a lock-point marker is placed on the food again, and the next click calls TurnOnEndAnim to
 * finish the step.
 */
using UnityEngine;

public class Roast_Action : Food_Action
{
    [Tooltip("加熱用的物體(需要附有Animator 內有 Trigger00 以及 Trigger01 ex:烤箱，窯烤爐。也可以留空)")]
    public GameObject roaster;
    [Tooltip("被烤的東西(提示點擊的準心生成點)")]
    public GameObject foodMain;
    [Tooltip("食物要漸變的圖片")]
    public Sprite[] mainFoodStates;
    [Tooltip("如果有需要開啟粒子系統的話可以拉到此")]
    public ParticleSystem particleEffect;
    [Tooltip("如果有結束動畫請勾起來")]
    public bool useEndAnim;
    [Tooltip("食物完成後要在幾秒內取出")]
    public float delayAfterFinish;
    [Tooltip("外型漸變的食物是否有多樣")]
    public bool mutipleFood;
    [Tooltip("放入鍋後外型會漸變的食物都放這")]
    public GameObject[] changeSpriteObjs;
    [Tooltip("請擺入你要放的準心GameObj")]
    public GameObject lockPoint;
    /// <summary>
    /// The live instance of the lockPoint prefab, parented to this object.
    /// </summary>
    GameObject lockPointObj;
    bool hasTakeOutFood;
    bool[] switchToChangeState;
    /// <summary>
    /// Seconds since roasting started, clamped to 0..MaxAction.
    /// </summary>
    float roastTimer;
    float afterFinishTimer;
    Animator roasterAnim;
    bool canTurnOnTimer;
    /// <summary>
    /// Seconds each food sprite stage lasts.
    /// </summary>
    float everyStateSpendTime;
    bool hasStartRoast, hasCreatLockPoint, hasStartReport;
    /// <summary>
    /// Countdown between progress increments.
    /// </summary>
    [SerializeField] float reportTimer;
    void Start()
    {
        ActionType_ForTutorial = ActionType_Tutorial.ActionType_Roast;
        afterFinishTimer = delayAfterFinish;
        if (roaster != null)
        {
            roasterAnim = roaster.GetComponent<Animator>();
        }
        InitSwitch();
        // Keeps MaxAction at 2 or more, so MaxAction - 1 in the report period is at least 1.
        if (MaxAction <= 2)
        {
            MaxAction = 2;
        }
        // Example: MaxAction 6 with 4 sprites gives 2 s per stage, so the sprites change at 2, 4
        // and 6 s.
        everyStateSpendTime = MaxAction / (mainFoodStates.Length - 1);
        CurrentAction = 0;
        // The first marker prompts the click that starts roasting.
        lockPointObj = Instantiate(lockPoint, foodMain.transform.position, Quaternion.identity);
        lockPointObj.transform.parent = this.gameObject.transform;
        // Example: MaxAction 6 gives a 1.2 s period.
        reportTimer = MaxAction / (MaxAction - 1);
    }
    public void Update()
    {
        if (canTurnOnTimer)
        {
            roastTimer += Time.deltaTime;
            roastTimer = Mathf.Clamp(roastTimer, 0, MaxAction);
            SoundPlayer.PlaySFX(SoundEffectClip, this.transform, false);
        }

        if (hasStartReport)
        {
            reportTimer -= Time.deltaTime;
            // The clamp pins an expired countdown to exactly 0, which ReportActionProcess checks
            // for.
            reportTimer = Mathf.Clamp(reportTimer, 0, MaxAction / (MaxAction - 1));
            ReportActionProcess();
        }

        // After the roast is done, the marker is created once and then kept on the food.
        if (hasStartReport && roastTimer >= MaxAction && hasTakeOutFood == false)
        {
            if (hasCreatLockPoint == false)
            {
                lockPointObj = Instantiate(lockPoint, foodMain.transform.position, Quaternion.identity);
                lockPointObj.transform.parent = this.gameObject.transform;
                hasCreatLockPoint = true;
            }
            if (lockPointObj)
            {
                lockPointObj.transform.position = foodMain.transform.position;
            }
        }
        if (hasTakeOutFood)
        {
            afterFinishTimer -= Time.deltaTime;
        }
        ChangeState();
    }

    public void StartReportTimer()
    {
        hasStartReport = true;
    }

    public void ReportActionProcess()
    {
        if (roastTimer <= MaxAction && reportTimer == 0)
        {
            reportTimer = MaxAction / (MaxAction - 1);
            // Reporting stops at MaxAction - 1, so only TurnOnEndAnim fills the last unit.
            if (CurrentAction < MaxAction - 1)
            {
                CurrentAction += 1;
            }
        }
    }

    public float GetTimer()
    {
        return roastTimer;
    }

    void InitSwitch()
    {
        // One flag per transition; sprite 0 is the starting look.
        switchToChangeState = new bool[mainFoodStates.Length - 1];
        for (int i = 0; i < switchToChangeState.Length; i++)
        {
            switchToChangeState[i] = true;
        }
    }

    public void TurnOnStartAnim()
    {
        if (hasStartRoast == false)
        {
            hasStartRoast = true;
            if (roaster != null)
            {
                roasterAnim.SetTrigger("Trigger00");
            }
            if (particleEffect)
            {
                particleEffect.Play();
            }
        }
    }

    public void StartRoastTimer()
    {
        canTurnOnTimer = true;
    }
    public void ChangeState()
    {
        for (int i = 0; i < switchToChangeState.Length; i++)
        {
            // Stage i fires at (i + 1) stage lengths and shows sprite i + 1, and clearing its flag
            // makes it fire only once.
            if (switchToChangeState[i] == true && roastTimer >= (everyStateSpendTime + (i * everyStateSpendTime)))
            {
                switchToChangeState[i] = false;
                if (mutipleFood == false)
                {
                    foodMain.GetComponent<SpriteRenderer>().sprite = mainFoodStates[i + 1];
                }
                else
                {
                    for (int c = 0; c < changeSpriteObjs.Length; c++)
                    {
                        changeSpriteObjs[c].GetComponent<SpriteRenderer>().sprite = mainFoodStates[i + 1];
                    }
                }
            }
        }
    }

    public void DestroyLockPoint()
    {
        // The tutorial check runs before the marker is removed.
        StartChangeTableTutorial();
        Destroy(lockPointObj);
    }

    public void StartChangeTableTutorial()
    {
        foreach (int item in CookingTutorialManager.LearnedTutorialList)
        {
            if (item.Equals((int)ActionType_ForTutorial))
                return;
        }

        GameObject TempObj = Instantiate(Resources.Load("Cooking/Prefab/Tutorial/Tutorial_ChangeTable"), Vector3.zero, Quaternion.identity) as GameObject;
        CookingTutorialManager.LearnedTutorialList.Add(1);
        if (TempObj != null)
        {
            TempObj.transform.parent = gameObject.transform;
            // Freezes scaled time while the tutorial prefab is shown.
            Time.timeScale = 0;
            StartCoroutine(DestroyObjectRealtime(10, TempObj));
        }
    }

    public void TurnOnEndAnim()
    {
        // Fills progress and flags the next step.
        CurrentAction = MaxAction;
        DestroyLockPoint();
        if (useEndAnim == true)
        {
            roasterAnim.SetTrigger("Trigger01");
        }
        if (particleEffect)
        {
            particleEffect.Stop();
        }
        IsFoodChangeNextStep = true;
    }

    public void StartTimer()
    {
        StartRoastTimer();
        TurnOnStartAnim();
        StartReportTimer();
        // This tests the prefab field, so the current marker is destroyed on every call while a
        // prefab is assigned.
        if (lockPoint != null)
        {
            DestroyLockPoint();
        }
        // The finishing branch runs only on a call made after roastTimer has reached MaxAction.
        if (GetTimer() >= MaxAction)
        {
            TurnOnEndAnim();
            DestroyLockPoint();
        }
    }

    public override void SettingActionStatusType()
    {

    }
}
