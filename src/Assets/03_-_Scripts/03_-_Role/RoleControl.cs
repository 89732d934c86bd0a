/*
 * Drives one restaurant customer from its arrival to its departure, using coroutines that walk the
 * sprite, run its wait timer and raise StepEvent after each stage so listeners can advance it. Its
 * food request goes to CookingManager through FoodEvent in Start. Serving is judged by the drag
 * callbacks Get_FoodTips_Event and Get_FoodTipsOver_Event, and OnMouseDown starts cooking or
 * redeems a VIP order. Waiting too long raises water and VIP orders through OrderEvent. The
 * Set_RoleType setter binds the rating, checkout and VIP callbacks on EventCtrl, so the checkout
 * behaviour differs by customer type. StepData, FoodData and OrderData are reused event-argument
 * instances that are mutated and re-sent rather than recreated.
 */
using System;
using System.Collections;
using UnityEngine;
public class RoleControl : MonoBehaviour
{
    public Role_Type RoleType = new Role_Type();
    public Role_Data DataCtrl;
    public Role_Effect EffectCtrl;
    public RoleActionData AnimationCtrl;
    public SpriteRenderer SpriteCtrl;
    public SpriteRenderer FoodTipsSprite;
    public GameObject MoneyCtrl;

    /// <summary>
    /// Backing value for RoleLayer, which also derives the sorting orders of the effect and
    /// food-tip renderers from it.
    /// </summary>
    [SerializeField] private int roleLayer;
    [HideInInspector] public BoxCollider2D collider;
    /// <summary>
    /// Escalation level of the wait timer: 0 means nothing has been requested, 1 after the water
    /// order, 2 after the VIP stage has been offered.
    /// </summary>
    [HideInInspector] public int WaitTime_Step;
    /// <summary>
    /// True while the food tip shows the VIP meal icon; OnMouseDown then redeems a VIP order
    /// instead of starting to cook.
    /// </summary>
    private bool VIPOrder_Model;
    private Animator Food_Tips;
    #region [EventHandler]
    public Step_Data_EventArgs StepData;
    public event EventHandler<Step_Data_EventArgs> StepEvent;

    public Food_Data_EventArgs FoodData;
    public event EventHandler<Food_Data_EventArgs> FoodEvent;

    public Order_Data_EventArgs OrderData;
    public event EventHandler<Order_Data_EventArgs> OrderEvent;

    public event EventHandler<Food_Data_EventArgs> BillUpdata;

    private FoodStepChangeEventArgs TableTypeArgs;
    public event EventHandler<FoodStepChangeEventArgs> SetTableType;

    public EventHandler Send_FristVIPOrder;
    #endregion
    #region [Event]
    public Role_Event EventCtrl;

    private ServeModel_Data_EventArgs Serve_Client;
    public Coroutine WaitTimer;
    /// <summary>
    /// Only the MoveAction overload that takes an action stores its coroutine here, so OnMouseDown
    /// can stop a running-away cheapskate.
    /// </summary>
    private Coroutine CHEAPSKATE_Move;
    #endregion
    private void OnEnable()
    {
        // OnEnable runs before Start, so these instances already exist when Start assigns their
        // Role.
        this.StepData = new Step_Data_EventArgs();
        this.FoodData = new Food_Data_EventArgs();
        this.OrderData = new Order_Data_EventArgs();

        this.collider = GetComponent<BoxCollider2D>();
        // Fixed click and hit area for the customer, tall and narrow around the sprite.
        this.collider.size = new Vector2(0.4F, 2.2F);

        // Assignment replaces any existing subscribers, leaving CookingManager.Get_Food_Data as
        // the single handler that Start invokes.
        this.FoodEvent = new EventHandler<Food_Data_EventArgs>(CookingManager.instance.Get_Food_Data);
    }
    #region [Customer - Animation]
    void Start()
    {
        // Reading this.Speed through the property getter also applies the animator speed derived
        // from DataCtrl.Speed.
        this.Speed = DataCtrl.Speed;
        this.StepData.Role = this;
        this.FoodData.Role = this;

        // Assigning the field to itself runs the setter, which binds the EventCtrl callbacks for
        // this RoleType.
        this.Set_RoleType = RoleType;
        this.StepData.Step = Step_Type.WaitTime_OutDoor;
        this.Serve_Client = new ServeModel_Data_EventArgs();

        this.FoodTipsSprite.gameObject.SetActive(false);
        this.Food_Tips = this.FoodTipsSprite.GetComponent<Animator>();

        // Asks the kitchen for this customer's dish; FoodData.Role lets the handler write the food
        // data back to this instance.
        FoodEvent.Invoke(this, FoodData);
    }
    public void OnMouseDown()
    {
        // Clicks are ignored while the game is paused (timeScale 0).
        if (Time.timeScale > 0)
        {
            //[Check_MealTips_Active]
            if (this.FoodTipsSprite.gameObject.activeSelf == true && VIPOrder_Model == false)
            {

                // Cooking uses the kitchen slot selected in CookingManager.KitchenNum; if that
                // slot is busy, the tip plays its Error animation instead.
                int KitchenKey = CookingManager.KitchenNum;
                if (CookingManager.instance.Kitchen[KitchenKey].IsUse == false)
                {
                    CookingManager.instance.Kitchen[KitchenKey].IsUse = true;

                    GameObject Food = GameObject.Instantiate(this.FoodData.Food_Prefab);
                    // The dish is parented to the slot's pot at local zero and watches the slot's
                    // step button, so the kitchen UI drives its cooking steps.
                    Food.transform.parent = CookingManager.instance.Kitchen[KitchenKey].Kitchen_Pot.transform;
                    Food.transform.localPosition = Vector3.zero;

                    Food food = Food.GetComponent<Food>();
                    food.Food_Sprite = this.FoodData.Food_Sprite;
                    food.Food_Prefab = this.FoodData.Food_Prefab;
                    food.AddFoodStepStatusWatcher(CookingManager.instance.Kitchen[KitchenKey].FoodStep_Btn);
                }
                else
                {
                    Food_Tips.SetTrigger("Error");
                }
            }
            else if (this.FoodTipsSprite.gameObject.activeSelf == true)
            {
                // A VIP order needs at least one VIP voucher and an active VIP prompt. It resets
                // the wait time and sends a VIPOrder at the current escalation level.
                if ((int)UnitySingleton<PlayerData>.Instance.VIPData.VIP_Amount > 0 && VIPOrder_Model)
                {
                    this.VIPOrder_Model = false;
                    this.DataCtrl.WaitTime = 0;
                    this.Send_OrderEvent(WaitTime_Step, Order_Type.VIPOrder);
                    this.FoodTipsSprite.gameObject.SetActive(false);
                }
                else
                {
                    //[顧客提示] - 沒有Vip兌換券或其他原因
                    Food_Tips.SetTrigger("Error");
                }
            }
            else if (this.FoodTipsSprite.gameObject.activeSelf == false)
            {
                // With no tip showing, a click matters only for a cheapskate that is running away
                // (step RunAwake).
                switch (this.StepData.Step)
                {
                    case Step_Type.RunAwake:
                        //[額外處理] - 小氣客人後期的連點
                        StopCoroutine(CHEAPSKATE_Move);
                        this.AnimationCtrl.RunAway_Idle_Action();
                        Action Branch = new Action(() =>
                        {
                            Checkout_Event_Common();
                            Destroy(this.gameObject);
                        });
                        SkipStepAction(Branch, 2);
                        break;
                }
            }
        }
    }
    #endregion
    #region [Customer - Setter & Getter & Function]
    public Role_Type Set_RoleType
    {
        get { return this.RoleType; }
        set
        {
            // The switch reads the stored RoleType, not value. Start assigns the field to itself,
            // so the two match there. The cheapskate case assigns no VIPOrder_Event.
            switch (this.RoleType)
            {
                case Role_Type.NORMAL_CUSTOMER:
                    this.EventCtrl.Rating_Event = () => { RatingEvent_Common(); };
                    this.EventCtrl.Checkout_Event = () => { Checkout_Event_Common(); };
                    this.EventCtrl.VIPOrder_Event = () => { VIP_Order_Event(); };
                    break;
                case Role_Type.CHEAPSKATE:
                    this.EventCtrl.Rating_Event = () => { RatingEvent_Common(); };
                    this.EventCtrl.Checkout_Event = () => { Checkout_Event_Cheapskate(); };
                    break;
                case Role_Type.PICKY_CUSTOMER:
                    this.EventCtrl.Rating_Event = () => { RatingEvent_Common(); };
                    this.EventCtrl.Checkout_Event = () => { Checkout_Event_PickyCustomer(); };
                    this.EventCtrl.VIPOrder_Event = () => { VIP_Order_Event_Picky(); };
                    break;
                case Role_Type.ANGRY_CUSTOMER:
                    this.EventCtrl.Rating_Event = () => { RatingEvent_Common(); };
                    this.EventCtrl.Checkout_Event = () => { Checkout_Event_Common(); };
                    this.EventCtrl.VIPOrder_Event = () => { VIP_Order_Event(); };
                    break;
            }
            this.RoleType = value;
        }
    }
    public int RoleLayer
    {
        get { return this.roleLayer; }
        set
        {
            this.roleLayer = value;
            // Fixed stacking above the body sprite: tip child at +1, tip at +2, smoke effect at
            // +3. For example, a layer of -190 gives -190, -189, -188 and -187.
            this.SpriteCtrl.sortingOrder = this.roleLayer;
            this.EffectCtrl.Effect_SmokeFire.sortingOrder = this.roleLayer + 3;
            this.FoodTipsSprite.sortingOrder = this.roleLayer + 2;
            this.FoodTipsSprite.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = this.roleLayer + 1;
        }
    }
    public float Speed
    {
        get
        {
            
            // The animator runs at Speed / 0.1, so a speed of 0.05 plays animations at half rate.
            // Because Move reads this getter on every tick, the animator follows later Speed
            // changes.
            float animationChangeSpeed = (1 * (this.DataCtrl.Speed / 0.100f));
            this.AnimationCtrl.RoleAnimator.speed = animationChangeSpeed;
            this.AnimationCtrl.RoleChair.speed = animationChangeSpeed;
            return this.DataCtrl.Speed;
        }
        set { this.DataCtrl.Speed = value; }
    }
    public void MoveAction(Vector3 tempPos) { StartCoroutine(Move(tempPos)); }
    public void MoveAction(Vector3 tempPos,Action function) { CHEAPSKATE_Move = StartCoroutine(Move(tempPos,function)); }
    public void MoveAction(Vector3 tempPos, int SetLayer, Action function) { StartCoroutine(Move(tempPos, SetLayer, function)); }
    public void MoveAction(Rigidbody2D Current, Vector3 Target, Action Function) { StartCoroutine(Move(Current, Target, Function)); }
    /// <summary>
    /// Starts a single wait timer only when none is recorded, so repeated calls do not stack
    /// timers, while each call still schedules its own Check_Step.
    /// </summary>
    public void WaitAction(Action Function, float WaitTimeMax)
    {
        if (WaitTimer == null)
        {
            WaitTimer = StartCoroutine(Timer(WaitTimeMax));
        }
        StartCoroutine(Check_Step(Function, WaitTimeMax));
    }
    public void SkipStepAction(Action function, float DelayTime) { StartCoroutine(Skip_Step(function, DelayTime)); }
    public void Get_Service(float Bonus)
    {
        // Service such as tea lowers the accumulated wait time by Bonus, except while the customer
        // is eating or leaving. The tea counter is bumped only when a CookingManager exists.
        if (this.StepData.Step != Step_Type.EXIT && this.StepData.Step != Step_Type.Eating)
        {
            this.DataCtrl.WaitTime -= Bonus;

            if (CookingManager.instance != null)
                CookingManager.AC_ServeTeaCount += 1;
        }
    }
    public void Set_Food_Data()
    {
        // Shows the requested dish above the customer, using the sprite filled in by the kitchen's
        // food-data handler.
        this.FoodTipsSprite.sprite = this.FoodData.Food_Sprite;
        this.FoodTipsSprite.gameObject.SetActive(true);
    }
    public void Send_BillUpadta()
    {
        BillUpdata.Invoke(this, FoodData);
        SoundPlayer.Cash();
    }
    private void Check_WaitStatus(Step_Type TargetStep)
    {
        Step_Type currentStep = this.StepData.Step;

        // Escalation is checked highest level first. At level 0, past 20 wait units, the level
        // becomes 1 and a water order is sent. At level 1, past 25 units, it becomes 2 and the VIP
        // callback runs if one is bound.
        if (currentStep.Equals(TargetStep) && DataCtrl.WaitTime > 25 && WaitTime_Step.Equals(1))
        {
            this.WaitTime_Step += 1;
            if (this.EventCtrl.VIPOrder_Event != null)
                this.EventCtrl.VIPOrder_Event();
        }
        else if (this.StepData.Step.Equals(TargetStep) && DataCtrl.WaitTime > 20 && WaitTime_Step.Equals(0))
        {
            this.WaitTime_Step += 1;
            this.Send_OrderEvent(WaitTime_Step, Order_Type.Water);
        }
    }
    public void Reset_WaitStatus()
    {
        // Clears both the escalation level and the accumulated wait so the next waiting phase
        // starts again from water.
        this.WaitTime_Step = 0;
        this.DataCtrl.WaitTime = 0;
    }
    public void Create_Money()
    {
        GameObject Coin = GameObject.Instantiate(this.MoneyCtrl);
        // The coin appears at the customer's chair point and carries the dish price and chair
        // index so it can be credited to that seat.
        Coin.transform.position = RoleManager.instance.Point_Chair[this.StepData.Key].Point.position;
        MoneyControl control = Coin.GetComponent<MoneyControl>();
        control.Money = this.FoodData.Price;
        control.ChairNum = this.StepData.Key;
    }
    public void VIPBonus()
    {
        this.AnimationCtrl.Eat_Action();
        // Clearing WaitTimer allows a later WaitAction to start a new timer.
        this.DataCtrl.WaitTime = 0;
        this.WaitTimer = null;

        // The VIP meal is priced from the player's VIP level, e.g. level 2 gives 2 * 250 = 500.
        this.FoodData.Price = (int)UnitySingleton<PlayerData>.Instance.VIPData.VIP_LV * 250;
        Action Branch = new Action(() =>
        {
            this.StepData.Step = Step_Type.Eating;
        });
        // A zero delay still defers the step change to a coroutine, after which Skip_Step raises
        // StepEvent with the Eating step.
        SkipStepAction(Branch, 0);
    }
    #endregion
    #region [Customer - Effect]
    public void HighLight()
    {
        this.FoodTipsSprite.color = new Color(1f, 1f, 1f);
        // Keeps any partial alpha while fading in or out; otherwise it restores full white.
        if (SpriteCtrl.color.a != 1f)
        {
            float tempFloat = SpriteCtrl.color.a;
            SpriteCtrl.color = new Color(1, 1, 1, tempFloat);
        }
        else
        {
            SpriteCtrl.color = new Color(1, 1, 1);
        }
    }
    public void DownPlay()
    {
        // Dims the tip and the body to half brightness, keeping alpha as HighLight does, to mark a
        // customer whose dish does not match the dragged food.
        this.FoodTipsSprite.color = new Color(.5f, .5f, .5f);
        if (SpriteCtrl.color.a != 1f)
        {
            float tempFloat = SpriteCtrl.color.a;
            SpriteCtrl.color = new Color(.5f, .5f, .5f, tempFloat);
        }
        else
        {
            SpriteCtrl.color = new Color(.5f, .5f, .5f);
        }
    }
    private bool  Colider(Vector3 FoodPos)
    {
        // Hit test for dropped food: within 0.3 horizontally, and from 0.3 below to 3 above the
        // customer's origin. For example, a customer at (1, 0) accepts food at (1.2, 2), since dx
        // = 0.2 and 2 lies in (-0.3, 3).
        float tempNum = Mathf.Abs(FoodPos.x - transform.position.x);
        float height = FoodPos.y;
        if (tempNum <= .3f)
        {
            if (height > transform.position.y - .3F && height < transform.position.y + 3F)
            {
                return true;
            }
        }
        return false;
    }
    #endregion
    #region [Customer - Food Event]
    public void FoodCorrect(ServeModel_Data_EventArgs e)
    {
        this.AnimationCtrl.Eat_Action();
        this.FoodTipsSprite.gameObject.SetActive(false);
        // Resets the serving tool's sprite before its food object is destroyed at the end of this
        // method.
        e.ServeCtrl.Reset_Sprite_Type(2);
        this.DataCtrl.WaitTime = 0;
        this.WaitTimer = null;

        int KitchenKey = CookingManager.KitchenNum;
        // Frees the kitchen slot chosen by KitchenNum, which is the same index OnMouseDown used to
        // start the dish.
        CookingManager.instance.IsMoveing = false;
        CookingManager.instance.Kitchen[KitchenKey].IsUse = false;
        Action Branch = new Action(() =>
        {
            this.StepData.Step = Step_Type.Eating;
        });
        SkipStepAction(Branch, 0);
        Destroy(e.ServeCtrl.food.gameObject);
    }
    public void FoodError(ServeModel_Data_EventArgs e)
    {
        e.ServeCtrl.Food_ErrorTips.SetTrigger("Error");
    }
    public void SetLayer(int layerOrder)
    {
        this.RoleLayer = layerOrder;
    }
    #endregion
    #region [IEnumerator]
    public IEnumerator VIP_Order_Cloase()
    {
        // A VIP prompt lasts 8 seconds, then the tip reverts to the ordinary dish sprite and
        // clicks cook again.
        yield return new WaitForSeconds(8);
        this.VIPOrder_Model = false;
        this.FoodTipsSprite.sprite = this.FoodData.Food_Sprite;
    }
    private IEnumerator Move(Vector3 tempPos)
    {
        this.AnimationCtrl.Walk_Action();
        float Distance = float.PositiveInfinity;
        // Distance is measured before each step. MoveTowards never overshoots, so the last step
        // lands on the target and the loop ends on the next check. Each step covers Speed units
        // every 0.1 seconds, e.g. 0.05 gives 0.5 units per second.
        while (Distance > 0.1F)
        {
            Distance = Vector3.Distance(this.gameObject.transform.position, tempPos);
            this.transform.position = Vector3.MoveTowards(this.transform.position, tempPos, this.Speed);
            yield return new WaitForSeconds(0.1f);
        }
        this.AnimationCtrl.Idle_Action();
        // Raising StepEvent on arrival hands control back to the step listeners with the current
        // StepData.
        this.StepEvent.Invoke(this, StepData);
    }
    private IEnumerator Move(Vector3 tempPos, Action function)
    {
        float Distance = float.PositiveInfinity;
        while (Distance > 0.1F)
        {
            Distance = Vector3.Distance(this.gameObject.transform.position, tempPos);
            this.transform.position = Vector3.MoveTowards(this.transform.position, tempPos, this.Speed);
            yield return new WaitForSeconds(0.1f);
        }
        // The callback runs before StepEvent, so changes it makes to StepData are already visible
        // to the listeners.
        function();
        StepEvent.Invoke(this, StepData);
    }
    private IEnumerator Move(Vector3 tempPos, int SetLayer, Action function)
    {
        this.AnimationCtrl.Walk_Action();
        float Distance = float.PositiveInfinity;
        while (Distance > 0.1F)
        {
            Distance = Vector3.Distance(this.gameObject.transform.position, tempPos);
            this.transform.position = Vector3.MoveTowards(this.transform.position, tempPos, this.Speed);
            yield return new WaitForSeconds(0.1f);
        }
        function();
        // Delays the layer change by half a second of animation time; at animator speed 0.5 it
        // waits one second.
        yield return new WaitForSeconds(0.5f / this.AnimationCtrl.RoleAnimator.speed);
        this.RoleLayer = SetLayer;
        StepEvent.Invoke(this, StepData);
    }
    private IEnumerator Move(Rigidbody2D Current, Vector3 Target, Action Function)
    {
        float Distance = float.PositiveInfinity;
        while (Distance > 0.1F)
        {
            Distance = Vector3.Distance(Current.position, Target);
            // Moves the rigidbody at a fixed 0.3 per 0.02 second tick, independent of Speed, and
            // raises no StepEvent.
            Current.MovePosition(Vector3.MoveTowards(Current.position, Target, 0.3f));
            yield return new WaitForSeconds(0.02f);
        }
        Function();
    }
    private IEnumerator Timer(float WaitTimeMax)
    {
        // Wait time grows by 0.1 every 0.1 seconds, about one unit per second, until WaitTimeMax.
        // Both waiting steps are checked because only the one that matches the current step can
        // escalate.
        while (DataCtrl.WaitTime < WaitTimeMax)
        {
            DataCtrl.WaitTime += 0.1F;
            Check_WaitStatus(Step_Type.WaitTime_OutDoor);
            Check_WaitStatus(Step_Type.WaitTime_Order);
            this.AnimationCtrl.Wait_Action(DataCtrl.WaitTime);
            yield return new WaitForSeconds(0.1F);
        }
    }
    private IEnumerator Check_Step(Action tempAction, float WaitTimeMAX)
    {
        // Below the limit, StepEvent is raised again after 2 seconds so listeners can reconsider
        // the step; at or past it, the timeout action runs instead.
        if (DataCtrl.WaitTime < WaitTimeMAX)
        {
            yield return new WaitForSeconds(2);
            StepEvent.Invoke(this, StepData);
        }
        else
        {
            if (tempAction != null)
                tempAction();
        }
    }
    private IEnumerator Skip_Step(Action function, float DlelayTime)
    {
        // Runs the optional callback after the delay and then always raises StepEvent, so a null
        // function only re-announces the current step.
        yield return new WaitForSeconds(DlelayTime);
        if (function != null)
            function();
        StepEvent.Invoke(this, StepData);
    }
    #endregion
    #region [Customer - Animation Event]
    /* [Customer Food Event] */
    /// <summary> (Event) 顧客接收食物傳送事件 - 顯示效果(進入圓圈) </summary>
    public void Get_FoodTips_Event(object sender, ServeModel_Data_EventArgs e)
    {

        // Only a customer whose dish matches the dragged food is highlighted and remembers the
        // serve arguments. While ordering, it grows to 0.75 scale when the food is over its hit
        // area.
        if (this.FoodData.Food_Type != e.FoodType)
        {
            DownPlay();
        }
        else
        {
            Serve_Client = e;
            HighLight();
            if (this.StepData.Step.Equals(Step_Type.WaitTime_Order))
            {
                if (Colider(e.FoodPos))
                {
                    this.SpriteCtrl.transform.localScale = new Vector3(.75f, .75f, .75f);
                }
                else
                {
                    this.SpriteCtrl.transform.localScale = new Vector3(.625f, .625f, .625f);
                }
            }
        }
    }
    /// <summary> (Event) 顧客接收食物傳送事件 - 顯示效果(離圓圈) </summary>
    public void Get_FoodTipsOver_Event(object sender, ServeModel_Data_EventArgs e)
    {
        // On release, serving applies only in the WaitTime_Order step. A wrong dish over the
        // customer triggers the tool's error animation, and a right one is served. Both outcomes
        // end with normal highlight and scale.
        if (this.StepData.Step.Equals(Step_Type.WaitTime_Order))
        {
            if (this.FoodData.Food_Type != e.FoodType)
            {
                if (Colider(e.FoodPos))
                {
                    FoodError(e);
                }
            }
            else
            {
                if (Colider(e.FoodPos))
                {
                    FoodCorrect(e);
                }
            }
        }
        HighLight();
        this.SpriteCtrl.transform.localScale = new Vector3(.625f, .625f, .625f);
    }
    public void Get_Cancel_Scale(object sender, EventArgs e)
    {
        this.SpriteCtrl.transform.localScale = new Vector3(.625f, .625f, .625f);
    }
    public void Get_Picky_Event(object tempObj, Step_Data_EventArgs tempData)
    {
        // While this customer is at the Order_Food step, a picky event from an adjacent chair adds
        // 30 to its wait. For example, a picky customer at chair 3 affects chairs 2 and 4.
        if (this.StepData.Step.Equals(Step_Type.Order_Food))
        {
            int Key = this.StepData.Key;
            if (Key.Equals(tempData.Key - 1) || this.StepData.Key.Equals(tempData.Key + 1))
            {
                this.DataCtrl.WaitTime += 30;
            }
        }
    }
    /* [Customer Kuso Process] */ /*(Animator Event)*/
    public void Get_KusoStart_Event(object sender, EventArgs e)
    {
        // These animator-driven shock states apply only while the customer waits for food, so
        // customers in other steps ignore them.
        if (this.StepData.Step.Equals(Step_Type.WaitTime_Order))
        {
            this.AnimationCtrl.Kuso_Shock_Action(true);
        }
    }
    public void Get_Exp_Shock_Event(object sender, EventArgs e)
    {
        if (this.StepData.Step.Equals(Step_Type.WaitTime_Order))
        {
            this.AnimationCtrl.Kuso_Black_Action(true);
        }
    }
    public void Get_KusoEnd_02_Event(object sender, EventArgs e)
    {
        if (this.StepData.Step.Equals(Step_Type.WaitTime_Order))
        {
            this.AnimationCtrl.Kuso_Shock_Action(false);
            this.AnimationCtrl.Kuso_Black_Action(false);   
            this.AnimationCtrl.SitDown_Idle_Action();
            
        }
    }
    
    public void Get_Assistant_Event(object sender, EventArgs e)
    {
        // Clears the chair's warning flag and removes the customer after its residue animation has
        // 1.8 seconds to play.
        RoleManager.instance.Point_Chair[this.StepData.Key].Warning = false;
        AnimationCtrl.RunAway_Residue();
        Destroy(this.gameObject, 1.8f);
    }
    #endregion
    /*[Order Event]*/
    #region [Customer Order Event]
    public void Send_OrderEvent(int LV,Order_Type Type)
    {
        // OrderData is one shared instance, so each call overwrites the previous order's fields
        // before raising OrderEvent. A missing subscriber is logged rather than thrown.
        this.OrderData.Order_No = this.DataCtrl.No;
        this.OrderData.Order_Step = (int)StepData.Step;
        this.OrderData.Order_Level = LV;
        this.OrderData.OrderType = Type;
        this.OrderData.Target_Cs = this;
        if(this.OrderEvent !=null)
            this.OrderEvent(this, this.OrderData);
        else
            Debug.LogErrorFormat(">>> {0}未加載成功OrderEvent", this.gameObject.name);
    }
    public void RatingEvent_Common()
    {
        this.AnimationCtrl.SitDown_Nice_Action();
    }
    public void Checkout_Event_Common()
    {
        // Random.Range(0, 100) gives 0 to 99, so values 51 to 99 (49 of 100) leave a coin on the
        // chair and flag it. The bill is always sent first.
        int ran = UnityEngine.Random.Range(0, 100);
        Send_BillUpadta();
        if (ran > 50)
        {
            RoleManager.instance.Point_Chair[this.StepData.Key].Warning = true;
            this.Create_Money();
        }
        else
        {
            RoleManager.instance.Point_Chair[this.StepData.Key].Warning = false;
        }
        Destroy(this.gameObject);
    }
    #region [Normal Customer]
    public void GetVipOrder_Event_Common(object sender, EventArgs e)
    {
        VIPBonus();
    }
    public void VIP_Order_Event()
    {
        // When Item.Dice(70) is true, the customer asks for water at the current level instead of
        // offering a VIP meal.
        if (Item.Dice(70))
        {
            this.Send_OrderEvent(WaitTime_Step, Order_Type.Water);
            return;
        }
        else
        {
            this.VIPOrder_Model = true;
            // Switches the tip to the VIP icon. Send_FristVIPOrder lets a listener react to the
            // VIP offer.
            this.FoodTipsSprite.sprite = Resources.Load<Sprite>("Common/Sprite/ItemIcon/VIPMeal");
            StartCoroutine(VIP_Order_Cloase());

            if (Send_FristVIPOrder != null)
                Send_FristVIPOrder(this, new EventArgs());
        }
    }
    #endregion
    #region [Cheapskate Customer]
    public void Checkout_Event_Cheapskate()
    {
        // The chair is flagged before the coin flip; Random.Range(0, 2) returns 0 or 1, so each
        // branch is taken about half the time.
        RoleManager.instance.Point_Chair[this.StepData.Key].Warning = true;
        if (UnityEngine.Random.Range(0, 2).Equals(1))
        {
            this.Send_OrderEvent(3, Order_Type.MoneyBack);
            // Step RunAwake is what makes a click in OnMouseDown stop this escape and settle the
            // bill instead.
            this.StepData.Step = Step_Type.RunAwake;
            this.AnimationCtrl.RunAway_Action();
            // Slowed to 0.05 and dropped to layer -190 so the runaway walks slowly behind other
            // scenery while it can still be caught.
            this.Speed = 0.05f;
            this.RoleLayer = -190;
            Action Branch01 = new Action(() =>
            {
                RoleManager.instance.Point_Chair[this.StepData.Key].Warning = false;
                Destroy(this.gameObject, 0.1f);
            });
            // This overload stores its coroutine in CHEAPSKATE_Move. On arrival the chair warning
            // is cleared and the customer is destroyed.
            this.MoveAction(new Vector3(0F, 2.5F, 0F), Branch01);
        }
        else
        {
            Checkout_Event_Common();
        }
    }
    #endregion
    #region [PickyCustomer]
    public void Checkout_Event_PickyCustomer()
    {
        if (UnityEngine.Random.Range(0, 2).Equals(1))
        {
            RoleManager.instance.Point_Chair[this.StepData.Key].Warning = true;
            // Step EXIT stops Get_Service from changing the wait time during the walk out.
            this.StepData.Step = Step_Type.EXIT;
            this.AnimationCtrl.RunAway_Action();
            this.Speed = 0.05f;
            this.RoleLayer = -190;
            Action Branch01 = new Action(() =>
            {
                // The Picky order is sent on arrival with level 100. This branch destroys nothing,
                // so removal is left to whoever handles that order.
                this.Send_OrderEvent(100, Order_Type.Picky);
                this.AnimationCtrl.RunAway_Idle_Action();
            });

            this.MoveAction(new Vector3(0F, 2.5F, 0F), Branch01);
            return;
        }
        else
        {
            Checkout_Event_Common();
            return;
        }
    }
    public void VIP_Order_Event_Picky()
    {
        // Same flow as VIP_Order_Event but with Item.Dice(20), and the VIP icon is loaded through
        // ResourcesLoadingManager rather than Resources.Load.
        if (Item.Dice(20))
        {
            this.Send_OrderEvent(WaitTime_Step, Order_Type.Water);
            return;
        }
        else
        {
            this.VIPOrder_Model = true;
            this.FoodTipsSprite.sprite = ResourcesLoadingManager.Instance().LoadingDynaGameObject<Sprite>(GameConfig.FoofSpriteResource, "VIP");
            StartCoroutine(VIP_Order_Cloase());
            if (Send_FristVIPOrder != null)
                Send_FristVIPOrder(this, new EventArgs());
        }
    }

    #endregion
    #endregion
}
