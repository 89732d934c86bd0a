/*
 * Start spawns 5 to 9 clouds, because the integer Range excludes 10, picking cloud_0 to cloud_2.
 * Each is placed at a random offset within x ±2.9 and y -2.5 to 4.9, with z offset 3, and given a
 * random 2 to 3.5 scale per axis. All clouds are parented to this object so they move with it.
 */
using UnityEngine;

public class CloudGenerator : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        CloudSet();
    }
    void CloudSet()
    {
        int generateNumber = UnityEngine.Random.Range(5,10);
        for(int i = 0; i < generateNumber; i++)
        {
            //隨機縮放大小
            float scale_x = UnityEngine.Random.Range(2.0f,3.5f);
            float scale_y = UnityEngine.Random.Range(2.0f,3.5f);
            
            float x = UnityEngine.Random.Range(-2.9f,2.9f);
            float y = UnityEngine.Random.Range(-2.5f,4.9f);
            //生成在z = 3 平面上
            Vector3 spawnPos = this.transform.position+ new Vector3(x,y,3);
            
            GameObject currClound = Instantiate(Resources.Load("MiniGame/Hunting/Map/Cloud/"+"cloud_"+UnityEngine.Random.Range(0,3)),spawnPos,Quaternion.identity )as GameObject;
            currClound.transform.localScale = new Vector3(scale_x,scale_y,1);
            currClound.transform.parent = this.transform;
        }
    }
}
