/*
 * A rolling-pin minigame, with this object as the pin. Vertical drags move it between local y -3.8
 * and -1 and spin Pin3D. Each time the pin touches a collider tagged CookingFoodIngredient, it
 * counts one roll. The dough shows its finished sprite and the counter goes up; after 0.3 s the
 * pin returns and the dough resets. Every EachOneCount rolls reveal the next FinishedDough.
 * Reaching MaxAction rolls hides the dough and BearObj, stops drag movement and flags the next
 * step. WASD keys also move the pin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Roll_Action : Food_Action
{
    public GameObject BearObj;
    public GameObject DenoScrObj, SumScrObj;
    /// <summary>
    /// Number displays: denoScr shows rolls done and sumScr shows MaxAction.
    /// </summary>
    NumberCtrl denoScr, sumScr;
    GameObject Pin;
	[Tooltip("擀麵棍物件")]
	public GameObject Pin3D;
    public GameObject OriginalLocationObj;
    Vector3 mousePosition;
    Vector3 preLocation;
    float OffsetX;
    float OffsetY;
    bool canMove;
    //麵團ㄉ
    [Tooltip("麵團物件")]
    public GameObject DoughComp;
    SpriteRenderer DoughCompSR;
    [Tooltip("麵團原始圖")]
    public Sprite DoughCompOriginal;
    [Tooltip("麵團完成圖")]
    public Sprite DoughCompFinish;
    [Tooltip("完成的物品(隱藏)，依順序開啟。")]
    public GameObject[] FinishedDough;
    [Tooltip("一共要做幾組，上限為完成的物品數")]
    public int DoughCount;
    [Tooltip("一組要擀幾次")]
    public int EachOneCount;
    int currentProcess;
    /// <summary>
    /// Local y limits for the pin.
    /// </summary>
    float upperBound = -1, lowerBound = -3.8f;
    [Tooltip("麵團完成後到下一階段開始的間格時間")]
    public float IntervalTime = 1.5f;

    void Start()
    {
        ActionType_ForTutorial = ActionType_Tutorial.ActionType_Roll;
        InitializeRoll();
    }

	void Update()
	{
		// Keyboard nudges of 0.04 units per frame in local space, with no bounds or pause check.
		if (Input.GetKey(KeyCode.W))
		{
			Pin.transform.Translate(new Vector3(0, 0.04f, 0));
		}
		if (Input.GetKey(KeyCode.A))
		{
			Pin.transform.Translate(new Vector3(-0.04f, 0, 0));
		}
		if (Input.GetKey(KeyCode.S))
		{
			Pin.transform.Translate(new Vector3(0, -0.04f, 0));
		}
		if (Input.GetKey(KeyCode.D))
		{
			Pin.transform.Translate(new Vector3(0.04f, 0, 0));
		}
	}

    public void OnMouseDown()
    {
        // Ignores clicks while paused.
        if (Time.timeScale.Equals(0)) { return; }
        mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Baseline for the drag deltas computed in OnMouseDrag.
        preLocation = mousePosition;
        OffsetX = Pin.transform.position.x - mousePosition.x;
        OffsetY = 0;
    }

    public void OnMouseDrag()
    {
        if (Time.timeScale.Equals(0)) { return; }
        if (canMove)
        {
            mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition); ;
            Vector3 Direction = mousePosition - preLocation;
            // Keeps only the vertical part of the drag.
            Direction.x = 0;
            Direction.z = 0;

            // Snaps an overshoot back onto the bound first; the range check below is inclusive, so
            // a pin at a bound can still move.
            if (Pin.transform.localPosition.y >= upperBound)
            {
                Pin.transform.localPosition = new Vector3(Pin.transform.localPosition.x, upperBound, 0);
            }
            if (Pin.transform.localPosition.y <= lowerBound)
            {
                Pin.transform.localPosition = new Vector3(Pin.transform.localPosition.x, lowerBound, 0);
            }

			if (Pin.transform.localPosition.y <= upperBound && Pin.transform.localPosition.y >= lowerBound && !Direction.Equals(Vector3.zero))
			{
				// Moves along the camera's axes by the pointer delta.
				Pin.transform.Translate(Direction, Camera.main.transform);
				// Spin direction follows drag direction, 3 degrees per drag frame.
				if (Direction.y < 0)
				{
					Pin3D.transform.Rotate(0, 3, 0);
				}
				else
				{
					Pin3D.transform.Rotate(0, -3, 0);
				}
			}
            // Updated every frame so each delta covers one frame only.
            preLocation = mousePosition;
        }
    }

    public void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag.Equals("CookingFoodIngredient"))
        {
            if (DoughCompSR == null)
            {
                DoughCompSR = DoughComp.GetComponent<SpriteRenderer>();
            }
            DoughCompSR.sprite = DoughCompFinish;
            // Disables the touched collider so one pass counts once; RestRollStatus re-enables
            // DoughComp's collider.
            coll.GetComponent<Collider2D>().enabled = false;
            SoundPlayer.PlaySFX(SoundEffectClip);
            StartCoroutine(SetDoughStatus());            
        }
    }
    void InitializeRoll()
    {
        Pin = this.gameObject;
        OriginalLocationObj.transform.position = Pin3D.transform.position;
        // Clamped to 1..FinishedDough.Length.
        DoughCount = Mathf.Clamp(DoughCount, 1, FinishedDough.Length);
        foreach (GameObject item in FinishedDough)
        {
            item.SetActive(false);
        }
        denoScr = DenoScrObj.GetComponent<NumberCtrl>();
        denoScr.UpdateNumber(0, false);
        sumScr = SumScrObj.GetComponent<NumberCtrl>();
        sumScr.Number = (int)MaxAction;
        sumScr.UpdateNumber((int)MaxAction, false);
        canMove = true;
    }

    IEnumerator SetDoughStatus()
    {
        CurrentAction += 1;
        denoScr.UpdateNumber((int)CurrentAction, true);
        yield return new WaitForSeconds(0.3f);

        // Example: EachOneCount 3 reveals FinishedDough[0] on roll 3 and FinishedDough[1] on roll
        // 6.
        if (CurrentAction >= (currentProcess + 1) * EachOneCount)
        {
            currentProcess += 1;
            OnDoughFinish();
        }

        // The finish check runs before the reset, so a finished dough is hidden before its
        // collider is enabled again.
        CheckUserFinishRoll();
        RestRollStatus();
    }

    void OnDoughFinish()
    {
        FinishedDough[currentProcess - 1].SetActive(true);
    }

    void CheckUserFinishRoll()
    {
        // Exact match works because CurrentAction rises in steps of 1, but only if MaxAction is a
        // whole number.
        if (CurrentAction == MaxAction)
        {
            SendActionFinish();
        }
    }

    void RestRollStatus()
    {
        Pin.transform.position = OriginalLocationObj.transform.position;
        DoughCompSR.sprite = DoughCompOriginal;
        DoughComp.GetComponent<Collider2D>().enabled = true;        
    }

    void SendActionFinish()
    {
        print("RollFinish!!!");
        DoughComp.SetActive(false);
        BearObj.SetActive(false);
        canMove = false;
        IsFoodChangeNextStep = true;
    }

    public override void SettingActionStatusType()
    {

    }
}
