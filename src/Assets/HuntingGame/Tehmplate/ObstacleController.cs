/*
 * Moves an obstacle down the screen and makes the player faint when the player's collider enters
 * its trigger. On a hit it calls FaintDetector.OnPlayerFaintHappen, whose PlayerFaint event the
 * stop coroutines here and in the map and grass scrollers listen to. It then sets the player's
 * faint state and marks nearby tree and pond obstacles in the same row as already hit. Each frame
 * it moves and checks whether the player's faint timer has reached faintTime, and if so gives back
 * control and shooting. Obstacles below y -6.5 are destroyed by a once-per-second check, except
 * while paused.
 */
using UnityEngine;
using System.Collections;

public class ObstacleController : MonoBehaviour
{
    private MyTouchScript myTouchScript;
    private PlayerOwnTimer playerOwnTimer;
    private PlayerMove playerMove;
    private Animator playerAnimator;
    private ObstacleSpawn obsSpawn;

    private AccelerationSensorController accelerationSensorCTRL;

    public float rollSpeed = -4;

    private Coroutine coroutine_StopCar;

    //This for faint controll 
    public GameObject player;
    public float faintTime;
    public float tempSpeed;
    public bool canDestroy;
    public bool alreadyHited;
    public FaintDetector faintDetector;

    /// <summary>
    /// Gathers references in Awake, because Start already reads faintTime from playerOwnTimer.
    /// </summary>
    void Awake()
    {
        accelerationSensorCTRL= Camera.main.GetComponent<AccelerationSensorController>();
        myTouchScript = Camera.main.GetComponent<MyTouchScript>();
        player = GameObject.Find("Player").gameObject;//找到物體
        playerOwnTimer = player.GetComponent<PlayerOwnTimer>();
        playerMove = player.GetComponent<PlayerMove>();
        playerAnimator = player.GetComponent<Animator>();

        faintDetector = Camera.main.GetComponent<FaintDetector>();
    }

    // Use this for initialization
    void Start ()
    {
        alreadyHited = false;
        canDestroy = true;
        // Copied once at Start, so later changes to PlayerOwnTimer.faintTime do not reach
        // RecoverFaint.
        faintTime = playerOwnTimer.faintTime;
        faintDetector.PlayerFaint += Get_PlayerFaint;
        InvokeRepeating("DestroyOutOfScreen", 4, 1);//一開始物件載入4秒後，每一秒確認是否超過邊界 -6.5
    }

    // Update is called once per frame
    public void Update ()
    {
        MoveObstacles();
        RecoverFaint(); 
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Lets each obstacle cause at most one faint.
        if (alreadyHited == false)
        {
            // Matches the collider's object name exactly, not its tag.
            if (col.name == "Player")
            {
                // Stops this obstacle's running pause before raising the event, since the event's
                // handler starts a new full-length pause.
                if (coroutine_StopCar != null)
                {
                    StopCoroutine(coroutine_StopCar);
                }
                // Passing a zero, rather than a negative value, to the X axis makes it point
                // forward.
                faintDetector.OnPlayerFaintHappen();

                // The Animator is optional; an obstacle without one triggers no hit animation.
                if (GetComponent<Animator>() != null)
                {
                    GetComponent<Animator>().SetTrigger("Trigger");
                }

                PlayerFaint();

                // Other trees and ponds within 0.5 units of this obstacle's y count as the same
                // row and are marked as hit, so passing through a row causes one faint.
                GameObject[] templeteObstacle = GameObject.FindGameObjectsWithTag("HuntingObstacle_tree");
                for (int index = 0; index < templeteObstacle.Length; ++index)
                {
                    Vector3 selectedPosition = templeteObstacle[index].transform.position;
                    if (Mathf.Abs(selectedPosition.y - this.transform.position.y) < 0.5f)
                        templeteObstacle[index].GetComponent<ObstacleController>().alreadyHited = true;
                }

                GameObject[] templeteObstacle1 = GameObject.FindGameObjectsWithTag("HuntingObstacle_pond");
                for (int index = 0; index < templeteObstacle1.Length; ++index)
                {
                    Vector3 selectedPosition = templeteObstacle1[index].transform.position;
                    if (Mathf.Abs(selectedPosition.y - this.transform.position.y) < 0.5f)
                        templeteObstacle1[index].GetComponent<ObstacleController>().alreadyHited = true;
                }

                alreadyHited = true;
            }
        }
    }

    //玩家撞到障礙物會暈
    public void PlayerFaint()
    {
        // On a pond, basicMoveSpeed is written back unchanged and only tilt control is switched
        // off. Any other obstacle also sets the speed to 0.
        if (this.tag == "HuntingObstacle_pond")
        {
            float temp = playerMove.basicMoveSpeed;
           playerMove.basicMoveSpeed = temp;
           accelerationSensorCTRL.SetCanControl(false);
        }
        else
        {
           accelerationSensorCTRL.SetCanControl(false);
           playerMove.basicMoveSpeed = 0;
        }
        playerMove.canShoot = false;
        // RecoverFaint compares this timer, restarted at 0, against faintTime.
        playerOwnTimer.playerFaintTimer= 0;
        playerAnimator.SetBool("isFaint", true);
    }

    /// <summary>  
    /// 玩家暈眩時間 playerFaintTimer 達到 faintTime 時恢復控制與射擊
    /// </summary>  
    /// <returns>No returns</returns>  
    public void RecoverFaint()
    {
        // Runs every frame on every obstacle, so once the timer reaches faintTime all of them keep
        // applying the same recovered state.
        if (playerOwnTimer.playerFaintTimer >= faintTime)
        {
            accelerationSensorCTRL.SetCanControl(true);
            playerMove.canShoot = true;
            playerAnimator.SetBool("isFaint", false);
        }
    }

    /// <summary>  
    /// 移動障礙物
    /// </summary>  
    /// <returns>No returns</returns>  
    private void MoveObstacles()
    {
        transform.Translate(new Vector3(0, rollSpeed * Time.deltaTime, 0));
    }

    public void Get_PlayerFaint(object sender, System.EventArgs e)
    {
        Debug.Log("玩家暈了!");
        coroutine_StopCar = StartCoroutine(StopObstacle(playerOwnTimer.faintTime));
    }

    public IEnumerator StopObstacle(float delayTime)
    {
        // Keeps the obstacle alive while it is stopped, even if it is already below the destroy
        // line.
        canDestroy = false;

        // During an earlier pause rollSpeed is already 0, so tempSpeed keeps the speed from before
        // the first pause instead of becoming 0.
        if (rollSpeed != 0)
        {
            tempSpeed = rollSpeed;
        }

        //停止Obstacle 的位移
        rollSpeed = 0;

        yield return new WaitForSeconds(delayTime);
        rollSpeed = tempSpeed;
        canDestroy = true;
    }
    /// <summary>  
    /// 超出螢幕時刪除
    /// </summary>  
    /// <returns>No returns</returns>  
    private void DestroyOutOfScreen()
    {
        // Both conditions must hold: below -6.5 and not paused.
        if (gameObject.transform.position.y <= -6.5&& canDestroy==true)//假如超出螢幕，就將障礙物刪除
        {
            // Unsubscribing before Destroy keeps FaintDetector from calling into a destroyed
            // obstacle.
            faintDetector.PlayerFaint -= Get_PlayerFaint;
            Destroy(gameObject);
        }        
    }
}
