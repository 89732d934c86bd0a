/*
 * Walks the Assistant object back and forth between TargetLeft and TargetRight at 2.3 units per
 * second. Each time it comes within 0.1 units of its target it swaps targets. The walk direction
 * and the scene side (world x at or above 0) go into animator parameters every frame. Walking
 * pauses while CanWalk is false, and the two public setter methods switch that flag. When
 * MyRestaurantInnerManager reports food mode it plays the "Throw" animation. InstantiateBoard
 * spawns the AlertStand prefab from Resources at the assistant's position.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

public class AssistantSimple : MonoBehaviour
{
    public Animator CurrentAnimator;
    private bool isRight = false;
    /// <summary>
    /// The setter writes the "IsRight" animator bool on every set, so CurrentAnimator must be
    /// assigned before Start runs.
    /// </summary>
    public bool IsRight
    {
        get { return isRight; }
        set { isRight = value;
            CurrentAnimator.SetBool("IsRight",isRight);
            }
    }
    private bool walkRight = false;
    /// <summary>
    /// Setting true sets "WalkRight" and fires the "Right" trigger, and setting false clears it and
    /// fires "Left". SwitchDirection sets it on each target swap.
    /// </summary>
    public bool WalkRight
    {
        get { return walkRight; }
        set { walkRight = value;
            if (walkRight)
            {
                CurrentAnimator.SetBool("WalkRight",true);
                CurrentAnimator.SetTrigger("Right");
            }
            else
            {
                CurrentAnimator.SetBool("WalkRight", false);
                CurrentAnimator.SetTrigger("Left");
            } }
    }
    public bool CanWalk;

    public GameObject Assistant;

    public Vector2 TargetLeft;
    public Vector2 TargetRight;
    public Vector2 LastTarget;
    public Vector2 CurrentTarget;
    // Start is called before the first frame update

    public void Start()
    {
        CanWalk = true;
        CurrentTarget = TargetLeft;
        WalkRight = false;
        IsRight = true;
        // MyRestaurantInnerManager.instance is dereferenced here without a null check, so it must
        // already exist.
        MyRestaurantInnerManager.instance.ChangeModle += Get_MRI_Status;
    }

    // Update is called once per frame
    public void Update()
    {
        if (CanWalk)
        {
            WalkToTarget();
        }
        SwitchDirection();
        DetectDirection();
    }

    public void WalkToTarget()
    {     
        Assistant.transform.position = Vector2.MoveTowards(Assistant.transform.position, CurrentTarget, 2.3F * Time.deltaTime);
    }

    public void SwitchDirection()
    {
        Vector2 NowPos = new Vector2(Assistant.transform.position.x, Assistant.transform.position.y);

        if (Vector2.Distance(NowPos,new Vector2(CurrentTarget.x, CurrentTarget.y)) < 0.1F)
        {
            // An exact Vector2 comparison works because CurrentTarget is only ever assigned a copy
            // of TargetLeft or TargetRight.
            if (CurrentTarget.Equals(TargetLeft))
            {
                CurrentTarget = TargetRight;
                LastTarget = TargetLeft;
                WalkRight = true;
            }
            else
            {
                CurrentTarget = TargetLeft;
                LastTarget = TargetRight;
                WalkRight = false;
            }
        }
    }

    public void DetectDirection()
    {
        // Uses world x, so an assistant standing exactly at x = 0 counts as the right side.
        if (Assistant.transform.position.x>=0)
        {
            IsRight = true;
        }
        else
        {
            IsRight = false;
        }
    }

    public void ThrowStand()
    {
        CurrentAnimator.SetTrigger("Throw");
    }

    public void InstantiateBoard()
    {
        GameObject temp= Instantiate(Resources.Load("MyRestaurant/Prefab/Assistant/AlertStand")
            , Assistant.transform.position, Quaternion.identity) as GameObject;
    }

    public void SetCanWalkBool_False()
    {
        CanWalk = false;
    }

    public void SetCanWalkBool_True()
    {
        CanWalk = true;
    }

    #region 事件
    public void Get_MRI_Status(object sender, SwitchModle e)
    {
        if (e.IsFoodModle)
        {
            if (MyRestaurantInnerManager.instance != null)
            {
                ThrowStand();
            }
            else
            {
                Debug.LogWarning(">>> 該場景中沒有找到MyRestaurantInnerManager.Cs");
            }
        }
    }
}
#endregion
