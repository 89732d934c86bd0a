/*
 * Turns the device's sideways tilt into a stepped horizontal speed each frame. While canBeControl
 * is true, it writes that speed into the PlayerMove component found on the object named Player.
 * SetCanControl turns this on or off.
 */
using UnityEngine;

public class AccelerationSensorController : MonoBehaviour
{
    PlayerMove playerMove;
    public float moveSpeed;
    public bool canBeControl;
    // Start is called before the first frame update
    void Start()
    {
        canBeControl = true;
        playerMove = GameObject.Find("Player").GetComponent<PlayerMove>();
    }

    // Update is called once per frame
    void Update()
    {
        GSensorMove();
    }

    public void GSensorMove()
    {
        if (canBeControl)
        {
            //為了玩家方便玩，讓重力感應的幅度放大
            if (Input.acceleration.x >= 0.1f && Input.acceleration.x < 0.3f)
            {
                moveSpeed = 1.2f;
            }
            else if (Input.acceleration.x >= 0.3f)
            {
                moveSpeed = 1.8f;
            }
            else if (Input.acceleration.x <= -0.1f && Input.acceleration.x > -0.3f)
            {
                moveSpeed = -1.2f;
            }
            else if (Input.acceleration.x <= -0.3f)
            {
                moveSpeed = -1.8f;
            }
            else
            {
                moveSpeed = 0.0f;
            }
            // The speed is only pushed while control is on. When control is switched off,
            // basicMoveSpeed keeps the last value written here.
            playerMove.basicMoveSpeed = moveSpeed;
        }


    }

    public void SetCanControl(bool setBool)
    {
        canBeControl = setBool;
    }
}
