/*
 * Handles touch input that aims and fires the player's gun. Each frame it keeps a pool of five
 * finger slots matched to Input.touches: slots whose fingerId no longer appears are freed, known
 * touches refresh their slot, and new touches take the first free slot. For each used slot whose
 * touch has just begun, a point cast at the touch's world position that hits a HuntingMap collider
 * turns the gun toward that point. If the cooldown has passed and PlayerMove allows shooting, it
 * also spawns a bullet at the gun's muzzle and restarts the cooldown. Home or Escape quits the
 * application.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyTouchScript : MonoBehaviour
{
    public Vector2 fireDirection;
    private class MyFinger
    {
        /// <summary>
        /// -1 marks a free slot; any other value is the fingerId of the touch that holds the slot.
        /// </summary>
        public int id = -1;
        public Touch touch;
        /// <summary>
        /// Static, so it is shared by all instances and keeps its slots across scene loads; the
        /// getter fills it with five free slots on first use.
        /// </summary>
        static List<MyFinger> fingers = new List<MyFinger>();

        public static List<MyFinger> Fingers{
            get{
                if (fingers.Count == 0){
                    for(int i = 0; i < 5; i++){
                        MyFinger finger = new MyFinger();
                        finger.id = -1;
                        fingers.Add(finger);
                    }
                }
                return fingers;
            }
        }
    }

    PlayerMove playerMove;
    PlayerOwnTimer playerOwnTimer;

    public Animator touchPanelAnimator;
    public GameObject playerWithGun;

    public GameObject bulletPrefab;
    public GameObject firePositionEmptyObject;

    float angle;
    Vector3 firePosition;
    Vector2 targetPosition;

    float controllerSpeed;

    public bool carCanBeControll;
    // Use this for initialization
    void Start ()
    {
        carCanBeControll = true;
        playerOwnTimer = GameObject.Find("Player").GetComponent<PlayerOwnTimer>();
        playerMove = GameObject.Find("Player").GetComponent<PlayerMove>();

        // Starting the timer at the cooldown value lets the very first tap fire.
        playerOwnTimer.timerForGunShot = playerOwnTimer.gunCoolDown;

        touchPanelAnimator = Camera.main.transform.Find("TouchPanel").GetComponent<Animator>();
        // The gun is the first child of this object's "Player" child, and its first child marks
        // the muzzle.
        playerWithGun = transform.Find("Player").GetChild(0).gameObject;

        firePositionEmptyObject = playerWithGun.transform.GetChild(0).gameObject;
    }
	
	// Update is called once per frame
	void Update ()
    {
        Touch[] touches = Input.touches;
        foreach (MyFinger finger in MyFinger.Fingers)
        {
            //之前被設置為-1 則跳過
            if (finger.id == -1)
                continue;

            bool isTouching = false;
            //之後觸控事件結束時，讀取不到對應的touch事件，則會設置回-1
            foreach (Touch touch in touches)
            {
                if (finger.id == touch.fingerId)
                {
                    isTouching = true;
                    break;
                }
            }
            // A finger whose touch no longer appears has lifted, so its slot is freed for reuse.
            if (!isTouching)
            {
                finger.id = -1;
            }
        }

        foreach (Touch touch in touches)
        {
            bool isTouched = false;
            foreach (MyFinger finger in MyFinger.Fingers)
            {
                if (touch.fingerId == finger.id)
                {
                    isTouched = true;
                    finger.touch = touch;
                    break;
                }
            }
            // A new touch takes the first free slot; if all five are taken, the touch is ignored.
            if (!isTouched)
            {
                foreach (MyFinger finger in MyFinger.Fingers)
                {
                    if (finger.id == -1)//分配一個未被使用的finger 
                    {
                        finger.id = touch.fingerId;
                        finger.touch = touch;
                        break;
                    }
                }
            }
        }

        for (int i = 0; i < MyFinger.Fingers.Count; i++)
        {
            RaycastHit2D hit = new RaycastHit2D();
            MyFinger finger = MyFinger.Fingers[i];
            Ray ray = Camera.main.ScreenPointToRay(finger.touch.position);
            // A zero direction makes this a point query that returns the collider under the
            // touch's world position, if any.
            hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(finger.touch.position), Vector2.zero);//返回射線碰到的物體

            // The cast above runs for free slots too, but only a slot in use can aim or fire.
            if (finger.id != -1)
            {
                if(finger.touch.phase == TouchPhase.Began)
                {
                        if (hit.collider != null && hit.collider.gameObject.tag == "HuntingMap") 
                        {
                            targetPosition = hit.point;
                            fireDirection = targetPosition - new Vector2(playerWithGun.transform.position.x, playerWithGun.transform.position.y);
                            // Measures the angle from the +y axis and negates it to turn about z:
                            // a target straight to the right, (1, 0), gives atan2 = 90 and an
                            // angle of -90, which turns the up-facing gun to face right.
                            angle = Mathf.Atan2(fireDirection.x, fireDirection.y) * 180 / Mathf.PI * -1f;
                            playerWithGun.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
                            
                            // Aiming happens on every valid tap; firing also needs the cooldown to
                            // have passed and PlayerMove.canShoot, which ObstacleController clears
                            // while the player is fainted.
                            if (playerOwnTimer.timerForGunShot >= playerOwnTimer.gunCoolDown && playerMove.canShoot == true)
                            {
                                firePosition = firePositionEmptyObject.transform.position;
                                // The bullet is created with no rotation and is given no direction
                                // here.
                                GameObject bullet = Instantiate(Resources.Load("MiniGame/Hunting/Bullet/" + "Bullet"), firePosition, Quaternion.identity) as GameObject;
                                // Setting the timer to 0 starts the cooldown again.
                                playerOwnTimer.timerForGunShot = 0;
                            }
                    }
                }
            }
        }

        if(Input.GetKeyDown(KeyCode.Home)||Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public Vector3 GetWorldPos(Vector2 screenPos)
    {
        // Converts the screen point at a depth of nearClipPlane + 10 in front of the main camera.
        return Camera.main.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, Camera.main.nearClipPlane + 10));
    }

}
