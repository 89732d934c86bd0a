/*
 * Drives one animal. Start picks a random speed. Each frame the animal moves by the pattern named
 * in moveType, which the spawner sets right after instantiating it, and it is destroyed once it
 * drops to y -2.3. When a HuntingBullet trigger hits it, it shows a short-lived bear face, meat
 * and a net, plays its sound, and removes the bullet and then itself. It then increments the
 * shared hunted count for its animal name and refreshes that count on screen.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimalController : MonoBehaviour
{
    HuntingController huntingController;
    public float animalSpeed;
    public int moveType;
    public AudioClip Sound;
    //捕中時生成的物體路徑
    string meatPath = "MiniGame/Hunting/Animals/Meat/meat";
    string netCathPath = "MiniGame/Hunting/Bullet/NetCatch";
    string bearFacePath = "MiniGame/Hunting/Player/Bearface/";
    // Start is called before the first frame update
    void Start()
    {
        // animalSpeed scales the fall in every move type, and it also scales the sideways drift in
        // types 0, 3 and 4.
        animalSpeed = Random.Range(2.5f,7.5f);
        huntingController = Camera.main.GetComponent<HuntingController>();
    }

    // Update is called once per frame
    void Update()
    {
        //移出邊界即銷毀
        if (this.transform.position.y <= -2.3)
        {
            Destroy(this.gameObject);
        }

        ChooseMoveType();
    }
    void ChooseMoveType()
    {
        // A moveType outside 0 to 4 falls to default, so the animal never moves.
        switch (moveType)
        {
            case 0:
        Type00Move();
        break;
            case 1:
        Type01Move();
        break;
            case 2:
        Type02Move();
        break;
            case 3:
        Type03Move();
        break;
            case 4:
        Type04Move();
        break;
        
            default:
        break;
        }
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "HuntingBullet")
        {
            //捕中時熊熊表情
            GameObject bearFace = Instantiate(Resources.Load(bearFacePath+"BearFace"+huntingController.currentBearID),GameObject.Find("Player").transform.position,Quaternion.identity )as GameObject;
            // The face appears at the Player's position and lasts 0.2 s. Its prefab path ends in
            // currentBearID, so ID 2 loads BearFace2 under bearFacePath.
            Destroy(bearFace,0.2f);
            //捕中時的肉塊生成
            GameObject meat = Instantiate(Resources.Load(meatPath),this.transform.position,Quaternion.identity )as GameObject;
            //摧毀網子
            Destroy(col.gameObject);
            //捕中時的漁網
            GameObject netCath = Instantiate(Resources.Load(netCathPath),this.transform.position,Quaternion.identity )as GameObject;
            //捕中時音效
            SoundManager.Instance.PlayOnceSFX(this.Sound);
            // The net lasts 0.15 s, and the animal itself is removed 0.1 s after the hit.
            Destroy(netCath,0.15f);
            //摧毀動物
            Destroy(this.gameObject,0.1f);


            // The key drops the last seven characters of the name, which is the "(Clone)" suffix
            // that Instantiate adds. For example, "Animal_Pig(Clone)" becomes "Animal_Pig", a key
            // seeded with 0 by AnimalSpawnController. A key that is not in the dictionary throws
            // KeyNotFoundException.
            AnimalSpawnController._HuntedAnimalsDictionary[this.name.Remove(this.name.Length-7,7)]++;
            AnimalSpawnController.RefreshScore(this.name.Remove(this.name.Length-7,7));
            
        }
    }
    void Type00Move()//純抖動
    {
        // The sideways factor is drawn fresh from [-0.5, 0.5] every frame, so the animal jitters
        // left and right while it falls.
        this.transform.Translate(new Vector3(Random.Range(-0.5f,0.5f) * animalSpeed * Time.deltaTime, -1 * animalSpeed * Time.deltaTime,0.0f));
    }
    void Type01Move()//Z方向
    {
        float pos_x,pos_z;
        pos_x = this.transform.position.x;
        pos_z = this.transform.position.y;
        // pos_z actually holds y. Inside the band -1 < y < 1.5, an animal with x > 0 moves left at
        // 2 units/s; everywhere else it moves right. In the band this makes it hover around x = 0:
        // at (0.5, 0) it goes left, and at (-0.5, 0) it goes right.
        this.transform.Translate(new Vector3((pos_z < 1.5 && pos_z > -1 && pos_x > 0) ?  -2 * Time.deltaTime:2 * Time.deltaTime , - 1 * animalSpeed * Time.deltaTime, 0.0f ));
    }
    void Type02Move()//Z方向
    {
        float pos_x,pos_z;
        pos_x = this.transform.position.x;
        pos_z = this.transform.position.y;
        // This is the mirror of type 1. Inside the band an animal on the right keeps moving right,
        // and everywhere else it moves left.
        this.transform.Translate(new Vector3((pos_z < 1.5 && pos_z > -1 && pos_x > 0) ?  2 * Time.deltaTime:-2 * Time.deltaTime , - 1 * animalSpeed * Time.deltaTime, 0.0f ));
    }

    void Type03Move()
    {
        float pos_x,pos_z;
        pos_x = this.transform.position.x;
        pos_z = this.transform.position.y;
        // The rightward drift of 0.3 to 0.8 times animalSpeed is re-rolled every frame, and the
        // animal falls at 0.4 times animalSpeed.
        this.transform.Translate(new Vector3((Random.Range(0.3f,0.8f) * animalSpeed * Time.deltaTime), (-0.4f) * animalSpeed * Time.deltaTime,0.0f));
    }
    void Type04Move()
    {
        float pos_x,pos_z;
        pos_x = this.transform.position.x;
        pos_z = this.transform.position.y;
        // The animal drifts left at 0.3 to 0.8 times animalSpeed, re-rolled every frame, and falls
        // slowly at 0.2 times animalSpeed.
        this.transform.Translate(new Vector3((Random.Range(-0.8f,-0.3f) * animalSpeed * Time.deltaTime), (-0.2f) * animalSpeed * Time.deltaTime,0.0f));
    }
}
