/*
 * Spawns hunting animals and owns the shared hunted-count table. Start clears the static
 * dictionary and type list, seeds a zero count for each of the four animal names, and gathers
 * spawn points from the children of the AnimalSpawnPos and AnimalSpawnPosH objects. It then starts
 * a coroutine that drops an animal after each random delay, while Update separately spawns
 * sideways movers. Each animal is the Resources prefab named by its category, with moveType set
 * right after Instantiate. AnimalController increments the counts and calls RefreshScore.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class AnimalSpawnController : MonoBehaviour
{
    /// <summary>
    /// This is the chance, from 0 to 1, that a spawn is rare. At 0.2, only values of Random.value
    /// above 0.8 pick Cattle or Sheep, and at 0 no spawn is ever rare.
    /// </summary>
    public float rareAnimalRate;
    //生成動物速率用
    public float spawnRateMax;
    public float spawnRateMin;
    //生成動物位置用
    Transform[] animalSpawnPosTransforms;
    Transform[] animalSpawnPosHTransforms;
    public HuntingController huntingController;
    private SQLDAO dao;
    /// <summary>
    /// This dictionary is static, so it outlives this component. Start clears it so that each run
    /// starts from zero. Its keys are prefab names such as "Animal_Pig".
    /// </summary>
    public static Dictionary<string,int> _HuntedAnimalsDictionary = new Dictionary<string, int>();
    [SerializeField]
    public static List<string> _totalAnimalType = new List<string>();
    [SerializeField]
    public List<GetDataHuntSPOutput> huntingSpecialAnimalList = new List<GetDataHuntSPOutput>();
    [SerializeField]
    public List<GetDataHuntNSPOutput> huntingNotSpecialAnimalList = new List<GetDataHuntNSPOutput>();

    string[] nameRare ;
    string[] nameNotRare ;
    //生成H型時使用
    float SpawnHTimer;
    //生成動物用
    string huntingAnimalPath = "MiniGame/Hunting/Animals/";
    float currentAnimalSpeed;
    int currentAnimalMoveType;
    GameObject AnimalSpawnPosCollection,AnimalSpawnPosHCollection;
    float spawnRate;
    // Start is called before the first frame update
    void Start()
    {
        _HuntedAnimalsDictionary.Clear();
        _totalAnimalType.Clear();
        
        nameNotRare = new string[2];
        nameNotRare[0] = "Animal_Chicken";
        nameNotRare[1] = "Animal_Pig";
        

        nameRare = new string[2];
        nameRare[0] = "Animal_Cattle";
        nameRare[1] = "Animal_Sheep";
        
        
        _totalAnimalType.Add("Animal_Cattle");
        _totalAnimalType.Add("Animal_Chicken");
        _totalAnimalType.Add("Animal_Pig");
        _totalAnimalType.Add("Animal_Sheep");
        

        huntingAnimalPath = "MiniGame/Hunting/Animals/";
        huntingController = Camera.main.GetComponent<HuntingController>();
        
        // This must run after nameNotRare and nameRare are filled, because it iterates both
        // arrays.
        InitAnimalDictionary();

        AnimalSpawnPosCollection = GameObject.Find("AnimalSpawnPos").gameObject;
        AnimalSpawnPosHCollection = GameObject.Find("AnimalSpawnPosH").gameObject;

        
        // This must follow the two Find calls, because it reads their children.
        InitSpawnPoint();//將子物件的全數生成座標存進陣列裡

        StartCoroutine("AnimalSpawn");
    }

    // Update is called once per frame
    public void Update()
    {   
        //生成橫向動物
        SpawnHTimer += Time.deltaTime;
        // The threshold is redrawn every frame, and a spawn fires on the first frame the timer
        // exceeds that frame's draw. As a result, the real interval leans toward the low end of 1
        // to 2 s.
        if(SpawnHTimer >= UnityEngine.Random.Range(1.0f,2.0f)){
            this.SpawnHAnimator();
            SpawnHTimer = 0;
        }
    }
    void InitSpawnPoint()
    {
        animalSpawnPosTransforms = new Transform[AnimalSpawnPosCollection.transform.childCount];
        for(int i = 0; i < animalSpawnPosTransforms.Length; i++)
        {
            animalSpawnPosTransforms[i] = AnimalSpawnPosCollection.transform.GetChild(i);
        }
        animalSpawnPosHTransforms = new Transform[AnimalSpawnPosHCollection.transform.childCount];
        for(int i = 0; i < animalSpawnPosHTransforms.Length; i++)
        {
            animalSpawnPosHTransforms[i] = AnimalSpawnPosHCollection.transform.GetChild(i);
        }
    }
    Vector3 ChooseRandomPosition()//隨機選取座標
    {
        // The integer Range excludes its maximum, so every child can be picked. If AnimalSpawnPos
        // has no children, Range(0,0) returns 0 and indexing the empty array throws.
        int randomPositionID = UnityEngine.Random.Range(0,animalSpawnPosTransforms.Length);
        Vector3 randomSpawnPos = animalSpawnPosTransforms[randomPositionID].position;
        return randomSpawnPos;
    }
    string GetRandomAnimalCategory()//不特別設定為決定是否Rare
    {
        float spawn = UnityEngine.Random.value;
        // Rare wins when the value exceeds 1 - rareAnimalRate. With a rate of 0.25, values above
        // 0.75 give Cattle or Sheep.
        if(spawn > 1 - rareAnimalRate)
        {
            nameRare = new string[2];
            nameRare[0] = "Animal_Cattle";
            nameRare[1] = "Animal_Sheep";
            // The integer Range(0,2) yields only 0 or 1, so each of the two names is picked.
            return nameRare[UnityEngine.Random.Range(0,2)];
        }
        
        nameNotRare = new string[2];
        nameNotRare[0] = "Animal_Chicken";
        nameNotRare[1] = "Animal_Pig";
        return nameNotRare[UnityEngine.Random.Range(0,2)];
    }
    IEnumerator AnimalSpawn()//用此協程進行每一色生成(Routine)
    {
        while(true)
        {
            // The delay is rolled before each wait, so even the first animal appears only after a
            // full delay.
            spawnRate = UnityEngine.Random.Range(spawnRateMin,spawnRateMax);

            yield return new WaitForSeconds(spawnRate);
            
            ChooseRandomPosition();//抓取用
            Vector3 posTemp = ChooseRandomPosition();
            // The depth is forced to z 0 whatever the spawn point's z.
            Vector3 pos = new Vector3(posTemp.x,posTemp.y,0f);
            string currentCategoryType = GetRandomAnimalCategory();//取得category
            GameObject animalCurrentBorn =Instantiate(Resources.Load(huntingAnimalPath+currentCategoryType),pos,Quaternion.identity)as GameObject;
            // This yields only move types 0 or 1. Types 3 and 4 come only from SpawnHAnimator.
            animalCurrentBorn.GetComponent<AnimalController>().moveType = UnityEngine.Random.Range(0,2);
        }
        
    }
    void InitAnimalDictionary()
    {
        foreach( string name in nameNotRare)
        {
            if(!_HuntedAnimalsDictionary.ContainsKey(name))
            {
                _HuntedAnimalsDictionary.Add(name,0);
            }
        }
        foreach(string name in nameRare)
        {
            if(!_HuntedAnimalsDictionary.ContainsKey(name))
            {
                _HuntedAnimalsDictionary.Add(name,0);
            }
        }
        


    }
    public void SpawnHAnimator()
    {
        // Range(0,3) yields 0, 1 or 2, so AnimalSpawnPosH needs at least three children. The spawn
        // is also pushed 10 units along z.
        int randomPositionID = UnityEngine.Random.Range(0,3);
        Vector3 HSpawnPos = animalSpawnPosHTransforms[randomPositionID].position+new Vector3(0f,0f,10f);
        string tag = GetRandomAnimalCategory();
        Debug.Log("生成橫向Index為:"+randomPositionID);
        GameObject animalCurrentBorn =Instantiate(Resources.Load(huntingAnimalPath+tag),HSpawnPos,Quaternion.identity)as GameObject;
        // Points 0 and 2 get type 3, which drifts right, and point 1 gets type 4, which drifts
        // left.
        if(randomPositionID == 0||randomPositionID == 2)
        {
        animalCurrentBorn.GetComponent<AnimalController>().moveType = 3;
        Debug.Log("當前生成的移動模式為"+animalCurrentBorn.GetComponent<AnimalController>().moveType);
        }
        else 
        {
        animalCurrentBorn.GetComponent<AnimalController>().moveType = 4;
        Debug.Log("當前生成的移動模式為"+animalCurrentBorn.GetComponent<AnimalController>().moveType);
        }
    }
    public static void RefreshScore(string name)
    {
        // This finds the UI Text named "Count_" plus the key, for example Count_Animal_Pig, on
        // every call. It throws if no object has that name.
        GameObject.Find("Count_"+name).GetComponent<Text>().text = _HuntedAnimalsDictionary[name].ToString();
    }
}
