/*
 * Counts stirring laps around a ring of check points. While the mouse is held and Num equals
 * CookingManager.KitchenNum, BearHandObj follows the cursor but stays within CenterRad of
 * CenterPos. The first point touched becomes the start. The second must be its list neighbour on
 * either side, and that choice fixes the direction. After that, only the expected next point in
 * that direction is marked. Once every point is marked, the next contact resets the ring, raises
 * CurrentAction, updates the counter, triggers the stir animation and sound, and at MaxAction sets
 * IsFoodChangeNextStep.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public enum StirDirctionType {

    None,
    ClockWise,
    CounterClockWise
};

public class Stir_Action : Food_Action
{
    #region Serialize Field

    /// <summary>
    /// 存取攪拌路線的所有地點
    /// </summary>
    [Header("Stir Action")]
    public List<GameObject> StirCheckPointList = new List<GameObject>();

    /// <summary>
    /// 紀錄路線點是否過關 Dictionary key 為地點 value 為有無過關
    /// </summary>
    Dictionary<GameObject, bool> StirCheckPointDictionary = new Dictionary<GameObject, bool>();

    #endregion

    #region Private Field

    /// <summary>
    /// 記錄第一個碰到的點
    /// </summary>
    private GameObject StartCheckPoint;

    /// <summary>
    /// 記錄旋轉的方向
    /// </summary>
    private StirDirctionType StirDirction;
    
    /// <summary>
    /// 記錄觸碰點訊息
    /// </summary>
    private bool CheckPointInfo;

    /// <summary>
    /// 下一個檢查點
    /// </summary>
    private int NextPoinNum;

    /// <summary>
    /// 上一個檢查點
    /// </summary>
    private int PrePointNum;

    [Header("[元件區]")]
    [Tooltip("放主要拖曳的物件")]
    public GameObject BearHandObj;
    public GameObject DenoScrObj;
    public GameObject SumScrObj;
    private NumberCtrl denoScr;
    private NumberCtrl sumScr;

    public Animator StirTarget;
    public GameObject CenterPos;
    public float CenterRad;
    public bool ClampX;

    private Vector3 FingerPos;
    #endregion

    void Start()
    {
        ActionType_ForTutorial = ActionType_Tutorial.ActionType_Stir;

        //初始化碰點
        InitializeCheckPoint();

        // The two NumberCtrl displays start as 0 over MaxAction.
        denoScr = DenoScrObj.GetComponent<NumberCtrl>();
        denoScr.UpdateNumber(0, false);
        sumScr = SumScrObj.GetComponent<NumberCtrl>();
        sumScr.Number = (int)MaxAction;
        sumScr.UpdateNumber((int)MaxAction, false);
    }

    void Update()
    {
        if (Time.timeScale.Equals(0))
        {
            return;
        }

        // GetMouseButton is true on every frame the button is held, not only on the press.
        if (Input.GetMouseButton(0) && Num.Equals(CookingManager.KitchenNum))
        {
            var fingerPos = Input.mousePosition;
            fingerPos = Camera.main.ScreenToWorldPoint(fingerPos);
            fingerPos.z = 0;
            var Pos = CenterPos.transform.position;
            Pos.z = 0;
            var dir = fingerPos - Pos;
            // The offset is limited to CenterRad; for example, with a radius of 2, a cursor 5
            // units right puts the hand 2 units right.
            dir = Vector3.ClampMagnitude(dir, CenterRad);
            // ClampX limits the hand to vertical movement through the center.
            if (ClampX)
                dir.x = 0;
            BearHandObj.transform.position = dir + CenterPos.transform.position;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("SqueezeCheckPoint"))
        {
            //點第一個點
            if (!CheckPointInfo)
            {
                CheckUserStatus(collision.gameObject);
            }
            else if (CurrentAction < MaxAction)
            {
                SetCheckPoint(collision.gameObject, this.StirDirction);
            }
        }
    }

    #region Private Method

    private void InitializeCheckPoint()
    {
        foreach (var item in StirCheckPointList)
        {
            // Dictionary.Add throws if a point is listed twice.
            StirCheckPointDictionary.Add(item, false);
        }

        //初始化資訊
        CheckPointInfo = false;
        StartCheckPoint = null;
        StirDirction = StirDirctionType.None;
    }

    /// <summary>
    /// The marks, start and direction are cleared, but NextPoinNum and PrePointNum keep their
    /// values until CheckUserStatus sets them again.
    /// </summary>
    private void RestCheckPoint()
    {
        foreach (var item in StirCheckPointList)
        {
            StirCheckPointDictionary[item] = false;
        }

        //初始化資訊
        CheckPointInfo = false;
        StartCheckPoint = null;
        StirDirction = StirDirctionType.None;
    }

    private void CheckUserStatus(GameObject Point)
    {
        var PointNum = this.StirCheckPointList.IndexOf(Point);
        //第一次碰到點
        if (StartCheckPoint == null)
        {
            StartCheckPoint = Point;
            StirCheckPointDictionary[Point] = true;

            print("GetStartPoint");
        }
        //記起第一次碰到的點，先判斷他的旋轉方向
        else if (StartCheckPoint != null && StirDirction == StirDirctionType.None)
        {
            //記錄第一次碰到點的位子
            var StartPointNum = StirCheckPointList.IndexOf(StartCheckPoint);
            // The neighbours wrap around the ring: with 6 points, start 5 has next 0, and start 0
            // has previous 5.
            NextPoinNum = StartPointNum + 1;


            if (NextPoinNum > StirCheckPointList.Count - 1)
            {
                NextPoinNum = 0;
            }
            PrePointNum = StartPointNum - 1;

            if (PrePointNum < 0)
            {
                PrePointNum = StirCheckPointList.Count - 1;
            }

            // ClockWise here means forward in list order, so the points must be listed in ring
            // order.
            if (Point == StirCheckPointList[(NextPoinNum)])
            {
                StirDirction = StirDirctionType.ClockWise;
                StirCheckPointDictionary[Point] = true;
                // Moves to the point after the one just touched; for example, start 2, touch 3,
                // expect 4.
                NextPoinNum = (NextPoinNum + 1) % StirCheckPointList.Count;
                CheckPointInfo = true;
            }
            else if (Point == StirCheckPointList[(PrePointNum)])
            {
                StirDirction = StirDirctionType.CounterClockWise;
                StirCheckPointDictionary[Point] = true;
                // Adding Count - 1 before the modulo steps back one with wrap: with 6 points, 0
                // becomes 5.
                PrePointNum = (PrePointNum + StirCheckPointList.Count - 1) % StirCheckPointList.Count;
                CheckPointInfo = true;
            }
        }
    }

    /// <summary>
    /// 檢查並設置攪拌路徑檢查點
    /// </summary>
    /// <param name="collisionObj">路徑地點</param>
    public void SetCheckPoint(GameObject collisionObj, StirDirctionType StirDirctionType)
    {
        #region 檢查是否完成一次六次攪拌
        try
        {
            // Completion is tested before this contact is marked, so a lap is counted on the first
            // contact after all points are marked.
            if (CheckUserFinishPathComplete())
            {
                #region 完成路線 ActionNum+1

                //初始化碰點
                RestCheckPoint();

                //動作次數＋1
                CurrentAction += 1;
                denoScr.UpdateNumber((int)CurrentAction, true);
                // The stir animation is triggered once per finished lap.
                StirTarget.SetTrigger("Start");
                //播放音效
                SoundPlayer.PlaySFX(this.SoundEffectClip);
                if (CurrentAction.Equals(MaxAction))
                {

                    SendActionFinish();
                }
                #endregion
            }
            #endregion


            #region 設置每次的路徑檢查點
            // The switch uses the direction passed in, which was read before any reset above.
            switch (StirDirctionType)
            {
                #region 順時針
                // global:: names the enum type explicitly, since the parameter shares its name.
                case global::StirDirctionType.ClockWise:
                    // Only the expected next point is marked; touching any other point changes
                    // nothing.
                    if (collisionObj == StirCheckPointList[(NextPoinNum)])
                    {
                        StirCheckPointDictionary[collisionObj] = true;
                        NextPoinNum++;

                        if (NextPoinNum > StirCheckPointList.Count - 1)
                        {
                            NextPoinNum = 0;
                        }
                    }
                    break;
                #endregion

                #region 逆時針
                case global::StirDirctionType.CounterClockWise:
                    if (collisionObj.Equals(StirCheckPointList[(PrePointNum)]))
                    {
                        StirCheckPointDictionary[collisionObj] = true;
                        // Counter-clockwise walks the list backward, wrapping from 0 to the last
                        // index.
                        PrePointNum--;

                        if (PrePointNum < 0)
                        {
                            PrePointNum = StirCheckPointList.Count - 1;
                        }
                    }
                    break;
                #endregion

                default:
                    break;
            }

            #endregion
        }
        catch
        {
            // Any exception inside the try is swallowed. The ring is reset only if an index has
            // left the list range.
            if (NextPoinNum >= StirCheckPointList.Count || PrePointNum < 0)
            {
                NextPoinNum = 0;
                PrePointNum = 0;
                RestCheckPoint();
            }
        }



    }

    private bool CheckUserFinishPathComplete()
    {
        var finishCheckPointDictionary = StirCheckPointDictionary.Where(t => t.Value.Equals(true));

        // A lap is complete only when every point in the dictionary is marked.
        if (finishCheckPointDictionary.Count() == StirCheckPointDictionary.Count)
        {
            return true;
        }
        return false;
    }

    private void SendActionProcess(float currentAction, float maxAction)
    {
        FoodActionChangeEventArgs e = new FoodActionChangeEventArgs();
        e.MaxAction = maxAction;
        e.CurrentAction = currentAction;

        updatestatus(e);
    }

    private void SendActionFinish()
    {
        IsFoodChangeNextStep = true;
    }

    #endregion

    public override void SettingActionStatusType()
    {
        this.CurrentAction = CurrentAction;
    }
}
