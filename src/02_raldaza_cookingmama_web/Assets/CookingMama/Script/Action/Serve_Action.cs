/*
 * Lets the player drag finished food to serve it. ServeModel_Data_EventArgs carries this
 * controller, the food's type, sprite, prefab and position to listeners. Start uses food.InitType
 * to pick the listeners: RoleManager and the first three CookingManager lockers, or the
 * MyRestaurantInnerManager food plates. While dragging, the food follows the pointer through its
 * Rigidbody2D and raises Send_Serve_Tips every fifth frame. Letting go, or dragging above world y
 * 3, raises Send_ServeOver_Tips and glides the food back to its start. ServeMod mirrors the drag
 * state into CookingManager.IsMoveing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class ServeModel_Data_EventArgs : System.EventArgs
{
    public Serve_Action ServeCtrl { get; set; }
    public Vector3 FoodPos { get; set; }
    public int FoodType { get; set; }
    public Sprite FoodSprite { get; set; }
    public GameObject FoodPrefab { get; set; }
}

public class Serve_Action : Food_Action
{
    [HideInInspector]
    public Rigidbody2D FoodRigi;
    public GameObject FoodSprite;
    [HideInInspector]
    public Animator Food_ErrorTips;
    private Transform TargetZoom;
    private Collider2D Target;
    UI_Lockers tempLcoker;
    Vector3 OriginalPoint;
    bool _ServeMod;
    /// <summary>
    /// The setter also pushes the value to CookingManager.IsMoveing when that instance exists.
    /// </summary>
    public bool ServeMod
    {
        get
        {
            return this._ServeMod;
        }

        set
        {
            this._ServeMod = value;
            if (CookingManager.instance != null)
            {
                CookingManager.instance.IsMoveing = value;
            }
        }
    }

    /// <summary>
    /// While true, drags are ignored, but OnMouseUp still sends the over event and returns the
    /// food.
    /// </summary>
    public bool CardEffect_Freeze;
    public event System.EventHandler<ServeModel_Data_EventArgs> Send_Serve_Tips, Send_ServeOver_Tips;
    [HideInInspector]
    public UnityEvent Custom_Init;
    [HideInInspector]
    public UnityAction Custom_Init_Content;

    /// <summary>
    /// One args object is reused; only FoodPos changes between raises.
    /// </summary>
    ServeModel_Data_EventArgs ServeData_Info;
    /// <summary>
    /// World y range and matching scale range for the sprite's size by height.
    /// </summary>
    float minPos = -2.3f, maxPos = -0.3f, minScale = 0.4f, maxScale = 1;
    void Start()
    {
        // InitType 1 wires the restaurant plates; any other value wires the kitchen.
        switch (food.InitType)
        {
            default:
                Custom_Init_Content = delegate ()
                {
                    Init_Event();
                };
                break;
            case 1:
                Custom_Init_Content = delegate ()
                {
                    Init_Event_MRI();
                };
                break;
        }
        ActionType_ForTutorial = ActionType_Tutorial.ActionType_Serve;
        OriginalPoint = transform.localPosition;
        FoodRigi = GetComponent<Rigidbody2D>();
        Food_ErrorTips = FoodSprite.GetComponent<Animator>();
        ServeData_Info = new ServeModel_Data_EventArgs();
        ServeData_Info.ServeCtrl = this;
        ServeData_Info.FoodType = food.FoodType;
        ServeData_Info.FoodSprite = food.Food_Sprite;
        ServeData_Info.FoodPrefab = food.Food_Prefab;
        // Added and then invoked at once, so the subscriptions happen in Start.
        Custom_Init.AddListener(Custom_Init_Content);
        Custom_Init.Invoke();
    }

    void Init_Event()
    {
        Send_Serve_Tips += RoleManager.instance.Get_Send_FoodTips_Event;
        Send_ServeOver_Tips += RoleManager.instance.Get_Send_FoodTips_Over_Event;
        // Needs at least three lockers in CookingManager.
        for (int i = 0; i < 3; i++)
        {
            Send_Serve_Tips += CookingManager.instance.Lockers[i].Get_Serve_Event;
            Send_ServeOver_Tips += CookingManager.instance.Lockers[i].Get_ServeOver_Event;
        }
    }

    void Init_Event_MRI()
    {
        foreach (var item in MyRestaurantInnerManager.instance.FoodPlate)
        {
            Send_Serve_Tips += item.Get_FoodTips_Event;
            Send_ServeOver_Tips += item.Get_FoodTipsOver_Event;
        }
    }
    void LateUpdate()
    {
        if (Time.timeScale > 0)
        {
            if (FoodSprite.transform.localScale.y <= maxScale && FoodSprite.transform.position.y > minPos)
            {
                // Example: y -1.3 gives 0.5 * 0.6 + 0.4 = 0.7; y -0.3 gives 0.4, and y 0.7 gives
                // 0.1, clamped to 0.2.
                float TempX = (((maxPos - FoodSprite.transform.position.y) / (maxPos - minPos)) * (maxScale - minScale)) + minScale;
                TempX = Mathf.Clamp(TempX, 0.2f, 1);
                FoodSprite.transform.localScale = new Vector3(TempX, TempX, 1);
            }
            else
            {
                // At or below minPos, or when already larger than maxScale, the sprite is set back
                // to full size.
                if (FoodSprite.transform.localScale != new Vector3(maxScale, maxScale, 1))
                {
                    FoodSprite.transform.localScale = new Vector3(maxScale, maxScale, 1);
                }
            }
        }
    }
    void OnMouseDrag()
    {
        if (CardEffect_Freeze) { return; }
        if (Time.timeScale > 0)
        {
            if (ServeMod == false)
            {
                ServeMod = true;
            }
        }

        if (Time.timeScale > 0)
        {
            Vector2 TempDis = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Crossing world y 3 ends the drag as if the pointer were released.
            if (TempDis.y > 3)
            {
                Send_Serve_Over();
                StartCoroutine(MoveTo_Original());
            }
            else
            {
                // Sent every fifth frame.
                if ((Time.frameCount % 5).Equals(0))
                {
                    Send_Serve_Start();
                }
                // Moves through the physics body rather than the transform.
                FoodRigi.MovePosition(TempDis);
            }
        }
    }
    void OnMouseUp()
    {
        Send_Serve_Over();
        StartCoroutine(MoveTo_Original());
    }

    public IEnumerator MoveTo_Original()
    {
        float TempDis = Vector2.Distance(transform.localPosition, OriginalPoint);
        while (TempDis > 0.01f)
        {
            TempDis = Vector2.Distance(transform.localPosition, OriginalPoint);
            // Steps up to 0.5 local units per frame until within 0.01.
            Vector2 Temp = Vector2.MoveTowards(transform.localPosition, OriginalPoint, 0.5f);
            transform.localPosition = Temp;
            yield return new WaitForEndOfFrame();
        }
        // ServeMod clears only after the food is back.
        ServeMod = false;
        Target = null;
        tempLcoker = null;
    }

    /// <summary>
    /// Resets the food's step display to the blue round button sprite and progress 0 of 1 for
    /// TableType, then raises the step, action and table-type events in that order.
    /// </summary>
    public void Reset_Sprite_Type(int TableType)
    {
        FoodStepChangeEventArgs TempInfoStep = new FoodStepChangeEventArgs();
        FoodActionChangeEventArgs TempInfoAction = new FoodActionChangeEventArgs();
        string TempColorSprite = "Cooking/Sprite/UI_Button/Button/Blue/action_01_round_background_b";
        Sprite TempAssist = Resources.Load<Sprite>(TempColorSprite);
        TempInfoStep.TableType = TableType;
        TempInfoStep.FoodActionStatus.Action_Sprite = TempAssist;
        TempInfoAction.CurrentAction = 0;
        TempInfoAction.MaxAction = 1;
        food.OnStepChangeEvent(TempInfoStep);
        food.OnActionChangeEvent(TempInfoAction);
        food.OnTableTypeChangeEvent(TempInfoStep);
    }

    public override void SettingActionStatusType()
    {

    }

    public void Send_Serve_Start()
    {
        ServeData_Info.FoodPos = transform.position;
        Send_Serve_Tips(this, ServeData_Info);
    }

    public void Send_Serve_Over()
    {
        Send_ServeOver_Tips(this, ServeData_Info);
    }
}
