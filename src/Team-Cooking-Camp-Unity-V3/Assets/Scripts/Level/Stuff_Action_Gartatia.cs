/*
 * Drives a repeated stuffing step, one piece at a time, up to howManyFood pieces. A click starts a
 * piece by showing allStates[0] and, when objWithTriggerAnim is set, revealing the filling and
 * firing StartNew. While SetTimerBoolTrue keeps being called, a timer runs, and at evenly spaced
 * times ChangeState advances the sprite and CurrentAction. On the last state the hint paw is
 * removed and an OK effect flashes. Releasing the mouse then reveals the next finished item and
 * resets for another piece. After the last piece, mainFood is hidden and IsFoodChangeNextStep is
 * set.
 */
using UnityEngine;

public class Stuff_Action_Gartatia : Food_Action
{
    //=包餡物件==?
    [Tooltip("有初始Animator動畫(Ex:放置肉餡到面皮上的動畫)的物體請放這，該起始動畫的trigger開關需命名為StartNew")]
    public GameObject objWithTriggerAnim;
    [Tooltip("請將要包餡的餅皮放置於此")]
    public GameObject mainFood;
    //=該步驟的所需要包的餡料物件==
    [Tooltip("要塞的餡料(請將其至於麵皮的子物件並且隱藏)") ]
    public GameObject fillMateria;
    //=提示物件==
    [Tooltip("請拉入提示用的熊掌")]
    public GameObject bearPaw;
    //=最終物品列表==
    [Tooltip("完成的物品先自行排列好並且隱藏起來再拉入")]
    public GameObject[] finishedItems;
    //=所有食物要變化的狀態圖==
    [Tooltip("主要塞餡料的食物的各個狀態")]
    public Sprite[] allStates;
    //=作幾(顆/個/...)==
    [Tooltip("要做幾次此食物(Ex:5顆小籠包)，每個食物有其上限")]
    public int howManyFood;
    //=每一顆要花的時間==
    [Tooltip("每一顆要花多少時間")]
    public float eachOneSpendTime;
    /// <summary>
    /// Seconds of active stuffing on the current piece; InitValues resets it to 0.
    /// </summary>
    private float currentSpendTimer;
    /// <summary>
    /// Index of the sprite shown from allStates. InitValues resets it to 0, and ChangeState raises
    /// it up to the last index.
    /// </summary>
    private int currentStateIndex;
    /// <summary>
    /// Number of finished pieces, clamped to the range 0 to howManyFood.
    /// </summary>
    private int currentProcess;
    //=多久要變一次狀態的時間==
    private bool canStartNewOne;
    private float everyStateTime;
    private int foodStateCount;
    private Animator startAnim;
    /// <summary>
    /// Holds one flag per state change, so N sprites give N - 1 flags. Each flag is cleared when
    /// its threshold fires, so each change happens once per piece.
    /// </summary>
    private bool[] switchToChangeState;
    private bool timerCanRun;
    private bool hasRunAnim = false;
    private GameObject lockPoint;
    //=Resources=========================================
    private string bearPawPath = "Cooking/Prefab/BearPaw/Bear's_Paw_White_Hint_FixedPoint";

    void Start()
    {
        ActionType_ForTutorial = ActionType_Tutorial.ActionType_Stuff;
        foodStateCount = allStates.Length;
        // This array must exist before InitValues, which sets every flag to true.
        switchToChangeState = new bool[allStates.Length - 1];
        InitValues();
        CurrentAction = 0;
        // Counts one action per state change per piece. For example, 4 states and 5 pieces give
        // MaxAction 15.
        MaxAction = (foodStateCount - 1) * howManyFood;

        //=有餡料時
        if(objWithTriggerAnim != null)
        {
            startAnim = objWithTriggerAnim.GetComponent<Animator>();
        }
        // Spaces the changes evenly. For example, eachOneSpendTime 3 with 4 states gives 1 second
        // per change, firing at 1, 2 and 3 seconds.
        everyStateTime = eachOneSpendTime / (foodStateCount - 1);
    }


    void Update()
    {
        FoodApear();
        if (timerCanRun)
        {
            currentSpendTimer += Time.deltaTime;
            SoundPlayer.PlaySFX(SoundEffectClip,this.transform,false);
        }
        else
        {
            SoundPlayer.PlaySFX(SoundEffectClip,transform,true);
        }
        numberLimite();
        StuffOnce();
        // The flag is cleared every frame, so the timer advances only on frames after
        // SetTimerBoolTrue was called again.
        SetTimerBoolFalse();
        DetectChangeState();

    }

    private  void numberLimite()
    {
        //=該做幾顆的計數上下限制=============================
        howManyFood = Mathf.Clamp(howManyFood, 1, finishedItems.Length);
        currentProcess = Mathf.Clamp(currentProcess, 0, howManyFood);
    }

    private void FoodApear()
    {
        //=餡料版的初始化====================================
        if (objWithTriggerAnim != null)
        {
            if (currentProcess < howManyFood && Input.GetMouseButtonDown(0) && currentStateIndex == 0 && !hasRunAnim)
            {
                mainFood.GetComponent<SpriteRenderer>().sprite = allStates[0];
                StuffAnimControll();
                // Stops the start animation from firing again on later clicks for the same piece;
                // InitValues clears the flag.
                hasRunAnim = true;
            }
        }
        //=原料版初始化=========================
        else
        {
            if (Input.GetMouseButtonDown(0) && currentProcess < howManyFood && currentStateIndex == 0 && !hasRunAnim)
            {
                mainFood.GetComponent<SpriteRenderer>().sprite = allStates[0];
            }
        }
    }

    private void InitValues()
    {
        //=初始化自身狀態===================================
        canStartNewOne = true;

        //=換狀態的時候是否觸發============================
        for (int i = 0; i < allStates.Length-1; i++)
        {
            switchToChangeState[i] = true;
        }

        //=初始料理食材的狀態==============================
        mainFood.GetComponent<SpriteRenderer>().sprite = null;
        

        //=開始做的小手提示================================
        lockPoint = Instantiate(Resources.Load(bearPawPath), transform.GetChild(0).position, Quaternion.identity) as GameObject;
        lockPoint.transform.parent = transform;

        //=初始計時初級狀態參數============================
        currentSpendTimer = 0;
        currentStateIndex = 0;
        hasRunAnim = false;
    }

    private void StuffOnce()
    {
        if (canStartNewOne)
        {
            canStartNewOne = false;
        }

        //=該流程全做完並且結完料理之後==========
        if(Input.GetMouseButtonUp(0) && currentStateIndex == allStates.Length - 1)
        {
            currentProcess += 1;

            if(currentProcess <= howManyFood)
            {
                finishedItems[currentProcess - 1].SetActive(true);
                InitValues();
            }
        }

        //=到目前Process=需要的動作的話=====================
        if (currentProcess == howManyFood)
        {
            mainFood.SetActive(false);
            DestroyImmediate(lockPoint);
            if(IsFoodChangeNextStep == false)
            {
                IsFoodChangeNextStep = true;
            }
        }
    }

    private void StuffAnimControll()
    {
        //=是否有需要Anim的餡料===============================================
        if (fillMateria)
        {
            fillMateria.SetActive(true);
            startAnim.SetTrigger("StartNew");
        }
        //=否則只會有Anim=============================================================
        else
        {
            startAnim.SetTrigger("StartNew");
        }
    }

    private void DetectChangeState()
    {
        for(int i = 0; i < switchToChangeState.Length; i++)
        {
            // The threshold for flag i is (i + 1) * everyStateTime. A long frame can pass several
            // thresholds and fire several changes at once.
            if(switchToChangeState[i] && currentSpendTimer >= (everyStateTime + i * everyStateTime))
            {
                CurrentAction += 1;
                ChangeState();
                switchToChangeState[i] = false;
            }
        }
    }

    public void ChangeState()
    {
        //=需要隱藏餡料時==================================================================
        if (fillMateria)
        {
            fillMateria.SetActive(false);
        }

        //=不是狀態圖最後一張時=============================================================
        if (currentStateIndex != foodStateCount -1)
        {
            currentStateIndex += 1;

            mainFood.GetComponent<SpriteRenderer>().sprite = allStates[currentStateIndex];
        }

        //=是狀態圖最後一張時=============================================================
        if (currentStateIndex == foodStateCount - 1)
        {
            DestroyImmediate(lockPoint);

            var ok = Instantiate(Resources.Load("CookingAction/Spread_Action/OKLittle"), transform.GetChild(0).transform.position, Quaternion.identity) as GameObject;
            Destroy(ok, 0.5f);
            canStartNewOne = true;
        }
    }

    public void SetTimerBoolTrue()
    {
        timerCanRun = true;
    }

    private void SetTimerBoolFalse()
    {
        timerCanRun = false;
    }
    /// <summary>
    /// 決定遊戲列表中的動作種類
    /// </summary>
    public override void SettingActionStatusType()
    {
    }
}
