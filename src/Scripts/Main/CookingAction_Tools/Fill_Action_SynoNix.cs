/*
 * Runs a step-by-step filling task. Tapping this hint object plays the next piece in FillObjList
 * and hides the hint. When that piece's FillSelf finishes, the matching FillFinishObjList entry is
 * shown, CurrentAction goes up, and the next piece and the hint reappear. After the last piece,
 * IsFoodChangeNextStep is set. IsPlay blocks taps while a piece is moving.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class Fill_Action_SynoNix : Food_Action {

    [Serializable]
    public struct Set_Animator
    {
        [HideInInspector]
        public Animator Tip;

        public RuntimeAnimatorController Tip_Ctrl;
    }
    public Set_Animator settingAnimation;

    public GameObject TargetPos;
    [Tooltip("放置的食材")]
    public List<GameObject> FillObjList = new List<GameObject>();
    [Tooltip("完成的食材")]
    public List<GameObject> FillFinishObjList = new List<GameObject>();

    private bool IsPlay = true;

    // 初始化
    void Awake()
    {
        // The Animator is added at runtime and given the controller set in the inspector.
        settingAnimation.Tip = gameObject.AddComponent<Animator>();
        settingAnimation.Tip.runtimeAnimatorController = settingAnimation.Tip_Ctrl;
    }

	void Start ()
    {
        ActionType_ForTutorial = ActionType_Tutorial.ActionType_Fill;
        InitializeFill();
    }
    
    // 判定是否進行填充動畫
    void OnMouseDown()
    {
        if (Time.timeScale.Equals(0f)) { return; }

        // Taps count only when no piece is moving and pieces remain.
        if (CurrentAction < MaxAction && IsPlay == false)
        {
            IsPlay = true;
            FillObjList[(int)CurrentAction].GetComponent<FillSelf>().FillObjPlay();
            // Hiding this object also stops its mouse input, but OnFinish still runs because it is
            // called through the delegate.
            gameObject.SetActive(false);    // 提示消失
        }

    }

    /// <summary>
    /// 初始化填充動作的判定
    /// </summary>
    private void InitializeFill()
    {
        foreach (GameObject GO in FillObjList)
        {
            GO.SetActive(false);
            FillSelf fillSelf;
            // Pieces that have no FillSelf get one that uses the movement path instead of an
            // animator trigger.
            if (GO.GetComponent<FillSelf>() == null) {
                fillSelf = GO.AddComponent<FillSelf>();
                fillSelf.toolSetting.UseAnimation = false;
            }

            fillSelf = GO.GetComponent<FillSelf>();
            // Every piece reports back to the same OnFinish handler.
            fillSelf.OnFinish += OnFinish;
            fillSelf.TargetPos = TargetPos;
        }

        // Only the first piece starts out visible, so FillObjList must not be empty.
        FillObjList[0].SetActive(true);

        foreach (GameObject GO in FillFinishObjList)
        {
            GO.SetActive(false);
        }



        // MaxAction is replaced by the piece count, whatever was set before.
        MaxAction = FillObjList.Count;
        // Acts only when CurrentAction already equals MaxAction, which finishes the step at once.
        SendActionProcess(CurrentAction, MaxAction);

        // If the two lists differ in length, IsPlay stays true and taps never start a piece.
        if (FillFinishObjList.Count != MaxAction) { Debug.LogWarning(">>>數量不一致"); }
        else { IsPlay = false; }
    }

    private void OnFinish(GameObject fillself)
    {
        IsPlay = false;
        // The finished entry is shown before the increment. With 3 pieces, finishing the second
        // shows entry 1, raises CurrentAction to 2, and shows piece 2.
        FillFinishObjList[(int)CurrentAction].SetActive(true);

        CurrentAction++;
        if (CurrentAction < MaxAction)
        {
            FillObjList[(int)CurrentAction].SetActive(true);       // 這邊是新物件生成的位置
            gameObject.SetActive(true);    // 提示出現
        }
        else if (CurrentAction.Equals(MaxAction))
        {
            // 送出完成訊號
            SendActionFinish();
        }
    }

    /// <summary>
    /// 傳送過程 回傳給外部
    /// </summary>
    /// <param name="currentAction">當前的動作數</param>
    /// <param name="maxAction">最大的動作數</param>
    private void SendActionProcess(float currentAction, float maxAction)
    {
        if (currentAction == maxAction)
        {
            IsFoodChangeNextStep = true;
            gameObject.SetActive(false);      // 提示消失
        }
    }

    /// <summary>
    /// 回傳完成的情況
    /// </summary>
    private void SendActionFinish()
    {
        //檢測成功 所以回傳值給食材處理判斷過程
        IsFoodChangeNextStep = true;
    }

    public override void SettingActionStatusType()
    {
    }
}
