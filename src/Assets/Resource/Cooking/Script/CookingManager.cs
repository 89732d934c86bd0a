/*
 * Runs one cooking stage: it sets up the assistant, three rotating kitchen pots, a shuffled queue
 * of dishes, the score and guest display, and timed kuso events. Awake must run first because it
 * fills the move-coroutine slots and the assistant mission manager that Start and the kuso wiring
 * use. Customers ask for food through Get_Food_Data and report served dishes through
 * Get_BillUpdate, which feeds BillScore, whose setter redraws the UI. Kuso objects are created
 * from an index, and their start, ask, end and explosion events are wired back into this manager,
 * RoleManager and the assistant mission manager before their start event is raised.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Linq;
using TMPro;
using Assets.Resource.Common.Script.DataAccess.BearClient;

/// <summary>
/// Awake stores the component in a static instance, but the BillScore setter finds the manager
/// through the CookingManager component on the main camera instead.
/// </summary>
public class CookingManager : MonoBehaviour {
    public static CookingManager instance;

    /// <summary>
    /// Per-dish served counts for the stage, shared statically and looked up by dish Name; its Num
    /// totals drive the guest count and the food-target icons.
    /// </summary>
    public static Bill_Info[] BillInfo;
    static ObscuredFloat _BillScore;// 個人顧客分數
    public static ObscuredInt CardEffect;

    /// <summary>
    /// Stage counters and flags read from outside; Awake resets only some of them, while
    /// AC_ServeCustomer is rewritten from the bill totals on every served dish.
    /// </summary>
    public static ObscuredInt AC_ServeTeaCount;
    public static ObscuredInt AC_GetTipCount;
    public static ObscuredInt AC_ServeCustomer;
    /// <summary>
    /// Snapshots of AC_ServeCustomer taken in three time windows by Get_EverySecBillUp.
    /// </summary>
    public static ObscuredInt AC_ServeCustomer_30;
    public static ObscuredInt AC_ServeCustomer_45;
    public static ObscuredInt AC_ServeCustomer_55;
    public static ObscuredBool AC_IsLostCustomer;
    public static ObscuredInt AC_LostCustomer;

    [Header("[UI Res]")]
    public Kitchen[] Kitchen;
    public AnchorPoint KitchenPoint;
    public UI_Lockers[] Lockers;
    [Header("[Object Res]")]
    public FoodMenu[] Foodmenu;
    static int kitchenNum;
    public Scenes ScenesCtrl;
    public UIObject UICtrl;
    public StageAssholeItem AssholeCtrl;
    [Header("食物保底清單")]
    public List<int> FoodList = new List<int>();

    [Header("[Setting Res]")]
    [Tooltip("廚房交換速度")]
    public float ChageSpeed;
    public bool IsMoveing;
    public TimerController TimerController;
    public List<KitchenwareData> KitchenwareDataList;

    [Header("[UI Info]")]
    public GameInfo GameInfo;

    /// <summary>
    /// Every assignment, including += and -=, redraws the guest and money texts and the food
    /// targets through RefreshUIMoneyGuest.
    /// </summary>
    public static ObscuredFloat BillScore
    {
        get
        {
            return _BillScore;
        }
        set
        {
            _BillScore = value;
            Camera.main.GetComponent<CookingManager>().RefreshUIMoneyGuest();
        }
    }
    /// <summary>
    /// The index is wrapped on each read, so a raw stored value of 3 reads back as 0 and -1 reads
    /// back as 2.
    /// </summary>
    public static int KitchenNum// 當前進行的廚房
    {
        get
        {
            kitchenNum = intNormalized(kitchenNum);
            return kitchenNum;
        }
        set { kitchenNum = value; }
    }

    public AssistantMissionManager assistantMissionManager;

    // 移動物件
    public delegate IEnumerator MoveSomething(int Num, GameObject Target, Vector3 MovePos);
    public MoveSomething MoveFunc;
    /// <summary>
    /// One running move coroutine per kitchen index, so a new move for a slot replaces the stored
    /// handle.
    /// </summary>
    Coroutine[] MoveCoroutine;
    int FoodCount;

    /// <summary>
    /// Kuso_Del lets an accepted kuso ask remove every kuso object that subscribed in
    /// Creat_Kuso_Obj_Tank or Creat_Kuso_Obj_Parrot.
    /// </summary>
    public event EventHandler<KusoTime> Kuso_Start;
    public event EventHandler Kuso_End;
    public event EventHandler Kuso_Del;

    private void Awake()
    {

        instance = this;
        // Runs before Start so assistantMissionManager is set before any kuso object subscribes to
        // it.
        Init_Assistant();
        // Kitchen 1 starts centred, which matches Start placing pot 0 left, 1 centre and 2 right.
        KitchenNum = 1;
        CardEffect = 0;
        AC_GetTipCount = 0;
        AC_ServeTeaCount = 0;
        AC_LostCustomer = 0;
        AC_IsLostCustomer = false;
        MoveCoroutine = new Coroutine[3];
    }
    void Start()
    {
        // The kuso start time is drawn between the stage's KusoMin and KusoMax, which are cut to
        // whole numbers first, and handed to TimerFunc by raising Kuso_Start right away.
        if (CookingDataLoader.instance.KusoHappen)
        {
            int playLevel = (int)LevelManager.PlayerSelectLevel;
            float kusomin = (int)GameData.StagesDictionary[playLevel].KusoMin;
            float kusomax = (int)GameData.StagesDictionary[playLevel].KusoMax;
            float time = UnityEngine.Random.Range(kusomin, kusomax);

            KusoTime kusoTime = new KusoTime();
            kusoTime.StartTime = time;
            Kuso_Start += TimerFunc.instance.Get_Kuso_Start;

            Kuso_Start(this, kusoTime);

            TimerFunc.instance.KusoStart_Event += Get_KusoStart_Event;
            // The per-second serve snapshots are subscribed only inside this branch, so they
            // update only in stages where a kuso happens.
            TimerFunc.instance.OnEverySecond += Get_EverySecBillUp;
        }


        Init_Iphone();
        Init_GameInfo();
        RefreshUIMoneyGuest();
        IsMoveing = false;
        MoveFunc = MoveCookingTable;

        MoveCoroutine[0] = StartCoroutine(MoveFunc(0, Kitchen[0].Kitchen_Pot, KitchenPoint.L_Point));
        MoveCoroutine[1] = StartCoroutine(MoveFunc(1, Kitchen[1].Kitchen_Pot, KitchenPoint.C_Point));
        MoveCoroutine[2] = StartCoroutine(MoveFunc(2, Kitchen[2].Kitchen_Pot, KitchenPoint.R_Point));

        for (int i = 0; i < Kitchen.Length; i++)
        {
            Kitchen[i].IsUse = false;
        }

        UICtrl.Tips.SetActive(false);

        // Builds the guaranteed food queue: one entry per unit of every menu Count, which uses up
        // each menu's Count to 0 here.
        FoodCount = 0;
        foreach (FoodMenu food in Foodmenu)
        {
            //若餐點數量為0則不加入
            if (food.Count != 0)
            {
                FoodCount += food.Count;
            }

        }

        int y = 0;
        for (int i = 0; i < FoodCount; i++)
        {
            // y never resets, so menu entries are taken in order; with counts [2,0,1] the entries
            // added are 0, 0, then 2.
            while (Foodmenu[y].Count <= 0)
            {
                y++;
            }
            FoodList.Add(y);
            Foodmenu[y].Count -= 1;

            int theLast = FoodList.Count;
            List<int> TempFoodList = new List<int>();
            // Reshuffles the whole queue by drawing random entries without replacement, so the
            // finished list is a random order of all units plus anything already set in the
            // inspector.
            for (int j = 0; j < theLast; j++)
            {
                int randomIndex = UnityEngine.Random.Range(0, FoodList.Count);
                TempFoodList.Add(FoodList[randomIndex]);
                FoodList.RemoveAt(randomIndex);
            }
            FoodList = TempFoodList;
        }
    }
    public void Get_KusoStart_Event(object sender, EventArgs e)
    {
        // The kuso type index comes from CookingDataLoader and picks a case in Load_Kuso_GO.
        int Index = CookingDataLoader.instance.kusoTypeIndex;  // 透過Index判斷kuso種類
        Debug.Log(">>> KusoID 呼叫" + Index);
        Load_Kuso_GO(Index);
    }
    public void Init_Iphone()
    {
    }

    public void Init_Assistant()
    {
        // The prefab is loaded by the active assistant's ID and placed at a fixed position; its
        // energy is copied and its StepSpeed is divided by 60, so 120 becomes a SpeedBonus of 2.
        GameObject Assistant = Instantiate(Resources.Load("Cooking/Prefab/Assistant/" + PlayerData.Instance.Data_Assistant.ActiveAssistant.AssistantID), new Vector3(3.81f, 2.46f, 0f), Quaternion.identity) as GameObject;
        AssistantControl AssistantCtrl = Assistant.GetComponent<AssistantControl>();
        assistantMissionManager = Assistant.GetComponent<AssistantMissionManager>();
        AssistantCtrl.EnergyValue = PlayerData.Instance.Data_Assistant.ActiveAssistant.Energy;
        AssistantCtrl.SpeedBonus = PlayerData.Instance.Data_Assistant.ActiveAssistant.StepSpeed / 60f;
    }

    public void Init_GameInfo() // UI金額數字初始化
    {
        // The backing field is cleared first; the setter assignment after it also triggers a UI
        // redraw.
        _BillScore = 0f;
        BillScore = 0f;
        AC_LostCustomer = 0;
        PlayerData.Instance.GetVIPMealFun();
        RefreshGameInfo();
    }

    /// <summary>
    /// Only one step outside the range is mapped back: any value below 0 becomes 2 and any value
    /// above 2 becomes 0, so 4 also gives 0 rather than 1.
    /// </summary>
    public static int intNormalized(int temp)
    {
        int minVal = 0;
        int maxVal = 2;
        if (temp < minVal)
        {
            temp = maxVal;
        }
        else if (temp > maxVal)
        {
            temp = minVal;
        }
        return temp;
    }
    public IEnumerator MoveCookingTable(int Num, GameObject target, Vector3 movepos)
    {
        // Moves by ChageSpeed world units per frame, not scaled by frame time; MoveTowards lands
        // exactly on the target once it is within that distance, so the loop ends when ChageSpeed
        // is above 0.
        while (target.transform.position != movepos)
        {
            // IsMoveing is one flag shared by all three pot coroutines and blocks
            // Button_ChangeTable while it is set.
            IsMoveing = true;
            Vector3 temptarget = target.transform.position;
            target.transform.position = Vector3.MoveTowards(temptarget, movepos, ChageSpeed);
            yield return null;
        }
        if (MoveCoroutine[Num] != null)
        {
            StopCoroutine(MoveCoroutine[Num]);
        }
        IsMoveing = false;
    }
    public void Button_ChangeTable(int num)
    {
        // Ignored while time is paused, as it is during a kuso ask prompt.
        if (Time.timeScale > 0)
        {
            if (!IsMoveing)
            {
                // num is an offset; from kitchen 1 with +1 the centre becomes 2, the left 1 and
                // the right intNormalized(3) = 0, and all three pots slide to their new points.
                KitchenNum += num;
                int lft = intNormalized(KitchenNum - 1);
                int cen = KitchenNum;
                int rgt = intNormalized(KitchenNum + 1);

                MoveCoroutine[lft] = StartCoroutine(MoveFunc(lft, Kitchen[lft].Kitchen_Pot, KitchenPoint.L_Point));
                MoveCoroutine[cen] = StartCoroutine(MoveFunc(cen, Kitchen[cen].Kitchen_Pot, KitchenPoint.C_Point));
                MoveCoroutine[rgt] = StartCoroutine(MoveFunc(rgt, Kitchen[rgt].Kitchen_Pot, KitchenPoint.R_Point));
            }
            else
            {
                Debug.LogWarning(">>> 尚未切換完成");
            }
        }
    }

    // 建立食物
    public void CreatFood(GameObject FoodType)
    {
        // Each kitchen holds one food at a time; IsUse is set here and cleared outside this
        // method.
        if (!Kitchen[KitchenNum].IsUse)
        {
            Kitchen[KitchenNum].IsUse = true;
            GameObject Food = Instantiate(FoodType);
            // The food is parented to the current centre pot so it travels with the pot when
            // kitchens rotate.
            Food.transform.parent = Kitchen[KitchenNum].Kitchen_Pot.transform;
            Food.transform.position = Kitchen[KitchenNum].Kitchen_Pot.transform.position;
            Food f = Food.GetComponent<Food>();
            f.AddFoodStepStatusWatcher(Kitchen[KitchenNum].FoodStep_Btn);
        }else{
            Debug.LogWarning(string.Format("{0}號廚房IsUse :{1}",KitchenNum,Kitchen[KitchenNum].IsUse));
        }
    }
    public void Kuso_Ask_Y()
    {
        Time.timeScale = 1;
        // Accepting the kuso ask costs 200 score, redraws the UI through the setter and removes
        // the kuso objects through Kuso_Del.
        BillScore = BillScore - 200;
        Debug.LogWarning("Kuso");
        UICtrl.Tips.SetActive(false);
        Kuso_Del(this, EventArgs.Empty);
    }
    public void Kuso_Ask_N()
    {
        // Declining only resumes time and closes the prompt; the kuso objects stay.
        Time.timeScale = 1;
        UICtrl.Tips.SetActive(false);
    }
    public void Get_LostCustomer(object sender, EventArgs e)
    {
        AC_LostCustomer += 1;
        AC_IsLostCustomer = true;
    }
    public void Get_Food_Data(object tempObj, Food_Data_EventArgs tempdata)
    {
        // Takes the next dish from the guaranteed queue, and falls back to a random menu index
        // once the queue is empty.
        int index = UnityEngine.Random.Range(0, Foodmenu.Length);
        string Food = string.Empty;
        string Sprite = string.Empty;
        if (FoodList.Count > 0)
        {
            index = FoodList[0];
            FoodList.RemoveAt(0);
        }

        Food = "Cooking/Prefab/Food/" + Foodmenu[index].Name;
        Sprite = "Cooking/Sprite/" + Foodmenu[index].Name;
        Foodmenu[index].Count -= 1;

        // Prefab and sprite are loaded by menu Name through ResourcesLoadingManager, and the
        // prefab's Food component gives the dish type written onto the customer's FoodData.
        GameObject temp = ResourcesLoadingManager.Instance().LoadingDynaGameObject<GameObject>(GameConfig.FoodResource, Foodmenu[index].Name);
        Sprite tempSprite = ResourcesLoadingManager.Instance().LoadingDynaGameObject<Sprite>(GameConfig.FoofSpriteResource, Foodmenu[index].Name);

        int tempFoodType = temp.GetComponent<Food>().FoodType;

        tempdata.Role.FoodData.Price = Foodmenu[index].Price;
        tempdata.Role.FoodData.Food_Name = Foodmenu[index].Name;
        tempdata.Role.FoodData.Food_Type = tempFoodType;
        tempdata.Role.FoodData.Food_Prefab = temp;
        tempdata.Role.FoodData.Food_Sprite = tempSprite;
    }
    public void Get_BillUpdate(object sender, Food_Data_EventArgs tempdata)
    {
        int food = 0;
        // Only the first bill entry whose Name matches is incremented; an unknown name changes no
        // count but the price is still added below.
        for (food = 0; food < BillInfo.Length; food++)
        {
            if (tempdata.Food_Name.Equals(BillInfo[food].Name))
            {
                BillInfo[food].Num++;
                break;
            }
        }
        int totalCount = 0;
        foreach (Bill_Info billlist in BillInfo)
        {
            try
            {
                totalCount += billlist.Num;
            }
            catch (Exception e)
            {
                Debug.Log(">>> totalCount" + e);
            }
        }
        // The served total is the sum of all bill counts, recomputed on each call.
        AC_ServeCustomer = totalCount;
        Money_Info temp = new Money_Info();
        temp.Money = tempdata.Price;
        Get_Money_Bouns_Event(this, temp);
    }
    public void Get_EverySecBillUp(object sender, EventArgs temp)
    {
        // With StartTime 60, a TimeNow above 30 updates the _30 snapshot, 16 to 30 updates _45, 6
        // to 15 updates _55, and anything lower updates none.
        if (TimerFunc.instance.TimeNow > (TimerFunc.instance.StartTime - 30))
        {
            AC_ServeCustomer_30 = AC_ServeCustomer;
        }
        else if (TimerFunc.instance.TimeNow > (TimerFunc.instance.StartTime - 45))
        {
            AC_ServeCustomer_45 = AC_ServeCustomer;
        }
        else if (TimerFunc.instance.TimeNow > (TimerFunc.instance.StartTime - 55))
        {
            AC_ServeCustomer_55 = AC_ServeCustomer;
        }
    }
    public void Get_Money_Bouns_Event(object temp, Money_Info tempInfo)
    {
        BillScore += tempInfo.Money;
    }
    public void Get_Money_TipBouns_Event(object temp, Money_Info tempInfo)
    {
        // A tip adds 5 percent of the amount, so a tip of 100 adds 5 to the score.
        BillScore += tempInfo.Money * 0.05f;
    }
    public void Get_CardEffect_FreezeServe(object temp, TimeData e)
    {
        Debug.Log(">>>  得到卡牌效果：凍結送菜3秒");
        // Only Serve_Action objects present at this moment are frozen; ones created later during
        // the freeze are not.
        Serve_Action[] tempList = FindObjectsOfType(typeof(Serve_Action)) as Serve_Action[];
        StartCoroutine(CardEffect_FreezeServe(tempList, e.Time));
    }

    IEnumerator CardEffect_FreezeServe(Serve_Action[] tempList, int time)
    {
        foreach (Serve_Action temp in tempList)
        {
            temp.CardEffect_Freeze = true;
        }
        // WaitForSeconds uses scaled time, so a pause such as a kuso ask lengthens the freeze.
        yield return new WaitForSeconds(time);
        foreach (Serve_Action temp in tempList)
        {
            temp.CardEffect_Freeze = false;
        }
    }

    public void RefreshGameInfo()
    {
        GameInfo.VIPAmountText.text = PlayerData.Instance.VIPData.VIP_Amount.ToString();
    }

    public void RefreshUIMoneyGuest()
    {
        int totalcount = 0;
        foreach (Bill_Info billlist in CookingManager.BillInfo)
        {
            try
            {
                totalcount += billlist.Num;
            }
            catch (Exception e)
            {
                Debug.LogWarning("totalcount: " + e);
            }
        }
        // Shows served guests over the stage's PersonCount and the score over its AdvancedMoney.
        GameInfo.GuestText.text = totalcount + "/" + GameData.StagesDictionary[(int)LevelManager.PlayerSelectLevel].PersonCount;
        GameInfo.MoneyText.text = CookingManager.BillScore + "/" + GameData.StagesDictionary[(int)LevelManager.PlayerSelectLevel].AdvancedMoney;
        RefreshFoodTarget();
    }
    public void RefreshFoodTarget()
    {
        GameObject[] FoodTarget = new GameObject[GameInfo.FoodTargetCollection.transform.childCount];
        int FoodTargetCount = 0;
        // Hides every target slot, then refills slots from the front with the dishes still short
        // of their stage count.
        for (int food = 0; food < GameInfo.FoodTargetCollection.transform.childCount; food++)
        {
            FoodTarget[food] = GameInfo.FoodTargetCollection.transform.GetChild(food).gameObject;
            FoodTarget[food].SetActive(false);
        }
        int billCount = 0;
        foreach (Bill_Info billInfo in BillInfo)
        {
            // Each bill entry is matched to the stage menu item whose FoodMenuItemID equals its
            // Name; First throws if no item matches.
            if (billInfo.Num < GameData.StagesDictionary[(int)LevelManager.PlayerSelectLevel].StageFoodMenuItemList.First(s => s.FoodMenuItemID == billInfo.Name).Count)
            {
                FoodTargetCount++;
                // The icon sprite is loaded by the English dish name, Name_EN.
                FoodTarget[billCount].transform.FindChild("Image").GetComponent<UnityEngine.UI.Image>().sprite = ResourcesLoadingManager.Instance().LoadingDynaGameObject<Sprite>(GameConfig.FoofSpriteResource, billInfo.Name_EN);
                FoodTarget[billCount].SetActive(true);
                billCount++;
            }
        }
    }

    public void In_Door()
    {
        // The open trigger is set only when layer 0 is not already in the door-open state.
        if (!ScenesCtrl.DoorGroup.GetCurrentAnimatorStateInfo(0).IsName("Scene_Door_Open"))
        {
            ScenesCtrl.DoorGroup.SetTrigger("Open");
        }
    }

    public void Load_Kuso_GO(int Select)
    {
        GameObject TempObj = new GameObject();
        switch (Select)
        {
            case 10001:
                TempObj = Resources.Load("Cooking/Prefab/Kuso/Tank_Full") as GameObject;
                Creat_Kuso_Obj_Tank(TempObj);
                break;
            case 10002:
                // The parrot pair needs at least one free entry in RoleManager key 1's NotUsing
                // list; otherwise nothing spawns and a message is logged.
                if (RoleManager.instance.key[1].NotUsing.Count > 0) // 爆米花
                {
                    // Spawns Parrot_A on the first pass and Parrot_B on the second.
                    for (int i = 0; i < 2; i++)
                    {
                        if (i.Equals(0))
                        {
                            TempObj = Resources.Load("Cooking/Prefab/Kuso/Parrot_A") as GameObject;
                            Creat_Kuso_Obj_Parrot(TempObj);
                        }
                        else {
                            TempObj = Resources.Load("Cooking/Prefab/Kuso/Parrot_B") as GameObject;
                            Creat_Kuso_Obj_Parrot(TempObj);
                        }
                    }
                }
                else
                {
                    Debug.Log(">>> 走唱藝人事件沒有位子可以產生");
                }
                break;
            case 10003: // 抽抽樂禮物
                TempObj = Resources.Load<GameObject>("MainMenu/Prefab/Transportation/Gift_Stacker");
                Creat_Kuso_Gift(TempObj);
                break;
            default:
                Debug.LogWarning(">>> Kuso生成類型發生例外");
                break;
        }
    }

    public void Creat_Kuso_Obj_Tank(GameObject KusoObj)
    {
        GameObject TempObj = Instantiate(KusoObj);
        Kuso_TankControl TC = TempObj.GetComponentInChildren<Kuso_TankControl>();
        TC.Kuso_Start_Event += RoleManager.instance.Get_Role_KusoStart;
        TC.Kuso_Start_Event += Get_Kuso_Start_ForTank_Event;
        TC.Kuso_End_Event += RoleManager.instance.Get_Role_KusoEnd;
        TC.Kuso_End_Event += Get_Kuso_End_Event;
        TC.Kuso_Ask_Event += Get_Kuso_Ask_Event;
        TC.Kuso_Explosion_Event += RoleManager.instance.Get_Role_KusoExplosion;
        TC.Kuso_Explosion_Event += Get_Kuso_Exp_Event;
        TC.Kuso_AtkStore_Event += Get_Kuso_AtkStore_EventAgrs;
        Kuso_Del += TC.Kuso_DelObj;
        TC.Kuso_Start_Event += assistantMissionManager.Get_Kuso_Event;
        TC.Kuso_End_Event += assistantMissionManager.Get_KusoEnd_Event;
        // The start event is raised only after every handler is attached, so RoleManager, this
        // manager and the assistant all receive it.
        TC.Send_Kuso_Start();
    }

    public void Creat_Kuso_Obj_Parrot(GameObject KusoObj)
    {
        GameObject TempObj = Instantiate(KusoObj);
        Kuso_ParrotControl PC = TempObj.GetComponentInChildren<Kuso_ParrotControl>();
        PC.Kuso_Start_Event += RoleManager.instance.Get_Role_KusoStart;
        PC.Kuso_Ask_Event += Get_Kuso_Ask_Event;
        PC.Kuso_End_Event += RoleManager.instance.Get_Role_KusoEnd;
        PC.Kuso_End_Event += Get_Kuso_End_Event;
        // Parrots wire start, ask and end but no explosion or store attack, and they are removed
        // by Kuso_Del like the tank.
        Kuso_Del += PC.Kuso_Delete;
        PC.Kuso_Start_Event += assistantMissionManager.Get_Kuso_Event;
        PC.Kuso_End_Event += assistantMissionManager.Get_KusoEnd_Event;
        PC.Send_Kuso_Start();
    }

    public void Creat_Kuso_Gift(GameObject KusoObj)
    {
        GameObject TempObj = Instantiate(KusoObj);
        StackerControl sc = TempObj.GetComponent<StackerControl>();

        // The gift stacker is placed at a fixed point with BaseLayer -401, and its Save_GiftEffect
        // opens the gift canvas through CookingGiftEffect.
        TempObj.transform.position = new Vector3(5, 2, 0);
        sc.BaseLayer = -401;
        sc.Save_GiftEffect += CookingGiftEffect;
    }

    public void CookingGiftEffect(object sender, EventArgs e)
    {
        string Path = "Common/Prefab/UI/Canvas_UI_Gift";
        GameObject loadingUIPrefabs = Resources.Load<GameObject>(Path);
        Instantiate(loadingUIPrefabs);
    }

    public void Get_Kuso_AtkStore_EventAgrs(object tempObj, Scenes_Ctrl e)
    {
        // The door trigger name comes from the event data, and the camera shakes along with it.
        ScenesCtrl.DoorGroup.SetTrigger(e.Trigger_Ctrl);
        ScenesCtrl.MainCamera.SetTrigger("Shake");
    }
    public void Get_Kuso_Exp_Event(object sender, EventArgs e)
    {
        // The explosion blackens the floor until Get_Kuso_End_Event restores it to Normal.
        ScenesCtrl.FloorType = Floor_Type.Black;
        ScenesCtrl.MainCamera.SetTrigger("Shake");
    }
    public void Get_Kuso_Start_ForTank_Event(object sender, EventArgs e)
    {
        // Raises Warning on every spawn and chair point while a tank kuso is running.
        bool select = true;
        for (int i = 0; i < RoleManager.instance.Point_Create.Length; i++)
        {
            RoleManager.instance.Point_Create[i].Warning = select;
        }
        for (int i = 0; i < RoleManager.instance.Point_Chair.Length; i++)
        {
            RoleManager.instance.Point_Chair[i].Warning = select;
        }
    }
    public void Get_Kuso_Ask_Event(object sender, EventArgs e)
    {
        UICtrl.Tips.SetActive(true);
        // Pauses the game until Kuso_Ask_Y or Kuso_Ask_N sets timeScale back to 1.
        Time.timeScale = 0;
    }
    public void Get_Kuso_End_Event(object sender, EventArgs e)
    {
        ScenesCtrl.FloorType = Floor_Type.Normal;
        // Clears both Warning and Warning_Kuso on every spawn and chair point, undoing the tank
        // start and any kuso warnings.
        bool select = false;
        for (int i = 0; i < RoleManager.instance.Point_Create.Length; i++)
        {
            RoleManager.instance.Point_Create[i].Warning = select;
            RoleManager.instance.Point_Create[i].Warning_Kuso = select;
        }
        for (int i = 0; i < RoleManager.instance.Point_Chair.Length; i++)
        {
            RoleManager.instance.Point_Chair[i].Warning = select;
            RoleManager.instance.Point_Chair[i].Warning_Kuso = select;
        }
    }

}
