/*
 * Runs a swipe-to-cut step. A press and release over this object give two world points, each
 * clamped to a box set by two corner transforms. Between them a knife-mark prefab is spawned,
 * stretched and rotated to match the swipe. This object's collider stays off until the mark
 * reports through OnCut whether it touched the ingredient. A hit raises CurrentAction and the
 * shown count, a miss takes DeductTime seconds off the game timer, and reaching MaxAction sets
 * IsFoodChangeNextStep.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cut_Action : Food_Action {

    private TimerFunc countDownTimer;
    /// <summary>
    /// Found by object name "GameTimer" the first time a miss needs it, then cached in
    /// countDownTimer.
    /// </summary>
    private TimerFunc CountDownTimer
    {
        get
        {
            if (countDownTimer == null)
            {
                countDownTimer = GameObject.Find("GameTimer").GetComponent<TimerFunc>();
            }
            return countDownTimer;
        }
    }

    private Vector3 StartPoint, EndPoint;
    /// <summary>
    /// World length of a mark at scale 1; scaleX is swipe length divided by this, so a 3.9 unit
    /// swipe gives a scale of 1.5.
    /// </summary>
    private float LineLength = 2.6f;
    private GameObject line;

    /// <summary>
    /// The top-left corner gives the highest y and lowest x allowed, and the under-right corner
    /// gives the lowest y and highest x.
    /// </summary>
    public Transform Bundary_Top_Left_Transform;
    public Transform Bundary_Under_Right_Transform;

    public GameObject DenoScrObj;   // 體力的分數
    public GameObject SumScrObj;    // 總共的分數
    NumberCtrl denoScr;
    NumberCtrl sumScr;

    public GameObject DeductTimeObj;
    Text DeductTimeText;
    Animator DeductTimeAnim;
    public int DeductTime;

    private void Start()
    {
        ActionType_ForTutorial = ActionType_Tutorial.ActionType_Cut;

        //準備生成的線條物件
        line = Resources.Load("CookingAction/Cut_Action/Knife_marks") as GameObject;
        denoScr = DenoScrObj.GetComponent<NumberCtrl>();
        // The hit count starts at zero, and the second argument false is used for setup.
        denoScr.UpdateNumber(0, false);

        sumScr = SumScrObj.GetComponent<NumberCtrl>();
        // The total shown is taken from MaxAction here, so MaxAction must already be set when
        // Start runs.
        sumScr.Number = (int)MaxAction;
        sumScr.UpdateNumber((int)MaxAction, false);

        DeductTimeText = DeductTimeObj.GetComponent<Text>();
        DeductTimeAnim = DeductTimeObj.GetComponent<Animator>();
    }

    /// <summary>
    /// 用於切割動作開始的判定
    /// </summary>
    public void OnMouseDown()
    {
        // While the game is paused with timeScale 0, presses are ignored.
        if (Time.timeScale.Equals(0f)) { return; }

        StartPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // The press point is clamped, so a swipe that starts outside the box still starts on its
        // edge.
        StartPoint = GetInBundary(StartPoint);
    }

    /// <summary>
    /// 用於切割動作離開的判定
    /// </summary>
    public void OnMouseUp()
    {
        if (Time.timeScale.Equals(0f)) { return; }
        
        EndPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        EndPoint = GetInBundary(EndPoint);
        // A mark is drawn only on release, so each press-release pair is one cut attempt.
        DrawLine();

    }

    /// <summary>
    /// 檢查是否在範圍內
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public Vector3 GetInBundary(Vector3 pos)
    {
        // 解決上下問題
        if (pos.y > Bundary_Top_Left_Transform.transform.position.y)
        {
            // Each axis is clamped on its own; with top-left at (-1, 2) and under-right at (3,
            // -4), the point (5, 3) becomes (3, 2).
            Vector3 GameObjcctInWord = Bundary_Top_Left_Transform.transform.position;
            pos.y = GameObjcctInWord.y;
        }
        if (pos.y < Bundary_Under_Right_Transform.transform.position.y)
        {
            Vector3 GameObjcctInWord = Bundary_Under_Right_Transform.transform.position;
            pos.y = GameObjcctInWord.y;
        }

        // 解決左右問題
        if (pos.x > Bundary_Under_Right_Transform.transform.position.x)
        {
            Vector3 GameObjcctInWord = Bundary_Under_Right_Transform.transform.position;
            pos.x = GameObjcctInWord.x;
        }
        if (pos.x < Bundary_Top_Left_Transform.transform.position.x)
        {
            pos.x = Bundary_Top_Left_Transform.transform.position.x;
        }

        return pos;
    }

    /// <summary>
    /// 畫線條用的函數
    /// </summary>
    public void DrawLine()
    {
        // Swipes of 1.5 units or less, or swipes made after the goal is met, spawn nothing and
        // leave the collider enabled.
        if (CurrentAction < MaxAction && Vector2.Distance(StartPoint, EndPoint) > 1.5f)  //畫Knife_marks限制
        {

            float scaleX = (Vector2.Distance(StartPoint, EndPoint) / LineLength); //LineLength是設定刀痕極限長度
            // Slope of the swipe. A vertical swipe divides by zero and gives infinity, which Atan
            // turns into 90 degrees, so the rotation always falls between -90 and 90.
            float angle = (EndPoint.y - StartPoint.y) / (EndPoint.x - StartPoint.x);

            Vector3 pos = Vector3.Lerp(StartPoint, EndPoint, 0.5f);
            pos.z = 0;

            // Radians to degrees; a slope of 1 gives 45.
            float angle2 = Mathf.Atan(angle) / Mathf.PI * 180;
            GameObject clone = Instantiate(line, pos, Quaternion.identity);
            // Turning off the collider stops OnMouseDown, so no new swipe can start until
            // OnCutFinish turns it back on.
            gameObject.GetComponent<Collider2D>().enabled = false;

            // The mark calls this with true when it first touches the ingredient, or with false
            // when it is destroyed without a hit.
            clone.GetComponent<Knifemarks>().OnCut += OnCutFinish;
            // The scale is set after parenting, so it is local and is multiplied by this object's
            // own scale.
            clone.transform.parent = gameObject.transform;
            clone.transform.localScale = new Vector3(scaleX, 1, 1);
            Quaternion q = Quaternion.identity;
            q.eulerAngles = new Vector3(0, 0, angle2);
            clone.transform.rotation = q;
            SoundPlayer.PlaySFX(SoundEffectClip);
        }
    }

    public void SetButtonAnim(string animName)
    {
        // Fires a trigger on the animator of the time-penalty text.
        DeductTimeAnim.SetTrigger(animName);
    }

    /// <summary>
    /// 刀痕消失時確認是否有擊中
    /// </summary>
    /// <param name="hit"></param>
    private void OnCutFinish(bool hit)
    {
        print("Cut: " + hit);
        // The next swipe is allowed only after the mark has reported.
        gameObject.GetComponent<Collider2D>().enabled = true;
        if (hit)
        {
            CurrentAction++;
            denoScr.UpdateNumber((int)CurrentAction, true);
        }
        else
        {
            // A miss costs time on the shared timer, and its label shows the seconds lost.
            CountDownTimer.TimeMinus(DeductTime);
            //feedback
            DeductTimeText.text = "- " + DeductTime + " sec.";
            // 執行動畫
            SetButtonAnim("isHighLight");
        }
        CheckUserFinishCut();
    }

    /**
     * 切割完畢檢查遊戲進度
     * currentAction
     * maxAction
     */
    private void CheckUserFinishCut()
    {
        // CurrentAction rises by one per hit and DrawLine stops spawning marks at MaxAction, so an
        // equality check is enough.
        if (CurrentAction == MaxAction)
        {
            SendActionFinish();
        }
    }

    /// <summary>
    /// 回傳完成切的範圍
    /// </summary>
    private void SendActionFinish()
    {
        print("CutFinish!!!");
        // IsFoodChangeNextStep is the inherited flag that marks this step as done.
        IsFoodChangeNextStep = true;
    }

    public override void SettingActionStatusType()
    {
        Debug.Log(">>> 已初始化成功");
    }


    /// <summary>
    /// 離開場景時清理刀痕的函數
    /// </summary>
    private void OnDestroy()
    {
        //清理場上的刀痕
        GameObject[] CuttedKnifemarks = GameObject.FindGameObjectsWithTag("KnifeMark");
        // Every object tagged KnifeMark in the scene is removed, not only the marks spawned here.
        foreach (GameObject GO in CuttedKnifemarks)
        {
            Destroy(GO);
        }
    }

    private static class Bundary
    {
        public static float left = -1.3f;
        public static float right = 2.58f;
        public static float up = -1.41f;
        public static float down = -4.4f;
    }


}
