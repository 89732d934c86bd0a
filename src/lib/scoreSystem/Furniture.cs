/*
 * Plays interaction animations on a scene object and passes use requests on to UnityEvents wired
 * in the Inspector. Start fires ChangeSkin once. A mouse click, a direct call to Useing_Furniture,
 * or Get_Using all raise UseFurniture; Get_Using does so only when an NPC's position is closer
 * than UseDistance. The door and chair methods only set Animator triggers.
 */
using UnityEngine;
using UnityEngine.Events;     //使用 UnityEvent 需要

/// <summary>
/// 家具 :
/// 
/// 負責 遊戲場景上的家具表現是否有地方可以互動也就是家具的共通確認
/// </summary>

public class Furniture : MonoBehaviour
{
    #region 公開變數

    public bool IsUse;
    /// <summary>
    /// Compared with a strict less-than in Get_Using, so an NPC exactly this far away does not
    /// trigger use.
    /// </summary>
    public float UseDistance;

    public Animator animator;

    public UnityEventData EventData;

    #endregion

    #region Unity內建函數

    // Start is called before the first frame update
    public void Start() {

        // The null-conditional call skips an event that was never assigned.
        EventData.ChangeSkin?.Invoke();

    }

    //---------------------------------

    private void OnMouseDown() => EventData.UseFurniture?.Invoke();

    //---------------------------------

    public void Useing_Furniture() => EventData.UseFurniture?.Invoke();

    //---------------------------------

    public void UseDoor(){

        AnimatorStateInfo currAnimatiomState = animator.GetCurrentAnimatorStateInfo(0);

        // Fires Open unless the door clip is already past 60% of its normalized time; for example,
        // at normalizedTime 0.8 in Scene_Door_Open the trigger is not set again.
        if (!currAnimatiomState.IsName("Scene_Door_Open") || animator.GetCurrentAnimatorStateInfo(0).normalizedTime <= 0.6f)
            animator.SetTrigger("Open");

    }

    //---------------------------------

    public void UseChair(){
        animator.SetTrigger("Jump");
    }

    //---------------------------------
    public void UseChairExit()
    {
        animator.SetTrigger("Exit");
    }

    //---------------------------------

    public void Get_Using(object sender, NpcData e){

        //計算使用的家具角色點 與家具 的距離
        float runDistance = Vector3.Distance(transform.position, e.Position);

        //如果該角色 與 家具的距離 小於 家具使用距離就代表該角色可使用
        if (runDistance < UseDistance) Useing_Furniture();

    }

    #endregion

    #region 內部型別

    /// <summary>
    /// Serializable so both events show up and can be wired in the Inspector.
    /// </summary>
    [System.Serializable]
    public class UnityEventData {
        public UnityEvent UseFurniture;
        public UnityEvent ChangeSkin;
    }

    #endregion
}
