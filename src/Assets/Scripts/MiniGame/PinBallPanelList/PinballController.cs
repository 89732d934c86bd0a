/*
 * Runs a timed pinball minigame in which penguins walk in at alternating sides of a start line,
 * each dropping one ball, and balls caught by the shopping cart change the score or trigger an
 * effect. Awake builds the weight table and the per-kind fire counters, picks a background panel,
 * and wires the timer's every-second and time-up events plus the cart's catch callbacks.
 * StartPinball must then be called to start the countdown and the repeating cleanup and release
 * jobs. The cart's child transforms are the shared state: the child count taken in Awake marks the
 * fixed edges, and anything beyond it is caught content that ReArrangeAllElementsInbucket briefly
 * unfreezes and then freezes again. When time runs out, the score is stored and the Loading scene
 * is opened with MiniGameScore as the next scene.
 */
using Assets.Scripts;
using Assets.Scripts.PinBall;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Expects the scene to contain objects named GameTimer (with TimerFunc and TimerController) and
/// shopping_cart (with a direct child named TopEdge), because Awake looks them up by name and
/// dereferences them without checks.
/// </summary>
public class PinballController : MonoBehaviour
{
    #region "ShopppingCart Item"

    //球的路徑
    private string strRolePath = "MiniGame/PinBallGame/Role/";

    /// <summary>
    /// Resource folder for ball prefabs. InitializeRole loads only the BallWhite prefab from here
    /// and then restyles it to the chosen kind.
    /// </summary>
    private string strBallPath = "MiniGame/PinBallGame/Ball/";

    /// <summary>
    /// Resource folder for background panels; the prefab file name is the PinBallPanelCategory enum
    /// name, e.g. PinBallPanel_TypeFive.
    /// </summary>
    private string strStagePanelPath = "MiniGame/PinBallGame/StagePanel/";

    //開始線的X最左邊界
    private float StartLineLeftBoundary = -1.71f;

    //開始線的X最右邊界
    private float StartLineRightBoundary = 1.71f;

    //開始線的X中央基準
    private float CenterBoundary;

    //紀錄創建小球的生成機率
    private List<float> ballsCreateProb = new List<float>();

    /// <summary>
    /// Relative spawn weight per ball kind. It is read once, in InitializeBallDataRecordDictionary,
    /// to build ballsCreateProb.
    /// </summary>
    private Dictionary<BallCategory, BallData> BallDataRecordDictionary = new Dictionary<BallCategory, BallData>();

    //記錄一般小球出現數
    private Dictionary<BallCategory, int> GeneralBallCandidateFiredRecordDictionary = new Dictionary<BallCategory, int>();

    //記錄超級小球出現數
    private Dictionary<BallCategory, int> SuperBallCandidateFiredRecordDictionary = new Dictionary<BallCategory, int>();

    //記錄功能性小球
    private Dictionary<BallCategory, int> FunctionBallCandidateFiredRecordDictionary = new Dictionary<BallCategory, int>();

    //可以出現的色球
    private List<BallCategory> FireGeneralBallCandidateList = new List<BallCategory>()
    {
        BallCategory.BallPupple,BallCategory.BallGreen
       ,BallCategory.BallWhite,BallCategory.BallYellow,BallCategory.BallPuppleSuper
        ,BallCategory.BallRedSuper,BallCategory.BallGreenSuper,BallCategory.BallYellowSuper
       ,BallCategory.BallWhiteSuper
    };

    //可以出現的超級小球
    private List<BallCategory> FireSuperBallCandidateList = new List<BallCategory>()
    {
           BallCategory.BallWhiteSuper,BallCategory.BallYellowSuper,BallCategory.BallGreenSuper
           ,BallCategory.BallRedSuper,BallCategory.BallPuppleSuper
    };

    //可以出現的功能性小球
    private List<BallCategory> FireFunctionBallCandidateList = new List<BallCategory>()
    {
       BallCategory.BallTime30s
         ,BallCategory.BallLargeShoppingCart
    };

    //能被Role撿起來的球種類
    private List<PenguinCategory> CandidateCategoryList = new List<PenguinCategory>()
    {
         PenguinCategory.Aptenodytes_patagonicus,PenguinCategory.Baby_Pygoscelis_adeliae
        ,PenguinCategory.Eudyptes_chrysolophus,PenguinCategory.Pygoscelis_adeliae
        ,PenguinCategory.Pygoscelis_antarcticus,PenguinCategory.Pygoscelis_papua
    };

    //背景圖：未來需考慮使用物件池
    private List<PinBallPanelCategory> CandidatePinballPanelList = new List<PinBallPanelCategory>()
    {
        PinBallPanelCategory.PinBallPanel_TypeFour
        ,PinBallPanelCategory.PinBallPanel_TypeFive
        ,PinBallPanelCategory.PinBallPanel_TypeSix
    };

    //遊戲中的計分
    private ObscuredInt playerScore = 0;
    /// <summary>
    /// Written in Awake and after every catch, so it must already be set when Awake runs.
    /// </summary>
    public TextMeshProUGUI PlayerScoreText;

    //一開始的物件集合數：防止重新生成物件時，把期初的Edge碰撞側邊刪掉
    private int DefaultCollisionElementAmountInBucket;

    //當購物車內容物超過此數值後，再進行重新配置的動作
    private int ReArrangeBallsInBucketAmount = 3;

    //進入ReArrange之前先記錄球碰撞前的位置
    private int PreviousFireIndexInCandidateList;

    //放慢的秒數
    private float SlowDownSeconds = 1.0f;
    //購物車內的球與企鵝的總數
    private int CurrentTotalBallInShoppingCartSum;

    //一般球可以出現最大局數
    private int MaxAppearTimesPerGenralCategory = 3;
    //珍珠球可以出現的最大局數
    private int MaxAppearTimesPerSuperCategory = 1;
    //功能類球可以出現的最大局數
    private int MaxAppearTimesPerFunctionCategory = 1;

    //是否為活動，如果是最後的發射球會改為活動球
    public bool isActivity = false;

    //遊戲時間計算
    private int DurationTime = 0;
    /// <summary>
    /// Flipped on every RandomStartRange call, so consecutive spawns alternate between the left and
    /// right parts of the start line, starting on the left.
    /// </summary>
    private bool IsRoleStartFromLeft = true;
    /// <summary>
    /// Source of the every-second and time-up events; also receives the time bonus from
    /// BallTime30s.
    /// </summary>
    private TimerFunc CountDownTimer;
    private TimerController CountDownController;
    /// <summary>
    /// Catch detector on the cart's TopEdge child; Awake replaces its two callbacks with this
    /// class's scoring methods.
    /// </summary>
    private ShoppingCartEvent ShoppingCartEventEntity;
    /// <summary>
    /// Cart root. Its children are the edges counted in Awake plus whatever balls and penguins end
    /// up inside it.
    /// </summary>
    private GameObject ShoppingCart;

    #endregion "ShopppingCart Item"

    void Awake()
    {
        GlobalInit.InitializeBallStasticDataStructure();
        // Instantiates one of the three candidate background panels, chosen at random, at the
        // world origin.
        LoadPinballBackGroundPanel();
        // Set before InitializeBallDataRecordDictionary runs, so the activity ball joins the
        // general candidate list and the weight table on every load.
        isActivity = true;//測試

        #region "Initialize"

        // Must run before the general counter setup, because it may append BallActivity to
        // FireGeneralBallCandidateList. The counter dictionary needs a key for every kind in that
        // list, or the ++ in GetFireBallCategory throws KeyNotFoundException.
        InitializeBallDataRecordDictionary();
        InitializeGeneralBallCandidateFiredCountDictionary();
        InitializeSuperBallCandidateFiredCountDictionary();
        InitializeFunctionBallCandidateFiredCountDictionary();

        #endregion "Initialize"

        #region "Timer"

        CountDownTimer = GameObject.Find("GameTimer").GetComponent<TimerFunc>();
        CountDownController = GameObject.Find("GameTimer").GetComponent<TimerController>();

        #endregion "Timer"

        #region "CollisionEvent"

        ShoppingCart = GameObject.Find("shopping_cart");
        // Counted before any ball has landed, so later child counts above this number are caught
        // content rather than the cart's own collision edges.
        DefaultCollisionElementAmountInBucket = ShoppingCart.transform.childCount;
        CountDownTimer.OnTimeIsUp += new EventHandler(PinballController_TimeIsUp);
        CountDownTimer.OnEverySecond += new EventHandler(PinballController_OnEverySecond);
        // GetChildByName returns null when there is no direct child named TopEdge, and this line
        // then throws NullReferenceException.
        ShoppingCartEventEntity = GetChildByName(GameObject.Find("shopping_cart"), "TopEdge").GetComponent<ShoppingCartEvent>();
        // Each delegate type binds to a different overload of AttachFunctionOnShoppingCartEvent:
        // the BallCategory one scores balls and the string one scores penguins.
        ShoppingCartEventEntity.UserDefinedMethod = new ShoppingCartEvent.CustomizationMethodByBallCategory(AttachFunctionOnShoppingCartEvent);
        ShoppingCartEventEntity.UserDefinedPenguinMethod = new ShoppingCartEvent.CustomizationMethodByPenguinCategory(AttachFunctionOnShoppingCartEvent);
        PlayerScoreText.text = playerScore.ToString();

        #endregion "CollisionEvent"
    }
    private void LoadPinballBackGroundPanel()
    {
        // The int overload of Random.Range excludes the upper bound, so the index stays within
        // 0..Count-1.
        PinBallPanelCategory CurrentPinballPanelIndex = CandidatePinballPanelList[(UnityEngine.Random.Range(0, CandidatePinballPanelList.Count))];
        Vector3 pos = new Vector3(0, 0, 0);
        GameObject CurrentBallObject = Instantiate(Resources.Load(strStagePanelPath + CurrentPinballPanelIndex), pos, Quaternion.identity) as GameObject;
    }
    /// <summary>
    /// 在既有的父物件裡面尋找子物件
    /// </summary>
    /// <param name="gameobject"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    public static GameObject GetChildByName(GameObject gameobject, string name)
    {
        // Checks only direct children, not deeper descendants, and returns the first child whose
        // name matches exactly; returns null when none match.
        for (int i = 0; i < gameobject.transform.childCount; i++)
        {
            ////判断子物体的name值
            if (name.Equals(gameobject.transform.GetChild(i).name))
            {
                return gameobject.transform.GetChild(i).gameObject;
            }
        }
        return null;
    }

    /// <summary>
    /// Spawn and tidy scheduler, called once per timer tick. DurationTime counts the ticks this
    /// handler has received, while t is the timer's own reported time.
    /// </summary>
    private void PinballController_OnEverySecond(object sender, EventArgs e)
    {
        int NormalFireRoleInterval = 2;
        int FunctionRoleInterval = 5;
        int ToUseReArrangeInterval = 1;
        DurationTime++;
        int t = ((e as TimeParams).TimeNow);

        // A function-ball spawn needs both at least five ticks received and t a multiple of 5; it
        // takes the place of that second's general spawn. Example: t=10 tries a function ball, t=8
        // spawns a general ball, and t=7 spawns nothing. Once both function kinds have fired once,
        // GetFireBallCategory returns Default, so those seconds spawn nothing.
        if (DurationTime >= FunctionRoleInterval && t % FunctionRoleInterval == 0)
        {
            InitializeRole(PinBallFireCategory.FunctionBall);
        }
        else if (t % NormalFireRoleInterval == 0)
        {
            InitializeRole(PinBallFireCategory.GeneralBall);
        }

        // With the interval at 1, this starts a rearrange coroutine on every tick. Each one
        // returns at once unless the cart holds enough extra children.
        if (DurationTime % ToUseReArrangeInterval == 0)
        {
            StartCoroutine(ReArrangeAllElementsInbucket());
        }
    }
    /// <summary>
    /// Saves the score under PinBallGame with 0 as the third argument. Loading.NextScene is set
    /// before LoadScene so the Loading scene knows to continue to MiniGameScore.
    /// </summary>
    private void PinballController_TimeIsUp(object sender, EventArgs e)
    {
        MiniGameScoreController.SetMiniGameScoreStatus(MiniGameCategory.PinBallGame, playerScore, 0);
        Debug.LogWarning("TimeIsUp!!!");
        Loading.NextScene = "MiniGameScore";
        SceneManager.LoadScene("Loading");
    }
    private void Start()
    {
    }

    void Update()
    {
    }
    /// <summary>
    /// 套到事件上：此為呼叫之後，會去看是啥Ball被接住，依此做出合適的反應
    /// </summary>
    /// <param name="Category"></param>
    private void AttachFunctionOnShoppingCartEvent(BallCategory Category)
    {
        switch (Category)
        {
            case (BallCategory.Default):
                break;

            case (BallCategory.BallActivity):
                playerScore += 10;
                break;

            case (BallCategory.BallPupple):
                playerScore -= 10;
                break;

            case (BallCategory.BallGreen):
                playerScore -= 8;
                break;

            case (BallCategory.BallWhite):
                playerScore -= 5;
                break;

            case (BallCategory.BallYellow):
                playerScore -= 2;
                break;

            case (BallCategory.BallPuppleSuper):
                playerScore += 20;
                break;

            case (BallCategory.BallRedSuper):
                playerScore += 5;
                break;

            case (BallCategory.BallGreenSuper):
                playerScore += 8;
                break;

            case (BallCategory.BallYellowSuper):
                playerScore += 10;
                break;

            case (BallCategory.BallWhiteSuper):
                playerScore += 15;
                break;

            case (BallCategory.BallTime30s):
                // Adds 10 to the countdown through TimeAdd and pulses the timer text with
                // TimeTextZoom(1.5f, 1).
                CountDownTimer.TimeAdd(10);
                CountDownController.TimeTextZoom(1.5f, 1);
                break;

            case (BallCategory.BallSlowDown):
                // Runs as a coroutine on this component, so it ends early if this object is
                // destroyed or deactivated; each catch starts another overlapping run.
                StartCoroutine(SlowDownAllBallInPinBall());
                break;

            case (BallCategory.BallLargeShoppingCart):
                StartCoroutine(MakeShoppingCartBigger());
                break;

            default:
                break;
        }
        // Refreshed even for Default and function balls, whose catch leaves the value unchanged.
        PlayerScoreText.text = playerScore.ToString();
    }
    /// <summary>
    /// Penguin catch handler: only the exact string "Penguin" scores, adding 30; any other string
    /// just refreshes the text.
    /// </summary>
    private void AttachFunctionOnShoppingCartEvent(string Category)
    {
        switch (Category)
        {
            case ("Penguin"):
                playerScore += 30;
                break;

            default:
                break;
        }

        PlayerScoreText.text = playerScore.ToString();
    }
    /// <summary>
    ///未來需另外考慮引進物件池：當場景物件超過某數量之後，不要再進行動態產生，
    ///而是從池子抓出來使用，而不是創新的物件。
    /// </summary>
    /// <returns></returns>
    private IEnumerator ReArrangeAllElementsInbucket()
    {
        string PreventName = "Edge";
        if (ShoppingCart.transform.childCount - (DefaultCollisionElementAmountInBucket) >= ReArrangeBallsInBucketAmount)
        {
            for (int i = 0; i < ShoppingCart.transform.childCount; i++)
            {
                if (!ShoppingCart.transform.GetChild(i).name.Contains(PreventName)
                    && !ShoppingCart.transform.GetChild(i).tag.Contains("Penguin"))
                {
                    // Every child that passes the name and tag filter must carry a Rigidbody2D, or
                    // GetComponent returns null and this throws.
                    ShoppingCart.transform.GetChild(i).GetComponent<Rigidbody2D>().isKinematic = false;
                    ShoppingCart.transform.GetChild(i).GetComponent<Rigidbody2D>().gravityScale = 5.0f;
                    ShoppingCart.transform.GetChild(i).transform.localScale = GlobalInit.ElementInShoppingCartScaleSize;
                }
            }
            yield return new WaitForSeconds(0.5f);
            // Child count is read again after the wait, so content that arrived during the half
            // second is also frozen.
            for (int i = 0; i < ShoppingCart.transform.childCount; i++)
            {
                if (!ShoppingCart.transform.GetChild(i).name.Contains(PreventName)
                    && !ShoppingCart.transform.GetChild(i).tag.Contains("Penguin"))
                {
                    ShoppingCart.transform.GetChild(i).GetComponent<Rigidbody2D>().isKinematic = true;
                }
            }
        }
        yield return null;
    }

    #region "BallSlowDown"

    /// <summary>
    /// Repeats the drag every pass instead of once, so balls spawned during the effect are slowed
    /// too. The loop runs 11 times (i from 0 to 10), one SlowDownSeconds apart, which is about 11 s
    /// at 1 s each.
    /// </summary>
    private IEnumerator SlowDownAllBallInPinBall()
    {
        for (int i = 0; i <= 10; i++)
        {
            SlowDownBalls();
            yield return new WaitForSeconds(SlowDownSeconds);
        }
        {
            /* 收尾*/
            GameObject[] Balls = GetCurrentAllBallsArray();
            // The reset touches every Ball-tagged object, including those in the cart: drag goes
            // to 0 and gravity scale to 2.
            foreach (GameObject t in Balls)
            {
                t.GetComponent<Rigidbody2D>().drag = 0;
                t.GetComponent<Rigidbody2D>().gravityScale = 2;
            }
            yield return null;
        }
    }

    private void SlowDownBalls()
    {
        GameObject[] Balls = GetCurrentAllBallsArray();
        foreach (GameObject t in Balls)
        {
            t.GetComponent<Rigidbody2D>().drag = 50.0f;
        }
    }

    #endregion "BallSlowDown"

    #region "ShoppingCartSizeChange"

    /// <summary>
    /// Both steps scale from the x scale read at the start, give x and y the same value, and keep z
    /// at 1. Example: x=1 becomes 1.5 and then settles at 1.3. A second catch starts from 1.3,
    /// giving 1.95 and then 1.69, so growth compounds and is not undone here.
    /// </summary>
    private IEnumerator MakeShoppingCartBigger()
    {
        float CurrentScaleNum = ShoppingCart.transform.localScale.x;
        float FirstStepScaleNum = 1.5f;
        float SecondStepScaleNum = 1.3f;
        ShoppingCart.transform.localScale = new Vector3(FirstStepScaleNum * CurrentScaleNum, FirstStepScaleNum * CurrentScaleNum, 1.0f);
        yield return new WaitForSeconds(0.1f);
        ShoppingCart.transform.localScale = new Vector3(SecondStepScaleNum * CurrentScaleNum, SecondStepScaleNum * CurrentScaleNum, 1.0f);

        yield return null;
    }

    #endregion "ShoppingCartSizeChange"

    #region "PenguinEvent"

    /// <summary>
    /// Callback handed to each spawned PenguinWalk; the penguin object needs an AudioSource, or
    /// this throws.
    /// </summary>
    private void PenguinCollisionEvent(GameObject CurrentGameObject)
    {
        AudioSource CurrentGameObjectAudio = CurrentGameObject.GetComponent<AudioSource>();
        CurrentGameObjectAudio.Play();
    }

    #endregion "PenguinEvent"

    #region "GetProbabilityMethod"

    /// <summary>
    /// 決定：要投入哪一種球，以及如何決定
    /// </summary>
    private BallCategory GetFireBallCategory(PinBallFireCategory FireCategory)
    {
        List<BallCategory> CandidateBall = null;
        int RandomBallIndex = 0;
        BallCategory DefalutBallCategory = BallCategory.Default;
        switch (FireCategory)
        {
            //內建排除：當剛好全部球種都投完時，會返回BallCategory.Default
            case (PinBallFireCategory.GeneralBall):
                //CandidateBall是帶有可以被選球的陣列
                CandidateBall = FireGeneralBallCandidateList;
                if (CandidateBall.Count != 0)
                {
                    //機率機制
                    RandomBallIndex = ChooseProbsItem(ballsCreateProb);
                    //2019_03_30:新增紀錄球的次數
                    GeneralBallCandidateFiredRecordDictionary[CandidateBall[RandomBallIndex]]++;
                    return CandidateBall[RandomBallIndex];
                }
                return DefalutBallCategory;

            case (PinBallFireCategory.SuperBall):
                CandidateBall = GetAvaiableSuperBallTypeList();
                if (CandidateBall.Count != 0)
                {
                    // Uniform pick; the int overload of Random.Range keeps the index below
                    // CandidateBall.Count.
                    RandomBallIndex = UnityEngine.Random.Range(0, CandidateBall.Count);
                    //2019_03_30:新增紀錄球的次數
                    SuperBallCandidateFiredRecordDictionary[CandidateBall[RandomBallIndex]]++;
                    return CandidateBall[RandomBallIndex];
                }
                return DefalutBallCategory;

            case (PinBallFireCategory.FunctionBall):
                CandidateBall = GetAvaiableFunctionBallTypeList();
                if (CandidateBall.Count != 0)
                {
                    RandomBallIndex = UnityEngine.Random.Range(0, CandidateBall.Count);
                    //2019_03_30:新增紀錄球的次數
                    FunctionBallCandidateFiredRecordDictionary[CandidateBall[RandomBallIndex]]++;
                    return CandidateBall[RandomBallIndex];
                }
                return DefalutBallCategory;

            default:
                return DefalutBallCategory;
        }
    }
    /// <summary>
    /// 取得可以發射一般球的types
    /// </summary>
    /// <returns></returns>
    private List<BallCategory> GetAvaiableGeneralBallTypeList()
    {
        //把可以用的球秀出來
        return (GeneralBallCandidateFiredRecordDictionary.Where(t => t.Value < MaxAppearTimesPerGenralCategory).Select(t => t.Key)).ToList();
    }
    /// <summary>
    /// 取得可以發射超級球的types
    /// </summary>
    /// <returns></returns>
    private List<BallCategory> GetAvaiableSuperBallTypeList()
    {
        //把可以用的球秀出來
        return (SuperBallCandidateFiredRecordDictionary.Where(t => t.Value < MaxAppearTimesPerSuperCategory).Select(t => t.Key)).ToList();
    }

    /// <summary>
    /// 取得可以發射功能球的types
    /// </summary>
    /// <returns></returns>
    private List<BallCategory> GetAvaiableFunctionBallTypeList()
    {
        //把可以用的球秀出來
        return (FunctionBallCandidateFiredRecordDictionary.Where(t => t.Value < MaxAppearTimesPerFunctionCategory).Select(t => t.Key)).ToList();
    }
    /// <summary>
    /// 透過機率的後傾性，決定下一顆球會出現的球
    /// </summary>
    /// <param name="probs"></param>
    /// <returns></returns>
    private int ChooseProbsItem(List<float> probs)
    {
        float total = 0;
        foreach (float elem in probs)
        {
            total += elem;
        }
        float randomPoint = UnityEngine.Random.value * total;

        for (int i = 0; i < probs.Count; i++)
        {
            if (randomPoint <= probs[i])
            {
                return i;
            }
            else
            {
                randomPoint -= probs[i];
            }
        }
        // Reached when float rounding leaves the point just above the last weight, since
        // Random.value can be exactly 1.
        return probs.Count - 1;
    }

    #endregion "GetProbabilityMethod"

    #region "BallIntialize"

    /// <summary>
    /// 發射球：決定發射何種球與如何發射
    /// </summary>
    private void InitializeRole(PinBallFireCategory FireCategory)
    {
        float OffsetTopBarHeight = 1.0f;

        //FireCategory:內部決定發射一般球或功能球
        BallCategory RoleBall = GetFireBallCategory(FireCategory);//決定：要投入哪一種球，以及如何決定

        if (RoleBall != BallCategory.Default)
        {
            float StartRange = RandomStartRange();
            Vector3 pos = new Vector3(StartRange, PinballGlobal.PenguinStratYPosition, 0);
            GameObject CurrentPenguinObject = Instantiate(Resources.Load(strRolePath + GetRandomPenguinCategory()), pos, Quaternion.identity) as GameObject;
            CurrentPenguinObject.GetComponent<PenguinWalk>().UserDefinedCollisionMethod = new PenguinWalk.CustomizationMethodWhenCollision(PenguinCollisionEvent);

            float BallFallStartYposition = pos.y - OffsetTopBarHeight;
            Vector3 posRoleBall = new Vector3(StartRange, BallFallStartYposition, 0);
            GameObject BallObject = Instantiate(Resources.Load(strBallPath + BallCategory.BallWhite), posRoleBall, Quaternion.identity) as GameObject;
            // The ball's kind comes from InitializeBallStyle, not from the prefab, which is always
            // BallWhite.
            BallObject.GetComponent<PinBallBase>().InitializeBallStyle(RoleBall);
        }
    }
    /// <summary>
    /// 透過起始線的X點來亂數出更精確的起始點
    /// </summary>
    /// <returns></returns>
    private float RandomStartRange()
    {
        if (IsRoleStartFromLeft)
        {
            IsRoleStartFromLeft = false;
            return UnityEngine.Random.Range(StartLineLeftBoundary, CenterBoundary);
        }
        else
        {
            IsRoleStartFromLeft = true;
            return UnityEngine.Random.Range(StartLineRightBoundary, CenterBoundary);
        }
    }
    /// <summary>
    /// 刪除走出螢幕外的企鵝
    /// </summary>
    private void DestroyWalkOutPenguin()
    {
        GameObject[] PenguinObjectsArray = GameObject.FindGameObjectsWithTag("Penguin");
        foreach (GameObject g in PenguinObjectsArray.Where(t => t.GetComponent<Renderer>().transform.position.y > 5.44f))
        { Destroy(g.transform.parent.gameObject); }
    }
    /// <summary>
    /// 刪除球掉出螢幕外的物件
    /// </summary>
    private void DestroyMoveOutBall()
    {
        foreach (GameObject g in GetCurrentAllBallsArray().Where(t => t.gameObject.GetComponent<Renderer>().transform.position.y < -5.43f))
        { Destroy(g.gameObject); }
    }
    /// <summary>
    /// 採隨機呈現
    /// </summary>
    /// <returns></returns>
    private PenguinCategory GetRandomPenguinCategory()
    {
        // Uniform pick among the six penguin prefabs, whose names are the PenguinCategory enum
        // names under strRolePath.
        return CandidateCategoryList[(UnityEngine.Random.Range(0, CandidateCategoryList.Count))];
    }

    /// <summary>
    /// 計算：購物車內小球的數量，並且記錄起來，作為Debug與之後靜態記錄。
    /// </summary>
    private void CalculateItemInShoppingCart()
    {
        // Only the local sum is reset; BallStasticData.ball_count is only incremented, so repeated
        // calls keep adding to it.
        CurrentTotalBallInShoppingCartSum = 0;
        //紀錄紅橘等數量
        for (int i = 0; i < ShoppingCart.transform.childCount; i++)
        {
            if (ShoppingCart.transform.GetChild(i).tag == "Ball")
            {
                BallCategory currectBallCategory = ShoppingCart.transform.GetChild(i).GetComponent<PinBallBase>().CurrentCategory;
                CurrentTotalBallInShoppingCartSum++;

                // Colour and super kinds add to their own ball_count entry; BallTime30s,
                // BallSlowDown and BallLargeShoppingCart count only toward the total.
                switch (currectBallCategory)
                {
                    case BallCategory.BallWhite:
                        BallStasticData.ball_count[BallCategory.BallWhite]++;
                        break;

                    case BallCategory.BallRed:
                        BallStasticData.ball_count[BallCategory.BallRed]++;
                        break;

                    case BallCategory.BallYellow:
                        BallStasticData.ball_count[BallCategory.BallYellow]++;
                        break;

                    case BallCategory.BallPupple:
                        BallStasticData.ball_count[BallCategory.BallPupple]++;
                        break;

                    case BallCategory.BallWhiteSuper:
                        BallStasticData.ball_count[BallCategory.BallWhiteSuper]++;
                        break;

                    case BallCategory.BallRedSuper:
                        BallStasticData.ball_count[BallCategory.BallRedSuper]++;
                        break;

                    case BallCategory.BallYellowSuper:
                        BallStasticData.ball_count[BallCategory.BallYellowSuper]++;
                        break;

                    case BallCategory.BallPuppleSuper:
                        BallStasticData.ball_count[BallCategory.BallPuppleSuper]++;
                        break;

                    case BallCategory.BallOrange:
                        BallStasticData.ball_count[BallCategory.BallOrange]++;
                        break;

                    case BallCategory.BallOrangeSuper:
                        BallStasticData.ball_count[BallCategory.BallOrangeSuper]++;
                        break;

                    case BallCategory.BallTime30s:
                        break;

                    case BallCategory.BallSlowDown:
                        break;

                    case BallCategory.BallGreen:
                        BallStasticData.ball_count[BallCategory.BallGreen]++;
                        break;

                    case BallCategory.BallGreenSuper:
                        BallStasticData.ball_count[BallCategory.BallGreenSuper]++;
                        break;

                    case BallCategory.BallLargeShoppingCart:
                        break;

                    default:
                        break;
                }
            }
        }
        BallStasticData.ball_total_count[BallCategory.BallRed] = (GeneralBallCandidateFiredRecordDictionary[BallCategory.BallRed] + SuperBallCandidateFiredRecordDictionary[BallCategory.BallRedSuper]);
        BallStasticData.ball_total_count[BallCategory.BallOrange] = (GeneralBallCandidateFiredRecordDictionary[BallCategory.BallOrange] + SuperBallCandidateFiredRecordDictionary[BallCategory.BallOrangeSuper]);
        BallStasticData.ball_total_count[BallCategory.BallYellow] = (GeneralBallCandidateFiredRecordDictionary[BallCategory.BallYellow] + SuperBallCandidateFiredRecordDictionary[BallCategory.BallYellowSuper]);
        BallStasticData.ball_total_count[BallCategory.BallGreen] = (GeneralBallCandidateFiredRecordDictionary[BallCategory.BallGreen] + SuperBallCandidateFiredRecordDictionary[BallCategory.BallGreenSuper]);
        BallStasticData.ball_total_count[BallCategory.BallWhite] = (GeneralBallCandidateFiredRecordDictionary[BallCategory.BallWhite] + SuperBallCandidateFiredRecordDictionary[BallCategory.BallWhiteSuper]);
        BallStasticData.ball_total_count[BallCategory.BallPupple] = (GeneralBallCandidateFiredRecordDictionary[BallCategory.BallRed] + SuperBallCandidateFiredRecordDictionary[BallCategory.BallPuppleSuper]);
    }

    /// <summary>
    /// 在水桶裡面的物件會被固定住，目的：有重量變化，
    /// 這些小球必需要加速落下，但我們又不想讓下面的小球被撞出去。
    /// </summary>
    private void ReleaseBallNotInBucket()
    {
        float TopEdgeOfShoppingCart = 0.96f;
        // This local, found by the tag named PinBallItem.ShoppingCart, hides the field of the same
        // name within this method.
        GameObject ShoppingCart = GameObject.FindGameObjectWithTag(PinBallItem.ShoppingCart.ToString());//取得購物車，並取得它包含的物件
        GameObject[] SortBallArray = GetCurrentAllBallsArray();

        //在購物車裡面的球，會被設定為kinematic
        GameObject[] AllBallsArray = SortBallArray.Where(t => t.gameObject.GetComponent<Renderer>().GetComponent<Rigidbody2D>().isKinematic == true).ToArray();
        GameObject[] ReleaseBallArray = AllBallsArray.Where(
                    t =>
                     ((t.gameObject.GetComponent<Renderer>().bounds.max.x < ShoppingCart.GetComponent<Renderer>().bounds.min.x)
                     || t.gameObject.GetComponent<Renderer>().bounds.min.x > ShoppingCart.GetComponent<Renderer>().bounds.max.x
                     || (t.gameObject.transform.localPosition.y > TopEdgeOfShoppingCart))).ToArray();
        //球的X軸介於購物車外的任一一方，或者球的Y軸超過指定的高度，就不會再被Kinematic

        foreach (GameObject g in ReleaseBallArray)
        {
            g.gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
        }
    }

    private GameObject[] GetCurrentAllBallsArray()
    {
        // Searches the scene on every call and returns only active objects tagged Ball.
        return GameObject.FindGameObjectsWithTag("Ball");
    }

    #endregion "BallIntialize"

    #region "ObjectInitialize"

    /// <summary>
    /// //小球球種機率：（機率高的會出現較多數，而非依序平均出現）
    /// </summary>
    private void InitializeBallDataRecordDictionary()
    {
        BallDataRecordDictionary.Add(BallCategory.BallYellow, new BallData() { CreateProbability = 5f });
        BallDataRecordDictionary.Add(BallCategory.BallWhite, new BallData() { CreateProbability = 5f });
        BallDataRecordDictionary.Add(BallCategory.BallGreen, new BallData() { CreateProbability = 10f });
        BallDataRecordDictionary.Add(BallCategory.BallPupple, new BallData() { CreateProbability = 10f });
        BallDataRecordDictionary.Add(BallCategory.BallPuppleSuper, new BallData() { CreateProbability = 30f });
        BallDataRecordDictionary.Add(BallCategory.BallRedSuper, new BallData() { CreateProbability = 20f });
        BallDataRecordDictionary.Add(BallCategory.BallGreenSuper, new BallData() { CreateProbability = 15f });
        BallDataRecordDictionary.Add(BallCategory.BallYellowSuper, new BallData() { CreateProbability = 10f });
        BallDataRecordDictionary.Add(BallCategory.BallWhiteSuper, new BallData() { CreateProbability = 5f });

        if (isActivity)//如果有活動
        {
            FireGeneralBallCandidateList.Add(BallCategory.BallActivity);
            BallDataRecordDictionary.Add(BallCategory.BallActivity, new BallData() { CreateProbability = 35f });
        }
        // Builds the weights in list order, which is what lets ChooseProbsItem's index select from
        // FireGeneralBallCandidateList. Every kind in that list needs an entry above, or the
        // lookup throws.
        foreach (BallCategory t in FireGeneralBallCandidateList)
        {
            ballsCreateProb.Add(BallDataRecordDictionary[t].CreateProbability);
        }
    }
    /// <summary>
    /// 添加黑益表，這是給一般小球使用的，預設0代表還沒使用該球
    /// </summary>
    private void InitializeGeneralBallCandidateFiredCountDictionary()
    {
        foreach (BallCategory t in FireGeneralBallCandidateList)
        {
            GeneralBallCandidateFiredRecordDictionary.Add(t, 0);
        }
    }
    /// <summary>
    /// 添加黑益表，這是給超級小球使用的，預設0代表還沒使用該球
    /// </summary>
    private void InitializeSuperBallCandidateFiredCountDictionary()
    {
        foreach (BallCategory t in FireSuperBallCandidateList)
        {
            SuperBallCandidateFiredRecordDictionary.Add(t, 0);
        }
    }
    /// <summary>
    /// 添加黑益表，這是給功能小球使用的，預設0代表還沒使用該球
    /// </summary>
    private void InitializeFunctionBallCandidateFiredCountDictionary()
    {
        foreach (BallCategory t in FireFunctionBallCandidateList)
        {
            FunctionBallCandidateFiredRecordDictionary.Add(t, 0);
        }
    }

    #endregion "ObjectInitialize"

    #region "TextMethod"

    /// <summary>
    /// The switch has only a default branch, so every input returns null.
    /// </summary>
    public string CustomizationReturnStringMethod(string StatusType)
    {
        switch (StatusType)
        {
            default:
                break;
        }
        return null;
    }

    #endregion "TextMethod"

    /// <summary>
    /// Starts the countdown and three repeating jobs, each first run after 1 s. The jobs are found
    /// by method-name strings, so renaming those methods breaks them without a compile error.
    /// Calling this twice schedules each job twice.
    /// </summary>
    public void StartPinball()
    {
        CountDownController.StartTimerOn();
        InvokeRepeating("DestroyWalkOutPenguin", 1.0f, 3.0f);//3秒移除企鵝
        InvokeRepeating("DestroyMoveOutBall", 1.0f, 3.0f);//3秒移除物件（因為有些具有不定向的球，會碰壁而不會跑出畫面外）
        InvokeRepeating("ReleaseBallNotInBucket", 1.0f, 1.0f);
    }
    #region "parameters"

    /// <summary>
    /// One relative spawn weight per ball kind, stored in BallDataRecordDictionary.
    /// </summary>
    public struct BallData
    {
        public float CreateProbability;
    }

    #endregion "parameters"
}
