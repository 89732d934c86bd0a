/*
 * A click relay on a child of a Roast_Action object. Start fetches the parent's Roast_Action. Each
 * click while unpaused runs the same sequence as StartTimer: the first click starts roasting, and
 * a click after the timer is full finishes it.
 */
using UnityEngine;

public class RoastOnFood : MonoBehaviour
{
    GameObject roaster;
    public Roast_Action roast_Action;
    // Start is called before the first frame update
    void Start()
    {
        roaster = this.transform.parent.gameObject;
        roast_Action = roaster.GetComponent<Roast_Action>();
    }

    private void OnMouseDown()
    {
        if (Time.timeScale == 0)
            return;
        roast_Action.StartRoastTimer();
        roast_Action.TurnOnStartAnim();
        roast_Action.StartReportTimer();
        if (roast_Action.lockPoint != null)
        {
            roast_Action.DestroyLockPoint();
        }
        if (roast_Action.GetTimer() >= roast_Action.MaxAction)
        {
            roast_Action.TurnOnEndAnim();
            roast_Action.DestroyLockPoint();
        }
    }
}
