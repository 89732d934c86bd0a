/*
 * Moves the stand toward Target at 3.5 units per second until it is within 0.1 units, then stops
 * moving and fires the "Stand" animator trigger. It listens to MyRestaurantInnerManager's
 * ChangeModle event and destroys itself once the event reports a mode other than food mode.
 */
using UnityEngine;

public class AlertStand : MonoBehaviour
{
    MyRestaurantInnerManager MriCs;
    public bool CanMove;

    public Vector3 Target;
    public Animator StandAnimator;
    // Start is called before the first frame update
    public void Start()
    {
        CanMove = true;
        if (MyRestaurantInnerManager.instance != null)
        {
            MriCs = MyRestaurantInnerManager.instance;
            MriCs.ChangeModle += Get_MRI_Status;
        }
    }

    // Update is called once per frame
    public void Update()
    {
        if (CanMove)
        {
            MoveToDoor();
        }

        if (Distance() < 0.1f)
        {
            CanMove = false;
            StandAnimator.SetTrigger("Stand");
        }
    }

    public void MoveToDoor()
    {
        // Vector2.MoveTowards works only on x and y, so assigning the result back to the position
        // sets z to 0; Distance below likewise ignores z.
        transform.position = Vector2.MoveTowards(transform.position, Target, 3.5f * Time.deltaTime);
    }

    public float Distance()
    {
        Vector2 X = new Vector2(Target.x, Target.y);
        Vector2 Y = new Vector2(transform.position.x, this.transform.position.y);
        Vector2.Distance(X, Y);
        return Vector2.Distance(X, Y);
    }

    public void Get_MRI_Status(object senter, SwitchModle e)
    {
        if (!e.IsFoodModle)
        {
            if (MriCs != null)
            {
                // Unsubscribing before Destroy keeps the manager's event from calling into a
                // destroyed object.
                MriCs.ChangeModle -= Get_MRI_Status;
            }
            else
            {
                Debug.LogWarning(">>> 該場景中沒有找到MyRestaurantInnerManager.Cs");
            }
            Destroy(gameObject);
        }
    }
}
