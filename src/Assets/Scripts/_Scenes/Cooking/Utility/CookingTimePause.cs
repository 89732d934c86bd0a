/*
 * Freezes and restores scaled game time through the global Time.timeScale.
 */
using UnityEngine;
using UnityEngine.UI;

public class CookingTimePause : MonoBehaviour
{
    public void PauseTime()
    {
        Time.timeScale = 0;
    }

    public void ReturnPlay()
    {
        Time.timeScale = 1;
    }
}
