/*
 * Drives a left-to-right squeeze line. Check points are sorted by x, TouchMin and TouchMax are
 * moved to the two outermost points, and only the point at index CurrentAction is active. While
 * the dragged object overlaps that point and is at or past its x, the point is marked,
 * CurrentAction rises and the next point is activated. After the last point it sets
 * IsFoodChangeNextStep and hides itself. Update fills SauceBar with the object's x offset from
 * TouchMin, clamped between the last reached and next points, as a fraction of the total width.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using System;

public class Squeeze_Action : Food_Action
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

    /// <summary>
    /// 觸碰點
    /// </summary>
    private CircleCollider2D TouchPoint;

    private Vector3 prePosition = new Vector3(-1.65f, -1.25f, 0.0f);

    /// <summary>
    /// 標記物件可不可以移動
    /// </summary>
    private bool InRange = true;

    public Image SauceBar;
    public GameObject TouchMax;
    public GameObject TouchMin;
    /// <summary>
    /// 感應範圍
    /// </summary>
    private float TouchWidthRange;
    /// <summary>
    /// 醬料條前進速度
    /// </summary>
    private float SauceBarProgressRate;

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
        settingAnimation.Tip = this.gameObject.AddComponent<Animator>();
        settingAnimation.Tip.runtimeAnimatorController = settingAnimation.Tip_Ctrl;
    }

    // Use this for initialization
    void Start()
    {

        ActionType_ForTutorial = ActionType_Tutorial.ActionType_SqueezeSauce;

        MaxAction = CheckPointList.Count;

        //排序路線觸碰點 根據X坐標去設定
        if (CheckPointList.Count > 0)
        {
            // Sorting by x makes list order match left-to-right, so index CurrentAction is always
            // the next point to the right.
            CheckPointList.Sort(delegate (GameObject a, GameObject b)
            {
                return a.transform.position.x.CompareTo(b.transform.position.x);
            });
        }
        // The count check guards only the sort; this line and the next need at least one point.
        TouchMin.gameObject.transform.position = CheckPointList[0].transform.position;
        TouchMax.gameObject.transform.position = CheckPointList[CheckPointList.Count - 1].transform.position;
        // This width is the divisor for the bar fill in Update.
        TouchWidthRange = TouchMax.transform.position.x - TouchMin.transform.position.x;

        foreach (var item in CheckPointList)
        {
            SequenceTouchLineDictionary.Add(item, false);
        }

        SetCheckPoint(CurrentAction);

        this.gameObject.transform.position = CheckPointList[0].transform.position;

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
        // Example: points at x 0, 2, 4 and 8 with TouchMin at 0 give a width of 8. With
        // CurrentAction 2 and the object at x 5, the offset clamps to between 2 and 4, so 4 / 8 =
        // 0.5.
        SauceBar.fillAmount =
            (Mathf.Clamp(
                            (this.gameObject.transform.position.x - TouchMin.transform.position.x),
                            (CheckPointList[Mathf.Clamp((int)CurrentAction - 1, 0, CheckPointList.Count - 1)].transform.position.x - TouchMin.transform.position.x),
                            (CheckPointList[Mathf.Clamp((int)CurrentAction, 0, CheckPointList.Count - 1)].transform.position.x - TouchMin.transform.position.x)
                         )
             / TouchWidthRange);
    }

    private void OnMouseDown()
    {

        // While time is paused, presses are ignored.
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
            Vector3 posTarget = new Vector3(target.x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0.0f);

            this.gameObject.transform.position = posTarget;
        }
    }

    /// <summary>
    /// Stay fires on every physics step while the two overlap. The x test lets a point count only
    /// once the object reaches its x, and SetCheckPoint then hides it so it is not counted again.
    /// </summary>
    public void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "SqueezeCheckPoint")
        {
            //感應範圍
            if (this.gameObject.transform.position.x >= collision.gameObject.transform.position.x)
            {
                SequenceTouchLineDictionary[collision.gameObject] = true;
                CurrentAction += 1;
                SoundPlayer.PlaySFX(this.SoundEffectClip);
                SetCheckPoint(CurrentAction);

            }
        }
    }

    public void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.name == "MoveRange")
        {
            InRange = false;
            // This resets localPosition, so prePosition is relative to the parent.
            this.gameObject.transform.localPosition = prePosition;
        }
    }

    public void SetCheckPoint(float CheckPointNum)
    {
        for (int i = 0; i < CheckPointList.Count; i++)
        {
            CheckPointList[i].SetActive(false);
        }

        // A point is activated only while an index remains; otherwise the step finishes once
        // CurrentAction equals MaxAction.
        if (CheckPointNum < CheckPointList.Count)
        {
            CheckPointList[(int)CheckPointNum].SetActive(true);
        }
        else if (CurrentAction == MaxAction)
        {
            SendActionFinish();
        }
    }
    private void SendActionFinish()
    {
        IsFoodChangeNextStep = true;

        this.gameObject.SetActive(false);
    }

    #endregion

    public override void SettingActionStatusType()
    {
    }
    private void SendActionProcess(float currentAction, float maxAction)
    {
    }


}
