/*
 * Toggles an animated element between two states on a timer, using one Animator through the
 * IsChanged flag and the PlaySpeed parameter.
 */
using UnityEngine;

public class ChangingButton : MonoBehaviour
{
    Animator animator;
    public bool IsDefaultVisible = true;
    // Use this for initialization

    void Awake()
    {
        animator = GetComponent<Animator>();
        if (IsDefaultVisible)
        {
            animator.SetBool("IsChanged", true);
        }
        else
        {
            animator.SetBool("IsChanged", false);
        }
    }

    void Start()
    {
        // The first toggle comes after 3 seconds. The repeat interval is drawn only once here,
        // between 5 and 8 seconds, and then stays fixed for this object.
        InvokeRepeating("VisbilityHandle", 3, Random.Range(5f, 8f));
    }

    // Update is called once per frame
    void Update()
    {
    }

    void VisbilityHandle()
    {
        animator.applyRootMotion = false;
        if (IsDefaultVisible)
        {
            // Both branches set IsChanged true and differ only in the sign of PlaySpeed. The state
            // plays backwards at -1.5 when leaving visible and forwards at 1.5 otherwise.
            animator.SetFloat("PlaySpeed", -1.5f);
            animator.SetBool("IsChanged", true);
        }
        else
        {
            animator.SetFloat("PlaySpeed", 1.5f);
            animator.SetBool("IsChanged", true);
        }
        IsDefaultVisible = IsDefaultVisible == true ? false : true;
    }
}
