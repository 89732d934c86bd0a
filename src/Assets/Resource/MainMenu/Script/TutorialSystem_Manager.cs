/*
 * Steps through the tutorial screens. Teach starts at the first screen unless the PlayerPrefs key
 * is already 1. Each NextStep hides the current screen and shows the next one, and saves the key
 * after the last screen.
 */
using UnityEngine;

/// <summary>
/// 主選單的新手導引: 第一次進入時依序顯示導引畫面, 看完後記錄在 PlayerPrefs
/// </summary>
public class TutorialSystem_Manager : MonoBehaviour
{
    [Tooltip("導引畫面, 依序顯示")]
    public GameObject[] TeachSteps;
    public string TeachKey = "TutorialSystem_MainMenu";

    /// <summary>
    /// -1 means no screen is shown yet, so the first NextStep shows index 0.
    /// </summary>
    private int currentStep = -1;

    public void Teach()
    {
        if (PlayerPrefs.GetInt(TeachKey, 0) == 1 || TeachSteps == null || TeachSteps.Length == 0)
        {
            return;
        }
        currentStep = -1;
        NextStep();
    }

    /// <summary>
    /// 導引畫面上的按鈕: 下一步, 最後一步之後結束導引
    /// </summary>
    public void NextStep()
    {
        if (currentStep >= 0 && currentStep < TeachSteps.Length)
        {
            TeachSteps[currentStep].SetActive(false);
        }
        currentStep++;
        if (currentStep < TeachSteps.Length)
        {
            TeachSteps[currentStep].SetActive(true);
        }
        else
        {
            PlayerPrefs.SetInt(TeachKey, 1);
            PlayerPrefs.Save();
        }
    }
}
