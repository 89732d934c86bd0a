/*
 * A food item moves through an ordered array of step GameObjects. Changes to its step, action and
 * table type are pushed to IFoodStepStatus watchers through three custom events. FoodStep is
 * created in Awake and seeded in Start from the inspector's CurrentStep and the step count.
 * GoToNextStep swaps the active step object and raises the step event. StartDelayChange does the
 * same after a scaled-time delay and sets hasChangeStep while that delay is pending.
 */
using System;
using UnityEngine;
using System.Collections;
/// <summary>
/// Food類別
/// 包含了Food的設定與功能
/// </summary>
public class Food : MonoBehaviour
{
    public FoodStepChangeEventArgs FoodStep;
    public FoodActionChangeEventArgs FoodAction;
    public int Num;
    /// <summary>
    /// These are the private backing delegates for the events below. Outside code can only add or
    /// remove handlers; only this class's methods raise them.
    /// </summary>
    private EventHandler<FoodStepChangeEventArgs> OnFoodStepChange;
    private EventHandler<FoodActionChangeEventArgs> OnFoodActionChange;
    private EventHandler<FoodStepChangeEventArgs> OnFoodTableTypeChange;
    public bool hasChangeStep;
    public bool IsFoodChangeNextStep;
    [Tooltip("表示食物的編號，用於客人結帳正確比對")]
    public int FoodType;
    
    // 事件接受者呼叫方法。
    public event EventHandler<FoodStepChangeEventArgs> OnStepChange
    {
        add
        {
            // Delegate.Combine with a null field returns just value, so the first subscriber needs
            // no setup. Adding the same handler twice makes it run twice.
            OnFoodStepChange = (EventHandler<FoodStepChangeEventArgs>)Delegate.Combine(OnFoodStepChange, value);
        }
        remove
        {
            OnFoodStepChange = (EventHandler<FoodStepChangeEventArgs>)Delegate.Remove(OnFoodStepChange, value);
        }
    }
    public event EventHandler<FoodActionChangeEventArgs> OnActionChange
    {
        add
        {
            OnFoodActionChange = (EventHandler<FoodActionChangeEventArgs>)Delegate.Combine(OnFoodActionChange, value);
        }
        remove
        {
            OnFoodActionChange = (EventHandler<FoodActionChangeEventArgs>)Delegate.Remove(OnFoodActionChange, value);
        }
    }
    public event EventHandler<FoodStepChangeEventArgs> OnTableTypeChange
    {
        add
        {
            OnFoodTableTypeChange = (EventHandler<FoodStepChangeEventArgs>)Delegate.Combine(OnFoodTableTypeChange, value);
        }
        remove
        {
            OnFoodTableTypeChange = (EventHandler<FoodStepChangeEventArgs>)Delegate.Remove(OnFoodTableTypeChange, value);
        }
    }
    [Tooltip("當前步驟)")]//認識Tooltip
    public float CurrentStep;
    [HideInInspector]
    public float MaxStep;
    [Tooltip("將此食物底下所有的Step物件放入")]
    public GameObject[] steps;
    [HideInInspector]
    public Sprite Food_Sprite;
    [HideInInspector]
    public GameObject Food_Prefab;
    public int InitType;
    
    /// <summary>
    /// Awake
    /// </summary>
    void Awake()
    {
        FoodStep = new FoodStepChangeEventArgs();
        FoodAction = new FoodActionChangeEventArgs();
    }
    /// <summary>
    /// Start
    /// </summary>
    void Start()
    {
        FoodStep.CurrentStep = CurrentStep;
        Num = CookingManager.KitchenNum;
        // MaxStep is the last valid index, so 4 step objects give a MaxStep of 3.
        FoodStep.MaxStep = steps.Length - 1;        
    }
    /// <summary>
    /// 事件Invoke => 觸發事件
    /// </summary>
    /// <param name="TempEventArgs">參數</param>
    public void OnStepChangeEvent(FoodStepChangeEventArgs TempEventArgs)
    {        
        //觸發事件是否為null
        if (OnFoodStepChange != null)
        {            
            // The passed args replace FoodStep, and CurrentStep and MaxStep are mirrored into the
            // public fields. With no subscribers, nothing is copied at all.
            FoodStep = TempEventArgs;
            CurrentStep = FoodStep.CurrentStep;
            MaxStep = FoodStep.MaxStep;
            OnFoodStepChange(this, TempEventArgs);
        }
    }
    /// <summary>
    /// 事件Invoke => 觸發事件
    /// </summary>
    /// <param name="TempEventArgs">參數</param>
    public void OnActionChangeEvent(FoodActionChangeEventArgs TempEventArgs)
    {
        //觸發事件是否為null
        if (OnFoodActionChange != null)
        {            
            FoodAction = TempEventArgs;
            OnFoodActionChange(this, TempEventArgs);
        }
    }
    public void OnTableTypeChangeEvent(FoodStepChangeEventArgs TempEventArgs)
    {
        //觸發事件是否為null
        if (OnFoodTableTypeChange != null)
        {            
            // Only TableType is copied into the stored FoodStep; the other fields of the args are
            // not stored.
            FoodStep.TableType = TempEventArgs.TableType;            
            OnFoodTableTypeChange(this, TempEventArgs);
        }
    }
    /// <summary>
    /// (爐子或砧板)加入要監聽的對象，並將對象的實作方法合併到對應的委派事件
    /// (爐子或砧板)調整使用者按鈕的圖片與動畫
    /// </summary>
    /// <param name="IFoodStepStatus">爐子或砧板的實作類別</param>
    public void AddFoodStepStatusWatcher(IFoodStepStatus IFoodStepStatus)
    {
        // Calling this twice with the same watcher subscribes its handlers twice.
        OnTableTypeChange += IFoodStepStatus.OnTableTypeChangeEvent;
        OnStepChange += IFoodStepStatus.OnStepChangeEvent;
        OnActionChange += IFoodStepStatus.OnActionChangeEvent;
        IFoodStepStatus.SetFoodBtnImage(FoodStep.FoodActionStatus);
        IFoodStepStatus.SetFoodBtnActionAni(FoodStep.FoodActionStatus);
        // This raises the table-type event for every current subscriber, not only the new one,
        // passing the stored FoodStep.
        OnFoodTableTypeChange(this, FoodStep);
    }
    /// <summary>
    /// 開始進行食物的下一階段
    /// </summary>
    public void GoToNextStep()
    {
        // Trace with 3 steps at indices 0–2: from CurrentStep 1, step 1 hides, step 2 shows and
        // CurrentStep becomes 2. The next call takes the else branch, which sets CurrentStep to 3,
        // past MaxStep, and toggles no object.
        if (FoodStep.CurrentStep < steps.Length - 1)
        {
            // The float step is truncated by the cast to index the array.
            steps[(int)FoodStep.CurrentStep].SetActive(false);
            FoodStep.CurrentStep += 1;
            steps[(int)FoodStep.CurrentStep].SetActive(true);
            OnStepChangeEvent(FoodStep);
            // hasChangeStep is cleared only in this branch; in the else branch a true value from
            // StartDelayChange stays set.
            hasChangeStep = false;
        }
        else
        {            
            FoodStep.CurrentStep += 1;
            OnStepChangeEvent(FoodStep);            
        }
    }
    /// <summary>
    /// 計時延時進行下一個階段
    /// </summary>
    /// <param name="delay"></param>
    /// <returns></returns>
    private IEnumerator DelayChange(float delay)
    {
        // WaitForSeconds uses scaled time, so changing Time.timeScale stretches this delay, unlike
        // the real-time countdown in CardManager.
        yield return new WaitForSeconds(delay);
        GoToNextStep();
    }
    /// <summary>
    /// 計時開始
    /// </summary>
    /// <param name="delay"></param>
    public void StartDelayChange(float delay)
    {
        // Each call starts its own coroutine, so two calls before the delay ends advance the food
        // two steps.
        hasChangeStep = true;
        StartCoroutine(DelayChange(delay));
    }
}
