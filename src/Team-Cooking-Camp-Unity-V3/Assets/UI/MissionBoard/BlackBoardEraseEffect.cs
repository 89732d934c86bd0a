/*
 * Animator state behaviour: entering the state only logs, and leaving it finds the active object
 * tagged CookingMenuErase and hides it.
 */
using UnityEngine;

public class BlackBoardEraseEffect : StateMachineBehaviour
{
    GameObject eraser;
    GameObject eraseEffect;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Debug.Log("START ANIM");
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        eraser = GameObject.FindGameObjectWithTag("CookingMenuErase");
        eraser.SetActive(false);
    }
}
