/*
 * Drives a game-speed button. Each press advances a stored step 1→2→3→4→0, which maps to
 * Time.timeScale 1, 1.5, 2, 4 and pause, and writes a label such as "X1.5" into the child Text.
 * PauseTime and ReturnPlay set Time.timeScale directly and leave the step and label unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class Set_Project_Time : MonoBehaviour
{
    Text text;
    float timeLog;
    float timeScale;

    /// <summary>
    /// Any value above 4 wraps to 0, which pauses. A negative value matches no case, so only the
    /// stored step changes. The child Text must be found before the first set, which Start does.
    /// </summary>
    private float TimeScale
    {
        get
        {
            return timeScale;
        }
        set
        {
            timeScale = value;
            if (timeScale > 4)
            {
                timeScale = 0;
            }

            switch (((int)timeScale))
            {
                case 0:
                    Time.timeScale = 0;
                    text.text = "||";
                    break;
                case 1:
                    Time.timeScale = 1;
                    timeLog = Time.timeScale;
                    text.text = "X" + timeLog.ToString();
                    break;
                case 2:
                    Time.timeScale = 1.5f;
                    timeLog = Time.timeScale;
                    text.text = "X" + timeLog.ToString();
                    break;
                case 3:
                    Time.timeScale = 2f;
                    timeLog = Time.timeScale;
                    text.text = "X" + timeLog.ToString();
                    break;
                case 4:
                    Time.timeScale = 4f;
                    timeLog = Time.timeScale;
                    text.text = "X" + timeLog.ToString();
                    break;
            }
        }
    }

    void Awake()
    {
        this.gameObject.SetActive(true);
    }

    // Use this for initialization
    void Start()
    {
        text = transform.GetComponentInChildren<Text>();
        TimeScale = 1;
    }

    public void Set_Time_Scale()
    {
        TimeScale += 1;
    }

    public void PauseTime()
    {
        Time.timeScale = 0;
    }

    public void ReturnPlay()
    {
        Time.timeScale = 1;
    }
}
