/*
 * Controls one thrown frisbee. Before launch it records the mouse press and drag positions and
 * relays press, hold and release to FrisbeeManager.instance, which draws the aim arrow. After
 * release it sets IsShoot, and each LateUpdate pushes the Rigidbody2D along the normalized drag
 * direction. Step works as a one-shot latch: the first trigger contact with a collider that is not
 * a frisbee, or leaving the bounds, sets it to 1 and raises the hit or miss event. Those handlers
 * stop this frisbee, play its animation and destroy it after half a second, while the manager
 * spawns the next one. Its on-screen scale shrinks as it nears Point_End.
 */
using System;
using UnityEngine;

public class FrisbeeControl : MonoBehaviour {
  
    public event EventHandler Send_Hit_Event;
    public event EventHandler Send_Miss_Event;

    public event EventHandler Mouse_Down;
    public event EventHandler Mouse_Press;
    public event EventHandler Mouse_UP;


    /// <summary>
    /// Direction from the press point to the current drag point, normalized and scaled to length
    /// 500. If both points are equal the result is zero, so Shoot_Dis is either 500 or 0.
    /// </summary>
    private Vector2 Shoot_Rot
    {
        get
        {
            return (TouchPos[1] - TouchPos[0]).normalized * 500;
        }
    }

    private float Shoot_Dis
    {
        get
        {
            return Shoot_Rot.magnitude;
        }
    }

    /// <summary>
    /// The setter multiplies the given value by FrisbeeManager.instance.FrisbeeSpeed at the moment
    /// of the call and applies the velocity at once. The getter returns that product. Example:
    /// Start sets 5 while FrisbeeSpeed is 0.25, so shoot_Speed becomes 1.25 and the velocity has
    /// length 500 × 1.25 = 625. Later changes to FrisbeeSpeed do not reach a frisbee that is
    /// already set up.
    /// </summary>
    public float Shoot_Speed
    {
        get
        {
            return shoot_Speed;
        }

        set
        {
            // Frisbee_Creat calls this setter before Start runs, so the Rigidbody2D must be
            // fetched here.
            if (FrisbeeRig == null)
            {
                FrisbeeRig = GetComponent<Rigidbody2D>();
            }

            shoot_Speed = value;
            shoot_Speed *= FrisbeeManager.instance.FrisbeeSpeed;

            FrisbeeRig.velocity = Shoot_Rot * shoot_Speed;
        }
    }

    private float shoot_Speed;

    private float Dis_Max
    {
        get
        {
            return (Point_End - Point_Origin).magnitude;
        }
    }

    /// <summary>
    /// Scale is the remaining distance to Point_End as a fraction of the full path, times 3,
    /// clamped to 1.2–3. Example: at the origin the fraction is 1, giving 3; halfway gives 1.5; at
    /// 30% remaining, 0.9 is clamped to 1.2.
    /// </summary>
    private float Dis_Current
    {
        get
        {
            Vector3 Temp;
            float Temp_Dis;

            float Scale;

            Temp = (Point_End - this.transform.position);
            Temp_Dis = Temp.magnitude;

            Scale = Temp_Dis / Dis_Max * 3;

            Scale = Mathf.Clamp(Scale, 1.2f, 3);

            return Scale;
        }
    }

    private Vector2[] TouchPos = new Vector2[2];
    private Vector3 Point_Origin; 
    private Vector3 Point_End;

    public GameObject FrisbeeScaleGo;
    public Animator FrisbeeAnime;
    private Rigidbody2D FrisbeeRig;
    private Collider2D FrisbeeColider;

    public AudioClip FrisbeeSFX;

    public bool IsShoot;
    /// <summary>
    /// 0 while in flight. The first hit or miss sets it to 1, so each event fires once and
    /// LateUpdate stops setting the velocity.
    /// </summary>
    private int Step;

    // Use this for initialization
    void Start () {

        FrisbeeColider = GetComponent<Collider2D>();

        Point_Origin = this.transform.position;

        // The far end takes the world y and z of the first LeftPoint, with x forced to 0.
        // Chack_Side uses its y as the top bound.
        Vector3 Temp = FrisbeeManager.instance.LeftPoint[0].transform.position;
        Temp.x = 0;
        Point_End = Temp;

        // Overrides the value Frisbee_Creat set; the setter multiplies it by the current
        // FrisbeeSpeed.
        Shoot_Speed = 5;

        Mouse_Down += FrisbeeManager.instance.Get_MouseDown;
        Mouse_Press += FrisbeeManager.instance.Get_MousePress;
        Mouse_UP += FrisbeeManager.instance.Get_MouseUp;

        // Hit and Miss are subscribed before the manager's handlers, so this frisbee is stopped
        // before the next one is created.
        Send_Hit_Event += Hit;
        Send_Hit_Event += FrisbeeManager.instance.Get_Hit_Event;

        Send_Miss_Event += Miss;
        Send_Miss_Event += FrisbeeManager.instance.Get_Miss_Event;

        IsShoot = false;
    }

    void LateUpdate()
    {
        // Skipped while paused; FrisbeeManager.Start sets timeScale to 0 until TimeStart runs.
        if (Time.timeScale != 0)
        {
            FrisbeeScaleGo.transform.localScale = new Vector3(Dis_Current, Dis_Current, 1);

            // Before launch, press, hold and release are handled as exclusive branches, checked in
            // that order.
            if (!IsShoot)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    TouchPos[0] = Input.mousePosition;
                    if (Mouse_Down != null)
                        Mouse_Down(this, EventArgs.Empty);
                }
                else if (Input.GetMouseButton(0))
                {
                    TouchPos[1] = Input.mousePosition;
                    if (Mouse_Press != null)
                        Mouse_Press(this, EventArgs.Empty);
                }
                else if (Input.GetMouseButtonUp(0) && Shoot_Dis > 0)
                {
                    // Launch happens only when the press and drag positions differ; otherwise
                    // Shoot_Dis is 0 and the release is ignored.
                    IsShoot = true;

                    if (Mouse_UP != null)
                        Mouse_UP(this, EventArgs.Empty);
                }
            }
            else
            {
                if (Step.Equals(0))
                {
                    // The velocity is reapplied every frame, so the flight keeps its launch
                    // direction and speed.
                    FrisbeeRig.velocity = Shoot_Rot * Shoot_Speed;

                    Chack_Side();
                }
            }
        }
    }

    void Chack_Side()
    {
        // The frisbee is out of play, which counts as a miss, when x leaves ±1000, when y passes
        // above Point_End, or when it drops 1000 below the start. All values are world units.
        float Max_y = Point_Origin.y - 1000;
        if ((this.transform.position.x > 1000) || (this.transform.position.x < -1000) ||
        (this.transform.position.y > Point_End.y) || (this.transform.position.y < Max_y))
        {
            Step = 1;
            Send_Miss_Event(this, EventArgs.Empty);
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Contact with another frisbee is only logged. Any other collider counts as a hit once,
        // and disabling the collider stops further triggers.
        if (!collision.GetComponent<FrisbeeControl>())
        {
            if (Step.Equals(0))
            {
                Step = 1;
                FrisbeeColider.enabled = false;

                Send_Hit_Event(this, EventArgs.Empty);
                SoundPlayer.PlaySFX(FrisbeeSFX);
            }
        }
        else
        {
            Debug.LogWarning(">>> 觸碰到飛盤");
        }
    }


    void Hit(object sender, System.EventArgs e)
    {
        // Through the setter, a speed of 0 sets the velocity to zero; the object is destroyed half
        // a second after the animation trigger.
        Shoot_Speed = 0;
        FrisbeeAnime.SetTrigger("Hit");
        Destroy(gameObject, 0.5f);
    }

    void Miss(object sender, System.EventArgs e)
    {
        Shoot_Speed = 0;
        FrisbeeAnime.SetTrigger("Hit");
        Destroy(gameObject, 0.5f);
    }
}
