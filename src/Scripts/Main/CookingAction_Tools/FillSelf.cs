/*
 * Moves an ingredient piece into place when FillObjPlay is called. If UseAnimation is set, it only
 * fires an Animator trigger. Otherwise it uses an EasingFunc bounce when that component is
 * present, or a SmoothDamp coroutine when it is not. Both non-animator paths hide the object and
 * then call OnFinish with the parent object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FillSelf : MonoBehaviour {

    [System.Serializable]
    public struct ToolSetting
    {
        public bool UseAnimation;
    }
    public ToolSetting toolSetting;
    

    private GameObject FillObj;
    [HideInInspector]
    public GameObject TargetPos;

    // easing私貨成分
    Vector3 tempVaule;
    float Duration = 1f;

    private Animator FillAnimator;
    public delegate void VoidDelegate(GameObject fillself);
    public VoidDelegate OnFinish;

    void Start ()
    {
        FillObj = gameObject;
        FillAnimator = FillObj.GetComponent<Animator>();
        if (gameObject.GetComponent<EasingFunc>() != null)
        {
            // The wait time of the easing path comes from the EasingFunc when one is attached, and
            // is 1 second otherwise.
            Duration = gameObject.GetComponent<EasingFunc>().duration;
        }


    }

    public void FillObjPlay()
    {
        if (!toolSetting.UseAnimation)
        {
            // The animator is turned off so it cannot override the position set in code.
            if (FillAnimator != null)
                FillAnimator.enabled = false;

            if (gameObject.GetComponent<EasingFunc>() == null)
            {
                StartCoroutine(RunAnimation());
            }
            else
            {
                StartCoroutine(RunEasingFunAnimation());
            }
        }
        else
        {
            // This path fires only the trigger and does not call OnFinish here.
            FillAnimator.SetTrigger("StartAni");     // 自製 
        }
       
    }

    IEnumerator RunAnimation()
    {
        float Distance = Vector3.Distance(gameObject.transform.localPosition, TargetPos.transform.localPosition);

        // Distance is measured before each move, so the loop ends on the frame after the piece
        // comes within 0.02 units.
        while (Distance > 0.02f)
        {
            Distance = Vector3.Distance(gameObject.transform.localPosition, TargetPos.transform.localPosition);

            // A smoothing time of 0.1 seconds, using local positions, so both objects should share
            // a parent space for this to converge.
            gameObject.transform.localPosition = Vector3.SmoothDamp(gameObject.transform.localPosition, TargetPos.transform.localPosition, ref tempVaule, 0.1f);
            yield return null;
        }
        gameObject.SetActive(false);
        FillObjFinish();
    }

    IEnumerator RunEasingFunAnimation()
    {
        EasingFunc ObjEasing = gameObject.GetComponent<EasingFunc>();
        ObjEasing.Init(TargetPos.transform.position, Duration, EasingOption.Bounce);
        ObjEasing.DoDown();
        // Waits out the easing delay plus its duration in scaled time before finishing.
        yield return new WaitForSeconds(ObjEasing.duration + ObjEasing.delay);

        FillObjFinish();
    }

    private void FillObjFinish()
    {
        this.gameObject.SetActive(false);
        // OnFinish receives the parent object, not this piece, so the piece must have a parent and
        // a subscriber.
        OnFinish(this.gameObject.transform.parent.gameObject);
    }


}
