using UnityEngine;

public class PlayerOwnTimer : MonoBehaviour
{
    HuntingController huntingController;

    /// <summary>
    /// 玩家失神時間計時器
    /// </summary>
    public float playerFaintTimer;

    /// <summary>
    /// (射擊) 計時器
    /// </summary>
    public float timerForGunShot;

    /// <summary>
    /// (射擊) CD 時間
    /// </summary>
    public float gunCoolDown;

    /// <summary>
    /// 狩獵者失神時間
    /// </summary>
    public float faintTime;

    // Use this for initialization
    void Start()
    {
        huntingController = Camera.main.GetComponent<HuntingController>();

        // Both values are copied once from the HuntingController on the main camera. Later changes
        // there are not picked up.
        faintTime = huntingController.bearFaintTime;

        gunCoolDown = huntingController.bearShootCD;
    }

    // Update is called once per frame
    void Update()
    {
        // Both timers only count up. Nothing in this class resets them.
        playerFaintTimer += Time.deltaTime;

        timerForGunShot += Time.deltaTime;
    }
}
