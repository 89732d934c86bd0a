/*
 * Drives the UI of a food's step button through the IFoodStepStatus handlers. Step events fill the
 * green ring and both side images toward Current/Max. When Current is over Max, they switch to a
 * red ring filled by elapsed time instead. Action events fill a mask toward 1 minus the action
 * ratio and pick a Finish, Start or Normal trigger for the side animators. Table events show one
 * table from an array. The fill changes run in coroutines, and the temp fields keep their values
 * between runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class FoodStepButton : MonoBehaviour, IFoodStepStatus {

    public Set_Food_Btn SetButton;
    public Frame_Circle FrameImage;
    public Table_Type TableType;
    [Tooltip("用於紀錄 Current Step")]
    public float CurrentStep = 0;

    float MaxStep;
    [HideInInspector, Range(0, 1)]
    public float CurrentFill = 0;
    [HideInInspector, Range(0, 1)]
    public float StepFill = 0;

    /// <summary>
    /// Shared coroutine state: tempFill is used by both Set_MaxStep overloads and keeps its last
    /// value, so a new run whose target equals it does nothing.
    /// </summary>
    float tempfloat, tempFill, temp2Fill;

    void Start()
    {
        // The side animators sit on the parents of the side images, and the action handler needs
        // both of them.
        SetButton.FoodBtn_L_Animator = SetButton.FoodBtn_L.transform.parent.GetComponent<Animator>();
        SetButton.FoodBtn_R_Animator = SetButton.FoodBtn_R.transform.parent.GetComponent<Animator>();
    }

    public IEnumerator Set_MaxStep(float Current, float Max)
    {
        SetButton.MaxStep_image.sprite = FrameImage.Circle_Greed;

        CurrentStep = Current;
        MaxStep = Max;

        // When Current is over Max, StepFill keeps its previous value.
        if (Current <= Max) StepFill = Current / Max;

        // MoveTowards lands exactly on its target once within 0.01, so the loop ends. Going from 0
        // to 1 takes 100 steps of 0.02 seconds, about 2 seconds.
        while (tempFill != StepFill)
        {
            tempFill = Mathf.MoveTowards(SetButton.MaxStep_image.fillAmount, StepFill, 0.01f);
            SetButton.MaxStep_image.fillAmount = tempFill;
            SetButton.FoodBtn_L.fillAmount = tempFill;
            SetButton.FoodBtn_R.fillAmount = tempFill;

            yield return new WaitForSeconds(0.02f);
        }

    }

    public IEnumerator Set_MaxStep(float MaxWaitTime)
    {

        SetButton.MaxStep_image.sprite = FrameImage.Circle_Red;

        // MaxWaitTime is compared with Time.time, so it is an absolute game time, not a duration.
        // At Time.time 30 and MaxWaitTime 60 the ring is half filled.
        while(Time.time <= MaxWaitTime)
        {
            Debug.Log(">>> NowTime" + Time.time);
            StepFill = Time.time / MaxWaitTime;

            tempFill = Mathf.MoveTowards(SetButton.MaxStep_image.fillAmount, StepFill, 0.01f);
            SetButton.MaxStep_image.fillAmount = tempFill;

            yield return null;
        }
        Debug.Log(">>> 食物保鮮時間已經超過了");
    }

    public IEnumerator Set_Action(float Current, float Max)
    {
        // When Current is over Max, CurrentFill keeps its previous value.
        if (Current <= Max)  CurrentFill = Current / Max;
        float Reverse = 0f;

        // A fill amount never equals -1, so the loop runs at least once.
        temp2Fill = -1;
        while (temp2Fill != Reverse)
        {
            // Reverse fill: 3 of 4 actions gives a mask fill of 0.25, approached by 0.05 each
            // frame.
            Reverse = 1 - CurrentFill;   // 製作反逼的效果

            temp2Fill = Mathf.MoveTowards(SetButton.MaskAction_image.fillAmount, Reverse, 0.05f);
            SetButton.MaskAction_image.fillAmount = temp2Fill;

            if (temp2Fill == 0f) { }

            yield return null;
        }
    }

    #region 來自 Interface 的介面
    /// <summary>
    /// 來自 interface IFoodStepStatus -> StatusChangeEvent 的事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void OnStepChangeEvent(System.Object sender, FoodStepChangeEventArgs e)
    {
        if (e.CurrentStep <= e.MaxStep)
        {
            // Normal progress while the step is within range, and the overtime ring once
            // CurrentStep passes MaxStep.
            StartCoroutine(Set_MaxStep(e.CurrentStep, e.MaxStep));
        }
        else {
            StartCoroutine(Set_MaxStep(e.FoodOverTime));
        }
        SetFoodBtnImage(e.FoodActionStatus);
        SetFoodBtnActionAni(e.FoodActionStatus);

        // 重置動畫
        if (SetButton.FoodBtn_L_Animator != null && SetButton.FoodBtn_R_Animator != null)
        {
            SetButton.FoodBtn_L_Animator.SetTrigger("Normal");
            SetButton.FoodBtn_R_Animator.SetTrigger("Normal");
        }
    }

    /// <summary>
    /// 來自 interface IFoodStepStatus -> ActionChangeEvent 的事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void OnActionChangeEvent(System.Object sender, FoodActionChangeEventArgs e) {
        // Action changes are ignored unless both side animators were found in Start.
        if (SetButton.FoodBtn_L_Animator != null && SetButton.FoodBtn_R_Animator != null)
        {
            StartCoroutine(Set_Action(e.CurrentAction, e.MaxAction));

            // The threshold is strict: 9 of 10 gives Finish, exactly 0.8 gives Start, and 0 gives
            // Normal.
            float empose = e.CurrentAction / e.MaxAction;
            if (empose > 0.8f )
            {
                SetButton.FoodBtn_L_Animator.SetTrigger("Finish");
                SetButton.FoodBtn_R_Animator.SetTrigger("Finish");
            }
            else if(empose > 0)
            {
                SetButton.FoodBtn_L_Animator.SetTrigger("Start");
                SetButton.FoodBtn_R_Animator.SetTrigger("Start");
            }
            else
            {
                SetButton.FoodBtn_L_Animator.SetTrigger("Normal");
                SetButton.FoodBtn_R_Animator.SetTrigger("Normal");
            }
        }

    }

    /// <summary>
    /// 來自 interface IFoodStepStatus -> TableTypeChangeEvent 的事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void OnTableTypeChangeEvent(System.Object sender, FoodStepChangeEventArgs e)
    {
        // The table whose index equals the TableType value is turned on and all others are turned
        // off; an index out of range turns them all off.
        for (int i = 0; i < TableType.Tables.Length; i++)
        {
            if (i.Equals((int)e.TableType))
            {
                // 設定主打開
                TableType.Tables[i].SetActive(true);
            }
            else {
                // 設定主關閉
                TableType.Tables[i].SetActive(false);
            }
        }
    }
    #endregion 
    #region 按鈕影行的接口
    public void SetFoodBtnImage(FoodActionStatus FoodActionStatus)
    {
        Set_Button(FoodActionStatus.Action_Sprite);

    }

    public void SetFoodBtnActionAni(FoodActionStatus FoodActionStatus) {
        Set_ButtonAction(FoodActionStatus.ActionButtonAnimationObj, FoodActionStatus.IsFoodActionComplete);
    }
    #endregion
    #region 步驟相關

    private void Set_Button(Sprite FoodImage)
    {
        SetButton.Action_Image.sprite = FoodImage;
        // Every sprite change also fires the Highlighted trigger on this object's Animator.
        ButtonStatusAnime(1);
    }

    private void Set_ButtonAction(GameObject actionButtonAnimationObj, bool isFoodActionComplete) {
        // While the action is incomplete, each call adds another clone of the animation object;
        // once the action is complete, children tagged CookingButton are removed.
        if (!isFoodActionComplete && actionButtonAnimationObj != null)
        {
            GameObject clone;
            // It is spawned at world (0,0) and parented with worldPositionStays false, so it ends
            // up at the parent's local origin.
            clone = Instantiate(actionButtonAnimationObj, new Vector2(0, 0), Quaternion.identity) as GameObject;
            clone.transform.SetParent(SetButton.Action_Image.transform, false);
        }
        else if (isFoodActionComplete) {
            for (int i = 0; i < SetButton.Action_Image.transform.childCount; i++)
            {
                if (SetButton.Action_Image.transform.GetChild(i).gameObject.tag == "CookingButton")
                    Destroy(SetButton.Action_Image.transform.GetChild(i).gameObject);
            }
        }
    }

    /// <summary>
    /// 在原先Fooody 版本 - 食物板塊的動畫控制
    /// </summary>
    /// <param name="tempGo"></param>
    /// <param name="tempBool"></param>
    void FoodObjectClick(GameObject tempGo, bool tempBool)
    {
        if (tempGo != null)
            tempGo.SetActive(tempBool);
        else
            Debug.LogWarning(">>> 陣列[" + CurrentStep + "]空物件注意");
    }
    #endregion
    /// <summary>
    /// 動畫控制狀態
    /// 0 = NORMAL , 1 = HIGHLIGHTED , 2 = PRESSED , 3 = DISABLED
    /// </summary>
    /// <param name="i"></param>
    public void ButtonStatusAnime(int i)
    {
        // Requires an Animator on this object; only 0 and 1 fire triggers.
        Animator anima = this.gameObject.GetComponent<Animator>();
        switch (i)
        {
            case 0: anima.SetTrigger("Normal"); break;
            case 1: anima.SetTrigger("Highlighted"); break;
            case 2: Debug.LogWarning(">>> " + this.gameObject.name + " : Pressed 未增加動畫"); break;
            case 3: Debug.LogWarning(">>> " + this.gameObject.name + " : Disabled 未增加動畫"); break;
            default: Debug.LogWarning(">>> " + this.gameObject.name + " " + i + " : 例外的參數"); break;
        }

    }


    [System.Serializable]
    public struct Frame_Circle {

        public Sprite Circle_White;
        /// <summary>
        /// Circle_Greed marks normal step progress and Circle_Red marks overtime.
        /// </summary>
        public Sprite Circle_Greed;
        public Sprite Circle_Red;
        public Sprite Circle_Yellow;

    }

    [System.Serializable]
    public struct Set_Food_Btn {

        public Button FoodBtn;
        public Image FoodBtn_L, FoodBtn_R;
        [HideInInspector]
        public Animator FoodBtn_L_Animator, FoodBtn_R_Animator;

        public Image Action_Image;
        /// <summary>
        /// MaskAction_image shows reverse action progress and MaxStep_image shows step progress.
        /// </summary>
        public Image MaskAction_image;
        public Image MaxStep_image;
    }

    [System.Serializable]
    public struct Table_Type {

        /// <summary>
        /// Only the entry whose index matches the table type stays active.
        /// </summary>
        public GameObject[] Tables;

    }
}
