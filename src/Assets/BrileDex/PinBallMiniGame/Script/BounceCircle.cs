using UnityEngine;

public class BounceCircle : MonoBehaviour
{
    Animator animator;
    // Use this for initialization
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Any collider starts the bounce and sound, not only the ball. Exit clears "IsBouncing" again.
    /// </summary>
    void OnCollisionEnter2D(Collision2D Element)
    {
        animator.SetBool("IsBouncing", true);
        GetComponent<AudioSource>().Play();

    }

    void OnCollisionExit2D(Collision2D Element)
    {
        animator.SetBool("IsBouncing", false);

    }
}
