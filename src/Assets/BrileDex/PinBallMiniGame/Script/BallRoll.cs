/*
 * Plays the firing animation and this object's sound when it collides with an object tagged
 * Penguin. ShootBall sets its Rigidbody2D gravity scale to 2.
 */
using UnityEngine;

public class BallRoll : MonoBehaviour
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

    void OnCollisionEnter2D(Collision2D Element)
    {
        if (Element.gameObject.tag.Equals("Penguin"))
        {
            Fire();
            gameObject.GetComponent<AudioSource>().Play();
        }

    }

    void OnCollisionExit2D(Collision2D Element)
    {

    }

    void Fire()
    {
        animator.SetBool("IsFired", true);
    }

    /// <summary>
    /// Clears the IsFired flag that Fire sets.
    /// </summary>
    void StopFire()
    {
        animator.SetBool("IsFired", false);

    }

    void ShootBall()
    {
        gameObject.GetComponent<Rigidbody2D>().gravityScale = 2;
    }
}
