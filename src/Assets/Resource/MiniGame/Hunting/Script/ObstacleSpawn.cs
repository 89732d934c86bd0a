/*
 * Spawns hunting obstacles from Resources prefabs at random child positions of the ObstaclePos
 * object, and pauses while the player is stunned. Start wires up the components and starts the
 * SpawnObstacle coroutine, which loops forever. Each round it waits a random interval, picks a
 * type and a spawn point, and sends the obstacle to a pond, a row of trees or a plain instance;
 * sometimes it adds a second obstacle elsewhere. A faint event from FaintDetector loads
 * stopSpawnTimer with the faint time, and Update counts it down and derives canSpawn from it.
 * Every instantiation checks canSpawn again, so a faint during the wait cancels that spawn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.Resource.MiniGame;
using System;

public class ObstacleSpawn : MonoBehaviour
{
    /// <summary>
    /// 障礙物
    /// </summary>
    public GameObject obstacleSpawn;
    /// <summary>
    /// 障礙物生成位置
    /// </summary>
    public Transform[] spawnTransforms;
    /// <summary>
    /// 生成障礙物時間
    /// </summary>
    public float spawnRateMax;
    /// <summary>
    /// Lower bound of the random wait between spawn rounds; the coroutine draws the wait from the
    /// range spawnRateMin to spawnRateMax.
    /// </summary>
    public float spawnRateMin;

    /// <summary>
    /// 雙生機率００１－１０
    /// </summary>
    [Range(0, 1)]
    public float Doublerate_ZeroToOne;

    /// <summary>
    /// 障礙物消失時間
    /// </summary>
    private float stopSpawnTimer;
    public float StopSpawnTimer
    {
        get { return stopSpawnTimer; }
        // Clamps negatives to 0, so the countdown in Update stops at 0 instead of going negative.
        // Get_PlayerFaint writes the field directly and does not pass through this setter.
        set { stopSpawnTimer = value >= 0 ? value : 0; }
    }

    /// <summary>
    /// Prefab folder under Resources; the category name is appended, so obstacle_Type02 loads
    /// MiniGame/Hunting/Obstacle/obstacle_Type02.
    /// </summary>
    public string obstacleTypePath = "MiniGame/Hunting/Obstacle/";
    /// <summary>
    /// True whenever StopSpawnTimer is at or below 0; Update recomputes it every frame, and both
    /// the coroutine and each instantiation read it.
    /// </summary>
    public bool canSpawn;

    /// <summary>
    /// delayTime時間後，再產生障礙物
    /// </summary>
    private float delayTime;

    private float spawnRate;

    private bool doubleObstacle;

    /// <summary>
    /// 狩獵者失神
    /// </summary>
    public FaintDetector faintDetector;

    public PlayerOwnTimer playerOwnerTimer;

    /// <summary>
    /// Types the coroutine draws from, each with equal chance; the list can be edited in the
    /// Inspector, and names other than Type01 and Type02 go through the branches in SpawnObstacle.
    /// </summary>
    public List<ObstacleCategory> obstacleList = new List<ObstacleCategory>
    {
        ObstacleCategory.obstacle_Type01,
        ObstacleCategory.obstacle_Type02
    };

    /// <summary>
    /// Spawns a group for the given type. obstacle_Type01 becomes a pond, and any other name
    /// becomes 1 to 3 copies in a horizontal row stepping 0.8 along x. Example: pos.x = 0,
    /// treesCount 3 and randomExpRate 0.7 give trees at x = 0, 0.8 and 1.6; with a rate below 0.5
    /// they go to 0, -0.8 and -1.6.
    /// </summary>
    private void PutTreesTogether(string treesName, Vector3 pos)
    {
        if (treesName == "obstacle_Type01")
        {
            PondGenerate(treesName, pos);
        }
        else
        {
            /* 決定要生成幾棵樹 */

            //樹的數量
            int treesCount = UnityEngine.Random.Range(1, 4);

            //決定左右開發的機率
            float randomExpRate = UnityEngine.Random.value;

            //這裡是把lgs樹排成一區



            for (int count = 1; count <= treesCount; count++)
            {

                // At or above 0.5 the row grows to the right, otherwise to the left; the direction
                // is fixed once per group.
                if (randomExpRate >= 0.5)
                {
                    // canSpawn is checked again for each tree, so a faint partway through the loop
                    // stops the remaining trees; x only advances after a tree is placed.
                    if (canSpawn == true)
                    {
                        GameObject test1 = Instantiate(Resources.Load(obstacleTypePath + treesName), pos, Quaternion.identity) as GameObject;
                        pos.x += 0.8f;
                    }
                 
                }
                else
                {
                    if (canSpawn == true)
                    {
                        GameObject test2 = Instantiate(Resources.Load(obstacleTypePath + treesName), pos, Quaternion.identity) as GameObject;
                        pos.x -= 0.8f;
                    }
                }
            }
        }

    }

    /// <summary>
    /// Places one pond shifted up by 0.5 to 1.1 and left by 0.5 to 1.1 from pos, and stretches it
    /// on x and y independently by 0.8 to 1.6, so ponds vary in size and shape. Nothing is
    /// instantiated unless canSpawn is true.
    /// </summary>
    private void PondGenerate(string pondName, Vector3 pos)
    {
        float randomX = UnityEngine.Random.Range(0.8f, 1.6f);

        float randomY = UnityEngine.Random.Range(0.8f, 1.6f);

        pos.y += UnityEngine.Random.Range(0.5f, 1.1f);

        pos.x += UnityEngine.Random.Range(-0.5f, -1.1f);



        if (canSpawn == true)
        {
            GameObject test1 = Instantiate(Resources.Load(obstacleTypePath + pondName), pos, Quaternion.identity) as GameObject;

            // Sets an absolute scale on the new instance, replacing the prefab's own localScale.
            test1.transform.localScale = new Vector3(randomX, randomY, 1);

        }

    }

    /// <summary>
    /// BeginningData
    /// </summary>
    void Start()
    {
        // Needs objects named Player (with PlayerOwnTimer) and ObstaclePos, plus a main camera
        // with FaintDetector. GameObject.Find returns null when no object has the name, and these
        // lines then throw.
        playerOwnerTimer = GameObject.Find("Player").GetComponent<PlayerOwnTimer>();

        // The pause length is copied once here, so later changes to faintTime do not reach
        // delayTime; the coroutine's stunned branch does read faintTime fresh each time.
        delayTime = playerOwnerTimer.faintTime;

        faintDetector = Camera.main.GetComponent<FaintDetector>();

        faintDetector.PlayerFaint += Get_PlayerFaint;

        StopSpawnTimer = 0;

        canSpawn = true;

        obstacleSpawn = GameObject.Find("ObstaclePos");

        // Every child of ObstaclePos becomes a candidate spawn point, in hierarchy order.
        // Positions are read at spawn time, so moving a child moves where obstacles appear.
        spawnTransforms = new Transform[obstacleSpawn.transform.childCount];

        for (int i = 0; i < obstacleSpawn.transform.childCount; i++)
        {
            spawnTransforms[i] = obstacleSpawn.transform.GetChild(i);
        }

        StartCoroutine("SpawnObstacle");
    }

    public void Update()
    {
        // Counts the pause down each frame; the setter holds it at 0, so canSpawn stays true until
        // the next faint.
        StopSpawnTimer -= Time.deltaTime;

        if (StopSpawnTimer <= 0)
            canSpawn = true;
        else
            canSpawn = false;
    }
    /// <summary>
    /// 隨機新物件種類
    /// </summary>
    /// <returns></returns>
    private ObstacleCategory ChooseObstacleType()
    {
        // The int overload of Random.Range excludes the max, so each index from 0 to Count-1 is
        // equally likely.
        int randomObstacle = UnityEngine.Random.Range(0, obstacleList.Count);

        return obstacleList[randomObstacle];
    }

    /// <summary>
    /// 隨機生成物件位置
    /// </summary>
    /// <returns></returns>
    private Vector3 ChooseRandomPosition()
    {
        // Uniform over all spawn points; the same point can repeat across rounds.
        int spawnPointIndex = UnityEngine.Random.Range(0, spawnTransforms.Length);

        Vector3 pos = spawnTransforms[spawnPointIndex].position;

        return pos;
    }

    /// <summary>
    /// 隨機機率出生雙生物件
    /// </summary>
    /// <returns></returns>
    private bool RandomDoubleObstacle()
    {
        // Random.value lies in [0, 1], so a rate of 1 always doubles and a rate of 0.3 doubles
        // about 30% of rounds.
        if (UnityEngine.Random.value <= Doublerate_ZeroToOne)
        {
            doubleObstacle = true;

            return doubleObstacle;
        }
        else
        {
            doubleObstacle = false;

            return doubleObstacle;
        }
    }
    /// <summary>
    /// canSpawn is checked before the wait, so a faint during the wait is caught only by the checks
    /// made at each instantiation. While stunned, the loop sleeps for the Player's current
    /// faintTime and then checks again.
    /// </summary>
    IEnumerator SpawnObstacle()
    {
        while (true)
        {

            if (canSpawn)
            {
                // Example: min 1 and max 3 give a wait anywhere from 1 to 3 seconds before this
                // round spawns.
                spawnRate = UnityEngine.Random.Range(spawnRateMin, spawnRateMax);

                yield return new WaitForSeconds(spawnRate);

                /*** 隨機一個出生位置 ***/

                //隨機生成第一個物件位置
                ChooseRandomPosition();

                Vector3 posTemp = ChooseRandomPosition();

                // z is forced to 0, so the equality check against the second position compares
                // only x and y.
                Vector3 pos = new Vector3(posTemp.x, posTemp.y, 0);

                //隨機生成物種類
                ObstacleCategory randomCategory = ChooseObstacleType();
                //know current object
                string currentCategoryType = randomCategory.ToString();
         
                //特殊處理池塘
                if (currentCategoryType == "obstacle_Type01" && pos.x > -2.5 && pos.x < 2.5)
                {

                    // Type01 becomes a pond only when x is strictly between -2.5 and 2.5; outside
                    // that band it falls through to the plain single instance below.
                    PondGenerate(currentCategoryType, pos);
                }
                else if (currentCategoryType == "obstacle_Type02" || currentCategoryType == "obstacle_Type03" || currentCategoryType == "obstacle_Type04")
                {
                    // The tree types go to PutTreesTogether, which lays 1 to 3 of them in a row.
                    PutTreesTogether(currentCategoryType, pos);
                }
                else
                {
                    if (canSpawn == true)
                    {
                        // Any other category, and Type01 outside the pond band, spawns a single
                        // instance at the prefab's own scale.
                        GameObject Obj = Instantiate(Resources.Load(obstacleTypePath + currentCategoryType), pos, Quaternion.identity) as GameObject;
                    }

                }

                /*Check雙生能否成立*/
                if (RandomDoubleObstacle())
                {
                    //隨機生成第二個物件位置
                    ChooseRandomPosition();

                    Vector3 posTemp2 = ChooseRandomPosition();

                    Vector3 pos2 = new Vector3(posTemp2.x, posTemp2.y, 0);

                    //判一下兩個出生landpos是否一致
                    if (pos2.Equals(pos))
                    {
                        // Redraws until the second spawn point differs from the first, so the pair
                        // never lands on the same point.
                        while (pos2.Equals(pos))
                        {
                            ChooseRandomPosition();

                            posTemp2 = ChooseRandomPosition();

                            pos2 = new Vector3(posTemp2.x, posTemp2.y, 0);
                        }
                    }



                    // The second type is drawn independently and always goes through
                    // PutTreesTogether. There, Type01 becomes a pond whatever its x, and any other
                    // type becomes a row.
                    currentCategoryType = ChooseObstacleType().ToString();

                    PutTreesTogether(currentCategoryType, pos2);
                }
            }
            else
                yield return new WaitForSeconds(GameObject.Find("Player").GetComponent<PlayerOwnTimer>().faintTime);

        }
    }




    /// <summary>
    /// PlayerFaint handler: restarts the pause at delayTime. A second faint during a pause resets
    /// the pause to its full length rather than adding to it.
    /// </summary>
    public void Get_PlayerFaint(object sender, EventArgs e)
    {
        stopSpawnTimer = delayTime;
    }
}
