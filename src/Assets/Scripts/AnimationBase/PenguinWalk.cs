using Assets.Scripts.PinBall;
using System;
using UnityEngine;

public class PenguinWalk : MonoBehaviour
{
    private Animator animator;

    #region User Defined Event
    public delegate void CustomizationMethodWhenCollision(GameObject CurrentGameObject);
    #endregion

    #region Element Member
    /// <summary>
    /// Control the walk speed
    /// </summary>
    float speed = 0.03f;
    #endregion

    #region Control Member
    /// <summary>
    /// Record collision time between penguin and ball
    /// </summary>
    private int CurrentCollisionTimes;

    /// <summary>
    /// Set wow animation play times when collision
    /// </summary>
    private const int MaxCollisionTimes = 3;
    #endregion
    #region Element State
    /// <summary>
    /// Check whther Penguin is Sit
    /// </summary>
    public bool IsSitDown;

    bool EnableWalkDown = true;

    /// <summary>
    /// Eanble check walk direction
    /// </summary>
    bool IsWalkDown = true;
    #endregion

    public CustomizationMethodWhenCollision UserDefinedCollisionMethod = null;

    private void Awake()
    {
        animator = GetComponent<Animator>();
    }

    private void Start()
    {
        InvokeRepeating(nameof(ArrangePenguinRotation), 1f, 2f);
    }

    private void FixedUpdate()
    {
        if (EnableWalkDown)
        {
            ChangeWalkDirection();
        }

        MonitorWalkOverBaseLine();
    }

    private void OnCollisionEnter2D(Collision2D Element)
    {
        if (IsSitDown && "Ball".Equals(Element.gameObject.tag))
        {
            // The counter starts at 0 and rises once per Ball hit while sitting, so hits one to
            // three only count and the fourth triggers wow. It then stays at 3, so every later hit
            // triggers again.
            if (CurrentCollisionTimes == MaxCollisionTimes)
            {
                #region Set Speed
                // WalkBack adds a body with zero gravity; raising it here lets the penguin fall
                // once walking stops.
                if (gameObject.GetComponent<Rigidbody2D>() != null)
                {
                    gameObject.GetComponent<Rigidbody2D>().gravityScale = 2f;
                }
                #endregion

                EnableWalkDown = false;

                animator.SetBool("IsBack", false);
                animator.SetBool("IsWow", true);

                if (UserDefinedCollisionMethod != null)
                {
                    UserDefinedCollisionMethod(gameObject);
                }
            }
            else
            {
                this.CurrentCollisionTimes++;
            }
        }
    }

    #region Walk Direction Control Methods
    /// <summary>
    /// Normal stage penguins can move down
    /// </summary>
    void Walk()
    {
        transform.Translate(Vector3.down * speed);
    }

    /// <summary>
    /// If Penguin walk at the upper winning line, Penguin will jump
    /// </summary>
    void MonitorWalkOverBaseLine()
    {
        // Runs every fixed step, even after walking stops.
        if (transform.position.y < PinballGlobal.FireBallDeadLineToTop)
        {
            animator.SetBool("IsJump", true);
        }
    }

    void PenguinSit()
    {
        #region Set Sit State
        IsSitDown = true;
        #endregion
    }

    void ChangeWalkDirection()
    {
        if (IsWalkDown)
        {
            // Translate uses local space and is not scaled by time: 0.03 per fixed step is 1.5
            // units per second at a 0.02 s step, and 2.5 after sweating.
            transform.Translate(Vector3.down * speed);
        }
        else
        {
            transform.Translate(Vector3.up * speed);
        }
    }

    void WalkBack()
    {
        animator.SetBool("IsBack", true);
        IsWalkDown = false;

        if (gameObject.GetComponent<Rigidbody2D>() == null)
        {
            Rigidbody2D rb = gameObject.AddComponent<Rigidbody2D>();
            rb.gravityScale = 0;
        }
    }
    #endregion

    /// <summary>
    /// Add sweat effect to Penguin
    /// </summary>
    void PenguinSweat()
    {
        animator.SetBool("IsSweat", true);
        speed = 0.05f;
    }

    void OnMouseDown()
    {
        PenguinSweat();
    }

    /// <summary>
    /// Reset Penguin's rotate angle to the initial stage.
    /// </summary>
    void ArrangePenguinRotation()
    {
        if (!animator.GetBool("IsWow"))
        {
            // Checks the quaternion's z component, not an angle; any nonzero z resets the whole
            // rotation, and the reset is skipped during wow.
            if (this.gameObject.transform.rotation.z > 0f || this.gameObject.transform.rotation.z < 0f)
            {
                this.gameObject.transform.rotation = Quaternion.identity;
            }
        }
    }
}
