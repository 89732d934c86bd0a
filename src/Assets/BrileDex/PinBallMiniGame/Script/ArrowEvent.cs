/*
 * Changes the gravity scale of any collider tagged Ball while it is inside this trigger, and
 * animates the arrow flipping between its two directions. OnTriggerEnter2D saves the ball's
 * gravity scale in CurrentSpeed and replaces it, and OnTriggerExit2D puts the saved value back.
 * ChangeArrowDir runs the ChangeArrow coroutine, which swaps IsUpArrow, and IsUpArrow decides the
 * next replacement value.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class ArrowEvent : MonoBehaviour
{
    public bool IsUpArrow = false;
    private float FastSpeed = 5f;
    private float SlowSpeed = -1f;
    private float CurrentSpeed;
    private Coroutine changeArrowCoroutine;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D ColliderElement)
    {
        if (ColliderElement.tag.Equals("Ball"))
        {
            // Saved before it is overwritten, so that OnTriggerExit2D can restore the ball's own
            // value when it leaves.
            CurrentSpeed = ColliderElement.GetComponent<Rigidbody2D>().gravityScale;
            // An up arrow sets SlowSpeed (-1, a negative scale). A down arrow sets FastSpeed (5).
            if (IsUpArrow == true)
            {
                ColliderElement.GetComponent<Rigidbody2D>().gravityScale = SlowSpeed;
            }
            else
            {
                ColliderElement.GetComponent<Rigidbody2D>().gravityScale = FastSpeed;
            }
        }
    }

    void OnTriggerExit2D(Collider2D ColliderElement)
    {
        if (ColliderElement.tag.Equals("Ball"))
        {
            ColliderElement.GetComponent<Rigidbody2D>().gravityScale = CurrentSpeed;
        }
    }

    public void ChangeArrowDir()
    {
        // A running flip is stopped first so that two coroutines never write scale and rotation at
        // once. IsUpArrow flips only at the end, so the restart reads the same direction.
        if (changeArrowCoroutine != null)
            StopCoroutine(changeArrowCoroutine);
        changeArrowCoroutine = StartCoroutine(ChangeArrow());
    }

    IEnumerator ChangeArrow()
    {
        bool currentArrow = IsUpArrow;
        // An up arrow turns to 180 degrees and a down arrow to 0. The arrow stays at 1.5 scale
        // through both one-second waits.
        var targetRotation = currentArrow == true ?
            new Vector3(0, 0, 180f) : new Vector3(0, 0, 0);
        transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        yield return new WaitForSeconds(1f);
        transform.localRotation = Quaternion.Euler(targetRotation);
        yield return new WaitForSeconds(1f);
        gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        IsUpArrow = currentArrow == true ? false : true;
    }



}
