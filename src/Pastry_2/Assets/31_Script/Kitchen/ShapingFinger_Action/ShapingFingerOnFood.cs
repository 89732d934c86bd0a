/*
 * Forwards presses on the food body to the parent's ShapingFinger_Action.ChangeState, and releases
 * or pointer exits to DetectChangeAnotherOne. All input is ignored while Time.timeScale is 0.
 */
using UnityEngine;

public class ShapingFingerOnFood : MonoBehaviour {

    ShapingFinger_Action shapingAction;
    // Use this for initialization
    void Start () {
        shapingAction = transform.parent.GetComponent<ShapingFinger_Action>();
	}
    private void OnMouseDown()
    {
        if (Time.timeScale.Equals(0)) return;
        shapingAction.ChangeState();
    }

    private void OnMouseUp()
    {
        if (Time.timeScale.Equals(0)) return;
        shapingAction.DetectChangeAnotherOne();
    }

    private void OnMouseExit()
    {
        if (Time.timeScale.Equals(0)) return;
        shapingAction.DetectChangeAnotherOne();
    }
}
