/*
 * Moves a grass sprite along its local y at 4 units per second and pauses it for the player's
 * faint time when FaintDetector raises PlayerFaint. An unrotated object moves down; any other
 * rotation flips the sign, so a piece turned 180 degrees also moves down the screen. Starting 4
 * seconds after Start and then every second, it checks whether the grass has dropped to y -6.5,
 * and if so it unsubscribes and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GrassMove : MonoBehaviour
{
    private FaintDetector faintDetector;
    private Vector3 moveVec;
    private float rollSpeed = -4f;
    private float delayTime;

    private bool isStop;

    void Start()
    {
        isStop = false;
        delayTime = GameObject.Find("Player").GetComponent<PlayerOwnTimer>().faintTime;
        faintDetector = Camera.main.GetComponent<FaintDetector>();
        faintDetector.PlayerFaint += Get_PlayerFaint;
        InvokeRepeating("DestroyGrass", 4, 1);
    }

    void Update()
    {
        MoveGrass();
    }

    private void MoveGrass()
    {
        // This is a quaternion equality check, so only an unrotated object takes this branch.
        if (transform.rotation == Quaternion.AngleAxis(0f, Vector3.forward))
        {
            moveVec = new Vector3(0, rollSpeed * Time.deltaTime, 0);
            if (isStop)
            {
                moveVec = Vector3.zero;
            }
            transform.Translate(moveVec);
        }
        else
        {
            moveVec = new Vector3(0, -1 * rollSpeed * Time.deltaTime, 0);
            if (isStop)
            {
                moveVec = Vector3.zero;
            }
            transform.Translate(moveVec);
        }
    }

    public void Get_PlayerFaint(object sender, System.EventArgs e)
    {
        Debug.Log("接收到事件並且調整");
        StartCoroutine(StopGrassMove());
    }

    public IEnumerator StopGrassMove()
    {
        // A plain flag rather than a counter: if a second faint comes during a pause, whichever
        // coroutine ends first clears isStop.
        isStop = true;
        yield return new WaitForSeconds(delayTime);
        isStop = false;
    }

    private void DestroyGrass()
    {
        if (transform.position.y <= -6.5)
        {
            // Unsubscribing first keeps FaintDetector from holding and calling a handler on a
            // destroyed object.
            faintDetector.PlayerFaint -= Get_PlayerFaint;
            Destroy(gameObject);
        }
    }
}
