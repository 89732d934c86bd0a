/*
 * Shapes maxProcess pieces one after another. Each press steps mainFood through the allStates
 * sprites. Once the last sprite shows, a release or exit turns the piece into the next
 * finishedItems entry and swaps the hint for a short OK effect. If pieces remain, InitValue starts
 * the next one. IsFoodChangeNextStep is set when CurrentProcess equals maxProcess.
 */
using UnityEngine;

public class ShapingFinger_Action : Food_Action {
    [Tooltip("將食物主體放在這上面(主體上要掛Collider+ShapingFingerOnFood)")]
    public GameObject mainFood;
    public GameObject bearPaw;
    [Tooltip("將所有轉換的狀態Sprite放入此格")]
    public Sprite[] allStates;
    [Tooltip("將所有完成品依照順序放入此格")]
    public GameObject[] finishedItems;
    [Tooltip("一共要做幾份，此格的數字不會超過預設好的完成品的數量，另外需要和前步驟的包鳳梨餡顆數相同")]
    public int maxProcess;
    private int max;
    private int Current;
    private int CurrentProcess;
    private GameObject lockPoint;
    public void Start()
    {
        InitValue();
        IsFoodChangeNextStep = false;
        ActionType_ForTutorial = ActionType_Tutorial.ActionType_ShappingFinger;
        max = allStates.Length - 1;
        // max is the number of steps per piece: with 4 sprites and maxProcess 3, max is 3 and
        // MaxAction is 9.
        MaxAction = max * maxProcess;
        CurrentAction = 0;
        mainFood.GetComponent<SpriteRenderer>().sprite = allStates[0];
    }
    public void InitValue()
    {
        Current = 0;

        mainFood.GetComponent<SpriteRenderer>().sprite = allStates[0];
        // Each call spawns a fresh hint at the first child's position. DetectChangeAnotherOne
        // destroys the previous hint before calling this again, so only one exists at a time.
        lockPoint = Instantiate(Resources.Load("Cooking/Prefab/BearPaw/Bear's_Paw_Hint") ,transform.GetChild(0).position, Quaternion.identity) as GameObject;
        lockPoint.transform.parent = transform;
    }
    private void Update()
    {
        LimitNumber();
    }

    public void LimitNumber()
    {
        // Keeps maxProcess between 1 and the number of finished items, so
        // finishedItems[CurrentProcess - 1] stays in range.
        maxProcess = Mathf.Clamp(maxProcess, 1, finishedItems.Length);
    }

    public void ChangeState()
    {
        if (CurrentProcess <= maxProcess)
        {
            if (Current < max)
            {
                Current++;
                CurrentAction++;
                mainFood.GetComponent<SpriteRenderer>().sprite = allStates[Current];
                SoundPlayer.PlaySFX(SoundEffectClip);
            }
        }
    }
    public void DetectChangeAnotherOne()
    {
        // After the last piece Current is not reset, so later releases raise CurrentProcess past
        // maxProcess, where neither guarded block runs again.
        if (Current >= max)
        {
            mainFood.GetComponent<SpriteRenderer>().sprite = null;
            CurrentProcess++;
            if (CurrentProcess <= maxProcess)
            {
                finishedItems[CurrentProcess - 1].SetActive(true);
                GameObject OKLittle;
                OKLittle = Instantiate(Resources.Load("CookingAction/Spread_Action/OKLittle"), transform.GetChild(0).transform.position - new Vector3(0, 0.2f, 0), Quaternion.identity) as GameObject;
                Destroy(OKLittle, 0.5f);
                Object.DestroyImmediate(lockPoint);
            }
            if (CurrentProcess < maxProcess)
            {
                InitValue();
            }
            // E.g. with maxProcess 2, the first finish activates finishedItems[0] and
            // reinitializes, and the second activates finishedItems[1] and sets the flag.
            if (CurrentProcess == maxProcess)
            {
                IsFoodChangeNextStep = true;
            }
        }
    }


    public override void SettingActionStatusType()
    {
        
    }
}
