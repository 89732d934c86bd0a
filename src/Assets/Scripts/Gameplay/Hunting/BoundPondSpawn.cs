/*
 * Spawns ponds just past the left and right edges of the current map sprite. Start loads two pond
 * prefabs and takes the first child of the HuntingMapSprite-tagged object as the map. It then
 * measures half the map's width and runs two coroutines that every 2 to 3 seconds place a random
 * pond type, with random scale, at y 6 on each side. A faint sets stopTimer, and spawning pauses
 * while it counts down.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoundPondSpawn : MonoBehaviour
{
    //[0]為圖片大小(1m為1個寬度單位)   
    //[1]當前布達庫亞所在地圖
    //[2]依賴比對判斷地圖碎片的中心來訂定左右Pos
    //問題：地圖碎片會隨著亮片接合是數量減少，所以找不到tag=Map的GameObject，只能使用角標
    public GameObject pondType01,pondType02;
    public Transform map;
    public Transform mapParent;
    public float halfMapWidth;
    public Vector3 randomScale;
    public Vector3 leftSpawnPos,rightSpawnPos;
    public FaintDetector faintDetector;
    public float stopTimer;
    public bool canSpawn;


    // Start is called before the first frame update
    void Start()
    {
        canSpawn = true;
        stopTimer = 0;
        faintDetector = Camera.main.GetComponent<FaintDetector>();
        faintDetector.PlayerFaint += Get_PlayerFaint;
        pondType01 = Resources.Load("MiniGame/Hunting/Map/Pond/pond_1")as GameObject;
        pondType02 = Resources.Load("MiniGame/Hunting/Map/Pond/pond_2")as GameObject;
        mapParent = GameObject.FindGameObjectWithTag("HuntingMapSprite").transform;
        map = mapParent.GetChild(0);
        // Half width is the sprite bounds width times the map's own x scale, divided by 2. For
        // example, a sprite 10 units wide at scale 1.5 gives 7.5.
        halfMapWidth = (map.GetComponent<SpriteRenderer>().sprite.bounds.max.x - map.GetComponent<SpriteRenderer>().sprite.bounds.min.x)*map.localScale.x /2;
        StartCoroutine("SetRightPonds");
        StartCoroutine("SetLeftPonds");
        
    }

    // Update is called once per frame
    public void Update()
    {
        // stopTimer keeps falling below zero, and canSpawn is true whenever it is at or below
        // zero.
        stopTimer -= Time.deltaTime;
        if(stopTimer <= 0.0f)
        {
            canSpawn = true;
        }
        else canSpawn = false;
    }

    IEnumerator SetRightPonds()
    {
        while(true)
        {
            // randomScale is shared by both coroutines. Each one uses the value within the same
            // step that wrote it, since there is no yield in between.
            randomScale = new Vector3(Random.Range(2.5f,5f),Random.Range(1.2f,2.5f),1f);
            // The type roll and the wait happen even while canSpawn is false, so a paused cycle
            // just skips its pond.
            if(Random.value>=0.5f)
            {
                //Pond類型一
                if(canSpawn)
                {
                // map.position is read on every pass, so the spawn x follows the map's right edge
                // as the map moves.
                GameObject currentPond = Instantiate(pondType01,new Vector3(map.position.x + halfMapWidth,6f,0),Quaternion.identity);
                currentPond.transform.localScale = randomScale;
                }
            }
            else
            {   if(canSpawn)
                {
                //Pond類型二
                GameObject currentPond = Instantiate(pondType02,new Vector3(map.position.x + halfMapWidth,6f,0),Quaternion.identity);
                currentPond.transform.localScale = randomScale;
                }
                
            }
            yield return new WaitForSeconds(Random.Range(2.0f,3.0f));
        }
    }
    IEnumerator SetLeftPonds()
    {
        while(true)
        {
            // The negative x scale mirrors the left ponds. Float Range swaps min and max when they
            // are reversed, giving -2.5 to -5.
            randomScale = new Vector3(Random.Range(-2.5f,-5f),Random.Range(1.2f,2.5f),1f);
            if(Random.value>=0.5f)
            {
                //Pond類型一
                if(canSpawn)
                {
                GameObject currentPond = Instantiate(pondType01,new Vector3(map.position.x - halfMapWidth,6f,0),Quaternion.identity);
                currentPond.transform.localScale = randomScale;
                }
            }
            else
            {   if(canSpawn)
                {
                //Pond類型二
                GameObject currentPond = Instantiate(pondType02,new Vector3(map.position.x - halfMapWidth,6f,0),Quaternion.identity);
                currentPond.transform.localScale = randomScale;
                }
            }
            yield return new WaitForSeconds(Random.Range(2.0f,3.0f));
        }
    }






    public void Get_PlayerFaint(object sender,System.EventArgs e)
    {
        // The pause length is the faintTime on the Player's PlayerOwnTimer, read at the moment the
        // event fires.
        stopTimer = GameObject.Find("Player").GetComponent<PlayerOwnTimer>().faintTime;
    }
}
