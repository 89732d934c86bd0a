/*
 * Drives a circular squeeze step in which this dragged object must touch check points tagged
 * "SqueezeCheckPoint" in list order. Only the point at index CurrentAction is active at any time.
 * Each touch marks that point, raises CurrentAction and activates the next one. Past the last
 * point, SendActionFinish sets IsFoodChangeNextStep and hides this object. Every frame Update
 * measures the angle of Bear around CheckPoint_Center from the CheckInit direction. It fills
 * SauceBar with that angle, clamped between the angles of the last reached and next points,
 * divided by 360.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using System;

public class SqueezeCircle_Action : Food_Action
{
    #region Serialize Field

    /// <summary>
    /// 存取管道路線的所有地點
    /// </summary>
    [SerializeField]
    List<GameObject> CheckPointList = new List<GameObject>();

    /// <summary>
    /// 紀錄路線點是否過關 Dictionary key 為地點 value 為有無過關
    /// </summary>
    Dictionary<GameObject, bool> SequenceTouchLineDictionary = new Dictionary<GameObject, bool>();

    #endregion

    #region Private Field


    private Vector3 prePosition = new Vector3(-1.65f, -1.25f, 0.0f);
    public Image SauceBar;

    /// <summary>
    /// 標記物件可不可以移動
    /// </summary>
    private bool InRange = true;

    public GameObject FinishObj;
    public GameObject Bear;

    public GameObject CheckInit;
    public GameObject CheckPoint_Center;
    private Vector2 preStart;
    private Vector2 MyTouchPos;
    private float Saucedegree;
    private bool degreeAdd = false;

    [Serializable]
    public struct Set_Animator
    {
        [HideInInspector]
        public Animator Tip;
        public RuntimeAnimatorController Tip_Ctrl;
    }

    public Set_Animator settingAnimation;

    void Awake()
    {
        // The Animator is added at runtime and given the controller set in Tip_Ctrl.
        settingAnimation.Tip = this.gameObject.AddComponent<Animator>();
        settingAnimation.Tip.runtimeAnimatorController = settingAnimation.Tip_Ctrl;
    }

    // Use this for initialization
    void Start()
    {

        ActionType_ForTutorial = ActionType_Tutorial.ActionType_SqueezeCircle;

        // MaxAction is the number of check points, and reaching it ends the step in SetCheckPoint.
        MaxAction = CheckPointList.Count;
        foreach (var item in CheckPointList)
        {
            SequenceTouchLineDictionary.Add(item, false);
        }

        // Activates only the point at index CurrentAction and hides the rest.
        SetCheckPoint(CurrentAction);

        this.gameObject.transform.position = CheckPointList[0].transform.position;

        SauceBar.fillAmount = 0;
    }

    private bool CheckUserFinishPathComplete()
    {
        var finishCheckPointDictionary = SequenceTouchLineDictionary.Where(t => t.Value.Equals(true));

        if (finishCheckPointDictionary.Count() == SequenceTouchLineDictionary.Count)
        {
            return true;
        }
        return false;
    }




    // Update is called once per frame
    void Update()
    {

        // preStart is the unit direction from the center to CheckInit and is the zero-degree
        // reference for every angle below.
        this.preStart = new Vector2((CheckInit.transform.position.x - CheckPoint_Center.transform.position.x), CheckInit.transform.position.y - CheckPoint_Center.transform.position.y);
        this.preStart = this.preStart.normalized;
         MyTouchPos = this.Bear.transform.position - this.CheckPoint_Center.transform.position;
        MyTouchPos = MyTouchPos.normalized;
        // Acos of the dot product only yields 0 to 180 degrees; for example, a Bear direction
        // perpendicular to preStart gives 90.
        float touchDegree = Mathf.Acos(Vector3.Dot(this.preStart, this.MyTouchPos)) * Mathf.Rad2Deg;
        if (this.degreeAdd)
        {
            // In the second half of the circle the angle is mirrored: 30 becomes 180 + 150 = 330,
            // and 90 becomes 270.
            this.Saucedegree = 180f + (180f - touchDegree);
        }
        else if (!this.degreeAdd)
        {

            this.Saucedegree = touchDegree;
            
        }

        Debug.DrawLine(this.CheckPoint_Center.transform.position, new Vector2(this.CheckInit.transform.position.x, this.CheckInit.transform.position.y));
        Debug.DrawLine(this.CheckPoint_Center.transform.position, new Vector2(this.Bear.transform.position.x, this.Bear.transform.position.y));



        // This is the lower bound, taken from the last reached point. The index is clamped to the
        // list, so CurrentAction 0 uses point 0, and CurrentAction 8 with 8 points uses point 7.
        Vector2 targetPoint = new Vector2((this.CheckPointList[Mathf.Clamp((int)this.CurrentAction - 1, 0, this.CheckPointList.Count - 1)].transform.position.x - this.CheckPoint_Center.transform.position.x), this.CheckPointList[Mathf.Clamp((int)this.CurrentAction - 1, 0, this.CheckPointList.Count - 1)].transform.position.y - this.CheckPoint_Center.transform.position.y);
        targetPoint.Normalize();
        float lastPointDegree = Mathf.Acos(Vector3.Dot(this.preStart, targetPoint)) * Mathf.Rad2Deg;
        if (this.degreeAdd)
        {
            lastPointDegree = 180f + (180f - lastPointDegree);
        }
        // This is the upper bound, taken from the next point to reach, also clamped so the last
        // point is reused once all are passed.
        Vector2 targetPoint2 = new Vector2((this.CheckPointList[Mathf.Clamp((int)this.CurrentAction, 0, this.CheckPointList.Count - 1)].transform.position.x - this.CheckPoint_Center.transform.position.x), this.CheckPointList[Mathf.Clamp((int)this.CurrentAction, 0, this.CheckPointList.Count - 1)].transform.position.y - this.CheckPoint_Center.transform.position.y);
        targetPoint2.Normalize();
        float nextPointDegree = Mathf.Acos(Vector3.Dot(this.preStart, targetPoint2)) * Mathf.Rad2Deg;
        if (this.degreeAdd)
        {
            nextPointDegree = 180f + (180f - nextPointDegree);
        }
        // For example, Bear at 100 degrees between a last point at 90 and a next point at 135
        // fills 100 / 360, about 0.28. Bear cannot push the bar past the next point.
        this.SauceBar.fillAmount = Mathf.Clamp(this.Saucedegree, lastPointDegree, nextPointDegree) / 360f;
    }

    private void OnMouseDown()
    {
        // While time is paused, presses are ignored and InRange keeps its old value.
        if (Time.timeScale.Equals(0))
        {
            return;
        }

        InRange = true;
    }

    private void OnMouseDrag()
    {

        if (Time.timeScale.Equals(0))
        {
            return;
        }

        if (InRange)
        {
            Vector3 target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // The z value is forced to 0 so the object stays on the 2D plane.
            Vector3 posTarget = new Vector3(target.x , Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0.0f);

            this.gameObject.transform.position = posTarget;
        }
    }

    /// <summary>
    /// Only the active point can be entered. SetCheckPoint then hides it, so one entry counts once.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "SqueezeCheckPoint")
        {
            SequenceTouchLineDictionary[collision.gameObject] = true;
            CurrentAction += 1;
            SoundPlayer.PlaySFX(this.SoundEffectClip);
            SetCheckPoint(CurrentAction);
        }
    }

    public void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.name == "MoveRange")
        {
            InRange = false;
            // This resets localPosition, so prePosition is taken relative to the parent.
            this.gameObject.transform.localPosition = prePosition;
        }
    }

    /// <summary>
    /// 設置管道打開位置
    /// </summary>
    /// <param name="CheckPointNum"></param>
    public void SetCheckPoint(float CheckPointNum)
    {
        for (int i = 0; i < CheckPointList.Count; i++)
        {
            CheckPointList[i].SetActive(false);
        }

        // From the fifth point index on, degreeAdd latches true and nothing in this class clears
        // it. From then on, angles are read as 180 to 360.
        if (CheckPointNum >= 5f && degreeAdd == false)
        {
            degreeAdd = true;
        }

        // Index CheckPointNum exists only while it is below the count; otherwise the step may be
        // finished.
        if (CheckPointNum < CheckPointList.Count)
        {
            

            CheckPointList[(int)CheckPointNum].SetActive(true);

            


        }
        else if (CurrentAction == MaxAction)
        {
            SendActionFinish();
        }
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
        // The bar is hidden only when FinishObj is assigned; IsFoodChangeNextStep is set either
        // way.
        if (FinishObj != null)
        {
            SauceBar.enabled = false;
            FinishObj.SetActive(true);
        }
        IsFoodChangeNextStep = true;

        // Deactivating stops Update and the mouse and trigger handlers on this object.
        this.gameObject.SetActive(false);
    }

    #endregion

    public override void SettingActionStatusType()
    {
    }

}
