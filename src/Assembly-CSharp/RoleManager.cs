/*
 * Spawns restaurant customers from prefabs under a resource path and walks each one through a
 * fixed step sequence: door wait, centre, chair, order, eating, checkout and exit. Free spawn
 * points and chairs are kept as two pools of indices in key, which are filled by a shuffle at
 * start. A customer takes an index when it is created or seated and puts it back when it leaves
 * that zone. Each spawned RoleControl reports its steps to Get_Step_Event, which sets the next
 * step and hands the control a move, wait or skip with a follow-up callback. In auto mode, Update
 * spawns customers on a timer paced by TimerFunc time and the served count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RoleManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so other scripts can reach the manager from their Start onward.
    /// </summary>
    public static RoleManager instance;

    // 創建客人位置
    public PointStatus[] Point_Create;

    // 客人正式入座位置
    public PointStatus[] Point_Chair;

    // 儲存房間是否被使用
    public Keys[] key;

    /// <summary>
    /// Prefab names appended to RolePath for ordinary customers; needs at least one entry, since an
    /// empty array makes the random index 0 and the lookup throws.
    /// </summary>
    public string[] RoleList;
    //客人角色路徑
    string RolePath = "Cooking/Prefab/Role/";

    //客人生成種類
    public GameObject Role
    {
        // Reading Role has a side effect: when AssholeNum is positive and Item.Dice(3) returns
        // true, it loads Role_ plus AssholeID and lowers the count by one. Each read loads again,
        // so read it once per spawn.
        get
        {
            int TempAssholeNum = CookingManager.instance.AssholeCtrl.AssholeNum;
            int AssholeResult = 0;
            string FullRolePath = String.Empty;
            if (TempAssholeNum > 0 && Item.Dice(3))
            {
                FullRolePath = RolePath + "Role_" + CookingManager.instance.AssholeCtrl.AssholeID;
                CookingManager.instance.AssholeCtrl.AssholeNum -= 1;
            }
            else
            {
                // The integer overload excludes the upper bound, so a list of 4 names gives an
                // index from 0 to 3.
                AssholeResult = UnityEngine.Random.Range(0, RoleList.Length);
                FullRolePath = RolePath + RoleList[AssholeResult];
            }
            // Resources.Load returns null when no prefab exists at the path, and Instantiate then
            // fails in Create_Role.
            GameObject Customers = Resources.Load(FullRolePath) as GameObject;
            return Customers;
        }
    }

    [Serializable]
    public struct ScenesObject
    {
        // 大門動畫
        public Animator Door;
    }

    /// <summary>
    /// Warning stops a slot from being used: the spawn check is in Create_Role and the chair check
    /// is in Get_Step_Event.
    /// </summary>
    [Serializable]
    public struct PointStatus
    {
        public Transform Point;
        public bool Warning;
        public bool Warning_Kuso;
    }

    /// <summary>
    /// Auto turns on timed spawning in Update; Pause holds the timer at zero while Auto is on.
    /// </summary>
    [Serializable]
    public struct Set_Function
    {
        public bool Auto;
        public bool Pause;
    }

    /// <summary>
    /// Index pool for one zone: key[0] holds spawn points and key[1] holds chairs. List order is
    /// the order in which free slots are handed out.
    /// </summary>
    [Serializable]
    public class Keys
    {
        // 加入未使用位置容器
        public List<int> NotUsing = new List<int>();
    }

    public Set_Function Setting;

    ///Event Area

    public event EventHandler Send_Somplain;
    public event EventHandler<Step_Data_EventArgs> Send_SomeOnePicky;
    public event EventHandler<Order_Data_EventArgs> Send_SomeOneOrder;
    public event EventHandler<ServeModel_Data_EventArgs> Send_FoodTips;
    public event EventHandler<ServeModel_Data_EventArgs> Send_FoodTipsOver;
    public event EventHandler Send_Role_KusoStart;
    public event EventHandler Send_Role_KusoEnd;
    public event EventHandler Send_Role_KusoExp;
    public event EventHandler Send_Role_Cancel_Scale;

    public event EventHandler<TimeData> Send_Role_AddWaitTime;
    /// <summary>
    /// Raised with Time -10 when a customer gives up while waiting to order; Start subscribes
    /// TimerFunc and CookingManager to it.
    /// </summary>
    public event EventHandler<TimeData> Send_Lost_Customer;

    public event EventHandler<Money_Info> Send_Lost_Money;
    /// <summary>
    /// Raised only when the customer numbered 0 gets a chair.
    /// </summary>
    public event EventHandler FristInDoor;
    public event EventHandler FristVIPFood;

    // 第一次進門時間軸
    int FristTime;
    // PlayerNo
    int PlayerNo;
    // V3容器
    Vector3 tempV3;
    // TaskFun
    Action tempFuntion;

    // 生成角色最長時間
    float MAX_WaitTime;
    /// <summary>
    /// A negative value means spawn on the next Update while Auto is on; Start sets it to 0 so the
    /// first spawn comes one frame later.
    /// </summary>
    float AutoTimer = -1;

    public int roleLayer;
    public int RoleLayer
    {
        set { roleLayer = value; }
        get
        {
            // Wraps the layer: once spawning has pushed it below -299, the next read resets it to
            // -294. For example, -300 becomes -294.
            if (roleLayer < -299)
            {
                roleLayer = -294;
            }
            return roleLayer;
        }
    }

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // 初始化所有容器
        InitPointArray();

        // 自動測試Flag 提示
        if (!Setting.Auto)
        {
            Debug.Log(">>> 沒有開啟自動測試功能");
        }
        else
        {
            AutoTimer = 0;
        }

        // Gives Set_Role_Init a zero-effect default in case Get_AddRoleWaitTime has not been
        // called before the first spawn.
        if (TimeEffect == null)
        {
            TimeEffect = new TimeData();
        }

        // Needs TimerFunc.instance and CookingManager.instance to be assigned before this Start
        // runs.
        Send_Lost_Customer += TimerFunc.instance.Get_Time_Event;
        Send_Lost_Customer += CookingManager.instance.Get_LostCustomer;

        Send_Lost_Money += CookingManager.instance.Get_Money_Bouns_Event;
    }

    // Update is called once per frame
    void Update()
    {
        if (Setting.Auto)
        {
            if (Setting.Pause)
            {
                AutoTimer = 0;
            }
            else if (AutoTimer < 0)
            {
                // The first cycle spawns two customers one second apart, then waits 3 seconds.
                if (FristTime.Equals(0))
                {
                    FristTime++;
                    AutoTimer = 3;
                    Create_Role();
                    Action temp = () =>
                    {
                        Create_Role();
                    };
                    StartCoroutine(DelayFunction(temp, 1));
                }
                else
                {
                    // While TimeNow is below 60, spawns speed up as more customers are served. For
                    // example, 6 served gives a 2-second gap and 8 or more gives 1 second. Later
                    // gaps are random between 3 and 10 seconds.
                    if (TimerFunc.instance.TimeNow < 60)
                    {
                        if ((int)CookingManager.AC_ServeCustomer < 5)
                        {
                            AutoTimer = 3;
                        }
                        else if ((int)CookingManager.AC_ServeCustomer < 8)
                        {
                            AutoTimer = 2;
                        }
                        else
                        {
                            AutoTimer = 1;
                        }
                    }
                    else
                    {
                        AutoTimer = UnityEngine.Random.Range(3f, 10f);
                    }
                    Create_Role();
                }
            }
            else
            {
                // Counts down in scaled time until the timer drops below zero and triggers the
                // next spawn.
                AutoTimer -= UnityEngine.Time.deltaTime;
            }
        }
    }

    private void InitPointArray()
    {
        int tempArray = Point_Create.Length;
        // If either point array is empty, the pools are left empty, and Create_Role then never
        // spawns.
        if (tempArray.Equals(0) || Point_Chair.Length.Equals(0))
        {
            Debug.LogError(">>> Point_Create or Point_InDoor 未設定參考點");
        }
        else
        {
            // The counts 4 and 5 are fixed, so Point_Create needs at least 4 points and
            // Point_Chair at least 5. key needs at least two entries.
            Shuffle(4, key[0].NotUsing);
            Shuffle(5, key[1].NotUsing);
        }
    }

    //static listfunction
    public static void Shuffle(int Count, List<int> IN, List<int> OUT)
    {
        for (int i = 0; i < Count; i++)
        {
            IN.Add(i);
        }
        for (int i = 0; i < Count; i++)
        {
            int tempRandom = UnityEngine.Random.Range(0, IN.Count);
            OUT.Add(IN[tempRandom]);
            IN.RemoveAt(tempRandom);
        }
    }
    /// <summary>
    /// Same shuffle, but with a private source list, so OUT always gains exactly one permutation of
    /// 0..Count-1.
    /// </summary>
    public static void Shuffle(int Count, List<int> OUT)
    {
        List<int> IN = new List<int>(); ;
        for (int i = 0; i < Count; i++)
        {
            IN.Add(i);
        }
        for (int i = 0; i < Count; i++)
        {
            int tempRandom = UnityEngine.Random.Range(0, IN.Count);
            OUT.Add(IN[tempRandom]);
            IN.RemoveAt(tempRandom);
        }
    }

    public void Create_Role()
    {
        // Looks at the front spawn index without removing it. Set_Role_Init takes it out of the
        // pool through Get_Key, so the two must stay in step.
        if (key[0].NotUsing.Count > 0)
        {
            if (!Point_Create[key[0].NotUsing[0]].Warning)
            {
                // 拿出當前FadeIn的位置 並在上面生成
                Vector3 tempPos;
                GameObject tempRole;
                // Spawn indices 0 and 1 start off screen at x -5, and the others at x 5, each
                // keeping its point's y. For example, index 2 with y 1.5 starts at (5, 1.5, 0) and
                // walks to the point.
                if (key[0].NotUsing[0] < 2)
                {
                    Vector3 CreatePoint = Point_Create[key[0].NotUsing[0]].Point.position;
                    tempPos = new Vector3(-5, CreatePoint.y, 0);
                    tempRole = Instantiate(Role);
                    Set_Role_Init(tempRole, tempPos);
                }
                else
                {
                    Vector3 CreatePoint = Point_Create[key[0].NotUsing[0]].Point.position;
                    tempPos = new Vector3(5, CreatePoint.y, 0);
                    tempRole = Instantiate(Role);
                    Set_Role_Init(tempRole, tempPos);
                }
            }
            else
            {
                Debug.LogWarning(">>> 客人生成被阻擋 請檢查Point_Create.Warning是否被勾選");
            }
        }
    }

    /// <summary>
    /// Names the customer, adds the current wait-time effect to its order and door waits, and wires
    /// its events both ways. The seven manager events subscribed here are the ones
    /// Cancel_FoodTipsEvent removes later.
    /// </summary>
    public void Set_Role_Init(GameObject tempRole, Vector3 tempPos)
    {
        // 修改物件名子
        tempRole.name = "Role_" + PlayerNo;
        tempRole.transform.position = tempPos;
        int tempKey = key[0].NotUsing[0];
        RoleControl tempControlObject = tempRole.GetComponent<RoleControl>();
        Vector3 CreatePoint = Point_Create[tempKey].Point.position;

        tempControlObject.DataCtrl.No = PlayerNo;
        tempControlObject.RoleLayer = RoleLayer;
        tempControlObject.DataCtrl.WaitTime_Order += TimeEffect.Time;
        tempControlObject.DataCtrl.WaitTime_OutDoor += TimeEffect.Time;
        tempControlObject.StepEvent += Get_Step_Event;
        tempControlObject.OrderEvent += Send_Order_Event;
        tempControlObject.BillUpdata += CookingManager.instance.Get_BillUpdate;
        tempControlObject.Send_FristVIPOrder += Get_VIPOrderLog;
        Send_SomeOnePicky += tempControlObject.Get_Picky_Event;
        Send_FoodTips += tempControlObject.Get_FoodTips_Event;
        Send_FoodTipsOver += tempControlObject.Get_FoodTipsOver_Event;
        Send_Role_Cancel_Scale += tempControlObject.Get_Cancel_Scale;

        Send_Role_KusoStart += tempControlObject.Get_KusoStart_Event;
        Send_Role_KusoEnd += tempControlObject.Get_KusoEnd_02_Event;
        Send_Role_KusoExp += tempControlObject.Get_Exp_Shock_Event;

        // The walk starts first, then Get_Key moves the front spawn index from the pool into the
        // customer's StepData.
        tempControlObject.MoveAction(CreatePoint);
        Get_Key(0, tempControlObject.StepData);
        // Each new customer gets a layer one below the previous one, wrapping through the getter.
        RoleLayer -= 1;
        PlayerNo++;
    }

    //事件管理區

    public void Get_Step_Event(System.Object temp, Step_Data_EventArgs tempTarget)
    {
        Step_Type tempSTEP = tempTarget.Step;
        #region Step Typing

        switch (tempSTEP)
        {
            // 當客人於門口等待時，偵測是否有椅子可以座位
            case Step_Type.WaitTime_OutDoor:
                if (key[1].NotUsing.Count > 0)
                {
                    // Scans free chairs in pool order and takes the first without Warning. The
                    // customer then returns its spawn index and takes that chair by position.
                    for (int i = 0; i < key[1].NotUsing.Count; i++)
                    {
                        int tempKey = key[1].NotUsing[i];
                        if (!Point_Chair[tempKey].Warning)
                        {
                            CookingManager.instance.In_Door();
                            tempTarget.Step = Step_Type.MoveTo_Center;
                            tempTarget.Role.DataCtrl.WaitTime = 0;
                            int tempRoleLayer = tempTarget.Role.RoleLayer;
                            // The layer is raised by 105 once the walk ends. For example, -296
                            // becomes -191.
                            tempRoleLayer += 105;
                            Action tempLayerAction = () =>
                            {
                                Set_Layer(tempTarget.Role, tempRoleLayer);
                            };
                            tempV3 = new Vector3(0, 2.3f, 0);
                            tempTarget.Role.AnimationCtrl.Walk_Action();
                            tempTarget.Role.MoveAction(tempV3, tempLayerAction);
                            if (FristInDoor != null && tempTarget.Role.DataCtrl.No.Equals(0))
                            {
                                FristInDoor.Invoke(this, EventArgs.Empty);
                            }
                            tempTarget.Role.Send_OrderEvent(3, Order_Type.INSIDE);
                            Back_Key(0, tempTarget);
                            Get_Key(1, tempTarget, i);
                            break;
                        }
                        else
                        {
                            // Reached only when every free chair is flagged, so the customer waits
                            // WaitTime_OutDoor and then leaves.
                            if (i.Equals(key[1].NotUsing.Count - 1))
                            {
                                Action tempA = () =>
                                {
                                    Back_Key(0, tempTarget);
                                    tempTarget.Role.AnimationCtrl.Walk_UnH_Fire_Action();
                                    Role_Exit_Event(tempTarget, 0);
                                };
                                tempTarget.Role.WaitAction(tempA, tempTarget.Role.DataCtrl.WaitTime_OutDoor);
                            }
                        }
                    }
                }
                else
                {
                    // No free chair: the customer gives back its spawn slot and leaves after its
                    // door wait.
                    tempFuntion = () =>
                    {
                        Back_Key(0, tempTarget);
                        tempTarget.Role.AnimationCtrl.Walk_UnH_Fire_Action();
                        Role_Exit_Event(tempTarget, 1);
                    };
                    tempTarget.Role.WaitAction(tempFuntion, tempTarget.Role.DataCtrl.WaitTime_OutDoor);
                }
                break;


            // 由門口走至餐桌中間點
            case Step_Type.MoveTo_Center:
                tempV3 = new Vector3(0, 1, 0);
                tempTarget.Role.Set_Food_Data();
                tempTarget.Step = Step_Type.MoveTo_Chair;
                tempTarget.Role.MoveAction(tempV3);
                break;


            // 由餐桌中間點走至椅子
            case Step_Type.MoveTo_Chair:
                // Uses the chair index stored when the customer was seated.
                tempV3 = Point_Chair[tempTarget.Key].Point.position;
                tempFuntion = () =>
                {
                    tempTarget.Step = Step_Type.Order_Food;
                    tempTarget.Role.AnimationCtrl.Jump_Action();
                };
                tempTarget.Role.MoveAction(tempV3, -150, tempFuntion);
                break;


            // 入座後開始等待點餐
            case Step_Type.Order_Food:
                tempFuntion = () =>
                {
                    tempTarget.Step = Step_Type.WaitTime_Order;
                    tempTarget.Role.AnimationCtrl.SitDown_Idle_Action();
                    tempTarget.Role.Reset_WaitStatus();
                };
                // After the skip, the customer sits idle, its wait status is reset and the step
                // becomes WaitTime_Order.
                tempTarget.Role.SkipStepAction(tempFuntion, 1);
                break;



            // 等待點餐逾時後離開
            case Step_Type.WaitTime_Order:
                Role_Type tempRoleType = tempTarget.Role.Set_RoleType;
                switch (tempRoleType)
                {
                    case Role_Type.ANGRY_CUSTOMER:
                        // An angry customer starts the throw 2.2 seconds after its wait ends. The
                        // plate is placed above the sprite and flown to (0,-2,0). The travel
                        // distance over 100 is passed as both timing arguments, and the truncated
                        // distance becomes the animator speed; for example, a distance of 5.8
                        // gives 0.058 and 5.
                        tempFuntion = () =>
                        {
                            tempTarget.Role.AnimationCtrl.ThrowPlate_Action();
                            Action tempThrow = () =>
                            {
                                GameObject tempPlate = Instantiate(tempTarget.Role.AnimationCtrl.Plate.gameObject);
                                tempPlate.transform.SetParent(tempTarget.Role.SpriteCtrl.transform);
                                tempPlate.transform.localPosition = new Vector3(-1.5f, 3, 0);
                                Vector3 tempStart = tempPlate.transform.position;
                                Vector3 tempEnd = new Vector3(0, -2, 0);
                                float tempSpeed = Vector3.Distance(tempStart, tempEnd);
                                tempPlate.GetComponentInChildren<Animator>().speed = (int)tempSpeed;
                                tempSpeed = tempSpeed / 100;

                                // On impact, the camera shakes, the glass overlay shows for 3
                                // seconds and the plate is destroyed.
                                Action temp2 = () =>
                                {
                                    CookingManager.instance.ScenesCtrl.MainCamera.SetTrigger("Shake");
                                    CookingManager.instance.ScenesCtrl.Glass.SetActive(true);
                                    Action tempGlass = () =>
                                    {
                                        CookingManager.instance.ScenesCtrl.Glass.SetActive(false);
                                    };
                                    StartCoroutine(DelayFunction(tempGlass, 3));
                                    Destroy(tempPlate);
                                };
                                Item.MoveItemWorld(tempTarget.Role, tempPlate, new Vector3(0, -2, 0), new Vector3(3, 3, 1), tempSpeed, tempSpeed, temp2);

                                // This starts 1.2 seconds after the throw, whether or not the
                                // plate has landed, and frees the chair.
                                Action temp3 = () =>
                                {
                                    Back_Key(1, tempTarget);
                                    tempTarget.Role.AnimationCtrl.Walk_UnH_Fire_Action();
                                    Role_Exit_Event(tempTarget, 0);
                                };
                                StartCoroutine(DelayFunction(temp3, 1.2f));
                            };
                            StartCoroutine(DelayFunction(tempThrow, 2.2f));
                        };
                        break;
                    default:
                        tempFuntion = () =>
                        {
                            Back_Key(1, tempTarget);
                            tempTarget.Role.AnimationCtrl.Walk_UnH_Fire_Action();
                            Role_Exit_Event(tempTarget, 0);
                        };
                        break;
                }

                // Both branches wait the full WaitTime_Order before their callback runs.
                tempTarget.Role.WaitAction(tempFuntion, tempTarget.Role.DataCtrl.WaitTime_Order);
                break;


            // 用餐結束後評價
            case Step_Type.Eating:
                // After WaitTime_Eat, the sprite tint is reset, the step becomes Check and rating
                // runs.
                tempFuntion = () =>
                {
                    tempTarget.Role.AnimationCtrl.RoleSprite.color = Color.white;
                    tempTarget.Step = Step_Type.Check;
                    tempTarget.Role.EventCtrl.Rating_Event();
                };
                tempTarget.Role.WaitAction(tempFuntion, tempTarget.Role.DataCtrl.WaitTime_Eat);
                break;


            //由椅子走至結帳機
            case Step_Type.Check:
                // The step is set to EXIT before the skip, so this case runs only once per
                // customer. The callback checks out, frees the chair and unsubscribes the
                // customer.
                tempTarget.Step = Step_Type.EXIT;
                tempTarget.Role.AnimationCtrl.Exit_Action();
                tempFuntion = () =>
                {
                    tempTarget.Role.EventCtrl.Checkout_Event();
                    Back_Key(1, tempTarget);
                    tempTarget.Role.Send_OrderEvent(3, Order_Type.EXIT);
                    Cancel_FoodTipsEvent(tempTarget.Role);
                };
                tempTarget.Role.SkipStepAction(tempFuntion, 2);
                break;
        };
        #endregion
    }

    //釋放loaction回Manager的NotUSing
    private void Back_Key(int Zone, Step_Data_EventArgs tempArgs)
    {
        // Appends to the end, so freed slots are reused after those already waiting in the pool.
        // There is no duplicate check.
        key[Zone].NotUsing.Add(tempArgs.Key);
    }

    //釋放loaction回role的NotUSing
    private void Get_Key(int Zone, Step_Data_EventArgs tempArgs)
    {
        // Takes the front index; the pool must not be empty.
        tempArgs.Key = key[Zone].NotUsing[0];
        key[Zone].NotUsing.RemoveAt(0);
    }

    private void Get_Key(int Zone, Step_Data_EventArgs tempArgs, int i)
    {
        // Takes the index at position i, matching the chair found in the scan.
        tempArgs.Key = key[Zone].NotUsing[i];
        key[Zone].NotUsing.RemoveAt(i);
    }

    #region Role Event Typing

    /// <summary>
    /// 修改客人層級
    /// </summary>
    public void Set_Layer(RoleControl temp, int layer)
    {
        temp.AnimationCtrl.Idle_Action();
        temp.RoleLayer = layer;
    }
    #endregion

    /// <summary>
    /// 客人離開的事件
    /// </summary>
    private void Role_Exit_Event(Step_Data_EventArgs tempArgs, int i)
    {
        Step_Type Step = tempArgs.Role.StepData.Step;
        switch (Step)
        {
            case Step_Type.WaitTime_OutDoor:
                tempArgs.Role.RoleLayer = -294;
                break;
            case Step_Type.WaitTime_Order:
                TimeData tempTime = new TimeData();
                tempTime.Time = -10;
                // Called without a null check; it relies on the handlers added in Start.
                Send_Lost_Customer.Invoke(this, tempTime);
                tempArgs.Role.RoleLayer = -190;
                break;
            default:
                break;
        }
        tempArgs.Role.Send_OrderEvent(3, Order_Type.EXIT);
        tempArgs.Role.FoodTipsSprite.gameObject.SetActive(false);
        tempArgs.Role.StepData.Step = Step_Type.EXIT;
        Cancel_FoodTipsEvent(tempArgs.Role);
        Action action = () => { Destroy(tempArgs.Role.gameObject); };
        tempArgs.Role.MoveAction(new Vector3(0, 2.5f, 0), action);
    }

    public void Cancel_FoodTipsEvent(RoleControl temp)
    {
        // Undoes the manager-event subscriptions made in Set_Role_Init. Removing a handler that is
        // not subscribed does nothing.
        Send_FoodTips -= temp.Get_FoodTips_Event;
        Send_FoodTipsOver -= temp.Get_FoodTipsOver_Event;
        Send_Role_Cancel_Scale -= temp.Get_Cancel_Scale;
        Send_SomeOnePicky -= temp.Get_Picky_Event;
        Send_Role_KusoStart -= temp.Get_KusoStart_Event;
        Send_Role_KusoEnd -= temp.Get_KusoEnd_02_Event;
        Send_Role_KusoExp -= temp.Get_Exp_Shock_Event;
    }

    /// <summary>
    /// Uses scaled time, so it stalls while Time.timeScale is 0. The realtime version below does
    /// not.
    /// </summary>
    public IEnumerator DelayFunction(Action temp, float time)
    {
        yield return new WaitForSeconds(time);
        temp();
    }

    public IEnumerator DelayFunctionRealTime(Action temp, float time)
    {
        yield return new WaitForSecondsRealtime(time);
        temp();
    }

    /// <summary>
    /// Relays a customer's order to listeners only when any are subscribed.
    /// </summary>
    public void Send_Order_Event(System.Object tempObj, Order_Data_EventArgs tempData)
    {
        if (Send_SomeOneOrder != null)
        {
            Send_SomeOneOrder(tempObj, tempData);
        }
    }

    /// <summary>
    /// 客人丟出SendFoodTips的詢問
    /// </summary>
    public void Get_Send_FoodTips_Event(object sender, ServeModel_Data_EventArgs e)
    {
        // Broadcasts to every subscribed customer with the original sender, so each handler must
        // check whether the event concerns it.
        if (Send_FoodTips != null)
        {
            Send_FoodTips(sender, e);
        }
    }

    public void Get_Send_FoodTips_Over_Event(object sender, ServeModel_Data_EventArgs e)
    {
        if (Send_FoodTipsOver != null)
        {
            Send_FoodTipsOver(sender, e);
        }
    }

    public void Get_Role_KusoStart(object sender, EventArgs e)
    {
        if (Send_Role_KusoStart != null)
        {
            Send_Role_KusoStart(sender, e);
        }
    }

    public void Get_Role_KusoEnd(object sender, EventArgs e)
    {
        if (Send_Role_KusoEnd != null)
        {
            Send_Role_KusoEnd(sender, e);
        }
    }

    public void Get_Role_KusoExplosion(object sender, EventArgs e)
    {
        if (Send_Role_KusoExp != null)
        {
            Send_Role_KusoExp(sender, e);
        }
    }

    public void Get_VIPOrderLog(object sender, EventArgs e)
    {
        if (FristVIPFood != null)
        {
            FristVIPFood(sender, e);
        }
    }

    // 增減客人等待時間
    private TimeData TimeEffect;
    /// <summary>
    /// Affects only customers spawned after this call, because waits are adjusted once in
    /// Set_Role_Init.
    /// </summary>
    public void Get_AddRoleWaitTime(object sender, TimeData e)
    {
        TimeEffect = e;
    }
}
