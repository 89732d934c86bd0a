/*
 * Spawns grass at the grass spawn points while the timer is not running. Start hooks the faint
 * event, collects the GrassPosition children, loads the prefab named after this object, and starts
 * a loop. Every 0.5 to 1.3 s the loop picks a point, a flip and a scale, and places grass only
 * when the timer is at or below zero. A faint sets the timer to the player's faint time, and
 * Update counts it down.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GrassGenerator : MonoBehaviour
{
    //待生成prefab
    public GameObject grassPrefab;
    public Transform[] grassSpawnTransforms;
    //用以取得子物件
    public GameObject grassSpawn;
    //取得GameObject名，擷取出Grass位置(一開始可得到"Grass_Left(Clone)")
    public string grassName;
    //利用Timer做出草存在時生成草，草不存在時給予生成草時間
    public float timer;
    //麻痺時暫停
    public FaintDetector faintDetector;
    // Start is called before the first frame update
    void Start()
    {
        faintDetector = Camera.main.GetComponent<FaintDetector>();
        faintDetector.PlayerFaint += Get_PlayerFaint;
        timer = 0.0f;
        SpawnPosSet();
        // Stripping "(Clone)" turns, for example, "Grass_Left(Clone)" into "Grass_Left", which
        // then loads MiniGame/Hunting/Map/Grass_Left_grass.
        grassName = this.name.Replace("(Clone)",string.Empty);
        grassPrefab = Resources.Load("MiniGame/Hunting/Map/"+grassName+"_grass")as GameObject;
        
        StartCoroutine("GrassGenerate");
    }

    // Update is called once per frame
    public void Update()
    {
        timer -=Time.deltaTime;
        
    }
    
    //用以給出生成座標
    void SpawnPosSet()
    {
        grassSpawn = GameObject.Find("GrassPosition");
        grassSpawnTransforms = new Transform[grassSpawn.transform.childCount] ;
        for(int i = 0 ; i < grassSpawn.transform.childCount;i++)
        {
            grassSpawnTransforms[i] = grassSpawn.transform.GetChild(i);
        }
    }
    //用以設定草生成
    public IEnumerator GrassGenerate()
    {
        while(true)
        {
        float angle;
        // Half of the grass is rotated 180° about z, turning it upside down in the plane.
        if(Random.value >= 0.5){ angle = 180.0f;}
        else angle = 0;
        float scale_x = Random.Range(2.4f , 3.6f);
        float scale_y = Random.Range(3.4f , 7.1f);
        float timeDelay = Random.Range(0.5f,1.3f);
        Vector3 currentSpawnPos = ChooseRandomPosition();
        currentSpawnPos.z = 0.0f;
        // The random rolls and the delay happen even while paused. Spawning therefore resumes
        // within one delay after the timer runs out.
        if(timer <= 0.0f)
        {
        GameObject grass = Instantiate(grassPrefab,currentSpawnPos,Quaternion.identity);
        grass.transform.rotation = Quaternion.AngleAxis(angle,Vector3.forward);
        grass.transform.localScale = new Vector3(scale_x,scale_y,1);
        }
        yield return new WaitForSeconds(timeDelay);
        }
    }


    Vector3 ChooseRandomPosition()//隨機選取座標
    {
        // With no GrassPosition children, Range(0,0) returns 0 and indexing the empty array
        // throws.
        int randomPositionID = Random.Range(0,grassSpawnTransforms.Length);
        Vector3 randomSpawnPos = grassSpawnTransforms[randomPositionID].position;
        return randomSpawnPos;
    }

    public void Get_PlayerFaint(object sender,System.EventArgs e)
    {
        timer = GameObject.Find("Player").GetComponent<PlayerOwnTimer>().faintTime;
    }
}
