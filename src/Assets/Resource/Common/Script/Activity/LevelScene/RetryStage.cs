/*
 * Carries a request across scene loads to open the mission board on the level map. After
 * SetBlackBoardOn, Update checks each frame for the LevelMap scene and the board object. Once both
 * are present it opens the board through UIManager and destroys itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RetryStage : MonoBehaviour
{
    public bool turnOnBlackBoard = false;

    public void Awake()
    {
        turnOnBlackBoard = false;
        DontDestroyOnLoad(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        if (turnOnBlackBoard)
        {
            if (SceneManager.GetActiveScene().name == "LevelMap")
            {
                StartChangeScene();
            }
        }
    }

    public void SetBlackBoardOn()
    {
        turnOnBlackBoard = true;
    }

    public void StartChangeScene()
    {
        if (GameObject.Find("LevelManager/Canvas_UI/Info_MissionBoard") != null)
        {
            GameObject blackboard = GameObject.Find("LevelManager/Canvas_UI/Info_MissionBoard");
            UIManager.instance.UI_Open(blackboard);
            Destroy(this.gameObject);
        }
    }
}
