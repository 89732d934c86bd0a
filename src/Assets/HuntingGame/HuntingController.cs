/*
 * Sets up the hunting mini-game scene and turns the final hunted-animal counts into a score. Awake
 * looks up the canvas children, spawns the map panel chosen by the static map index and subscribes
 * to the shared GameTimer's events. Start hides the block object and freezes time with timeScale 0
 * until StartGame starts the timer, shows the block and sets timeScale back to 1. When time is up,
 * the counts kept in AnimalSpawnController are written to PlayerPrefs, weighted into a score and
 * handed to MiniGameScoreController, and the score scene loads two seconds later.
 */
using System.Collections.Generic;
using UnityEngine;

public class HuntingController : MonoBehaviour
{
    private TimerFunc CountDownTimer;
    private TimerController CountDownTimerController;
    private SQLDAO dao;

    public GameObject huntingCanvas;
    /// <summary>
    /// Static, and reset to 0 in Awake; it indexes HuntingPanelList, so it must stay within 0 to 3.
    /// </summary>
    public static int huntingMapIndex;

    public int currentBearID;
    public float bearSpeedBonus;
    public float bearShootCD;
    public float bearFaintTime;
    private int cloudCount=0;
    private GameObject blank;//在左上角出現boss 圖片前的白塊

    private GameObject block;// 遮蔽物
    private GameObject endLogo;//時間到跳出的

    private string huntingMapPanelPath = "MiniGame/Hunting/Map/";
    private string UI_CanvasPath = "MiniGame/Hunting/UI/Canvas/";

    /// <summary>
    /// The entry picked by huntingMapIndex is used by name: its enum name is also the prefab's file
    /// name under huntingMapPanelPath.
    /// </summary>
    private List<HuntingPanelCategory> HuntingPanelList = new List<HuntingPanelCategory>(){
        HuntingPanelCategory.HuntingPanel_Type00,
        HuntingPanelCategory.HuntingPanel_Type01,
        HuntingPanelCategory.HuntingPanel_Type02,
        HuntingPanelCategory.HuntingPanel_Type03
    };

    private List<GetDataHuntBearOutput> huntingBearDataList = new List<GetDataHuntBearOutput>();

    private void Awake()
    {
        dao = Camera.main.GetComponent<SQLDAO>();
        // Must be set before LoadHuntingPanel reads it, so every load of this scene uses the first
        // panel type.
        huntingMapIndex = 0;

        huntingCanvas = GameObject.Find("HuntingCanvas");
        blank = huntingCanvas.transform.Find("Blank").gameObject;
        endLogo = huntingCanvas.transform.Find("TimeIsUp").gameObject;

        LoadHuntingPanel();

        CountDownTimer = GameObject.Find("GameTimer").GetComponent<TimerFunc>();
        CountDownTimerController = GameObject.Find("GameTimer").GetComponent<TimerController>();
        // Subscribing in Awake attaches both handlers before StartGame can start the timer.
        CountDownTimer.OnTimeIsUp +=TimerFunc_OnTimeIsUp;
        CountDownTimer.OnEverySecond += TimerFunc_OnEverySecond;

        currentBearID = 0; //假設id = 0
        GetBearData(currentBearID);
    }

    void Start()
    {
        block = GameObject.Find("Block");
        block.SetActive(false);
      // With timeScale 0, every movement scaled by Time.deltaTime stands still until StartGame
      // sets it back to 1.
      Time.timeScale = 0;

    }

    private void GetBearData(int bearID)
    {
    }

    private void TimerFunc_OnTimeIsUp(object sender, System.EventArgs e)
    {
        // Runs first, and indexes the dictionary by every HuntingAnimalCategory name, so a name
        // missing from the dictionary throws KeyNotFoundException before any score is computed.
        SetDictionary();

        int score = 0;
        // Each count is weighted by kind: 2 cattle and 1 chicken give 2*3 + 1*5 = 11. Keys other
        // than the four listed add nothing.
        foreach (KeyValuePair<string, int> animalKind in AnimalSpawnController._HuntedAnimalsDictionary)
        {
            if (animalKind.Key == "Animal_Cattle"){
                score += animalKind.Value * 3;
            }
            else if (animalKind.Key == "Animal_Chicken"){
                score += animalKind.Value * 5;
            }
            else if (animalKind.Key == "Animal_Pig"){
                score += animalKind.Value * 4;
            }
            else if (animalKind.Key == "Animal_Sheep"){
                score += animalKind.Value * 2;
            }
        }
        MiniGameScoreController.SetMiniGameScoreStatus(MiniGameCategory.HuntingGame, score, 0); // 最高分等於0指不會在Score場景中出現的意思
        // Invoke finds the method by its name as a string, so renaming GoIntoScroeScene breaks
        // this call without a compile error.
        Invoke("GoIntoScroeScene",2f);
    }

    private void TimerFunc_OnEverySecond(object sender, System.EventArgs e)
    {
    }

    private void LoadHuntingPanel()
    {
        HuntingPanelCategory index = HuntingPanelList[huntingMapIndex];
        Vector3 positionOfPanel = new Vector3(0f, 0f, 0f);
        // For index 0 this loads "MiniGame/Hunting/Map/HuntingPanel_Type00" and places it at the
        // world origin.
        GameObject SelectedPanel = Instantiate(Resources.Load(huntingMapPanelPath + index.ToString()), positionOfPanel, Quaternion.identity) as GameObject;
    }

    private void GoIntoScroeScene()
    {
        Application.LoadLevelAsync("HuntingAnimal_Score");
    }

    private void SetDictionary()
    {
        foreach (string animalName in System.Enum.GetNames(typeof(HuntingAnimalCategory)))
        {
            // Each count is stored under the key animalName + "_Score".
            PlayerPrefs.SetInt(animalName + "_Score", AnimalSpawnController._HuntedAnimalsDictionary[animalName]);
        }
    }

    public void StartGame()
    {
        // Looks GameTimer up again instead of using the cached CountDownTimerController; both
        // refer to the same object.
        GameObject.Find("GameTimer").GetComponent<TimerController>().StartTimerOn();
        block.SetActive(true);
        Time.timeScale = 1;
    }
}
