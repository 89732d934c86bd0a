/*
 * Spawns and clears the restaurant's customer characters. Start collects the Furniture on the
 * layout's chair groups. The StartCreate loop spawns a random role at a random spawn point every
 * 3–10 seconds while any chair is free. Create_Bus drives a bus to the door, where it unloads 3 to
 * 5 passengers. Every spawned role goes into RoleLogs and has each furniture's Get_Using attached
 * to its UsingFurniture event. Get_ChangeModle stops or restarts this activity when the food mode
 * flag changes, and in both cases destroys the recorded roles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RoleManager_MRI : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; a later instance overwrites it.
    /// </summary>
    public static RoleManager_MRI instance;
    public List<GameObject> RoleList;
    public List<GameObject> RoleBusList;
    public List<GameObject> RolePathCreatePos;
    public List<GameObject> RolePath_StageOutDoor;
    public List<GameObject> RolePath_StageDoor;
    public List<GameObject> RolePath_StageInDoor;
    public List<Furniture> RolePath_Stage_Chair;

    public List<GameObject> RoleLogs;

    public GameObject Bus;
    private GameObject BusTemp;

    private Coroutine CreateRole;
    private Coroutine CreateRoleBusCoroutine;

    /// <summary>
    /// Each read returns a new random delay between 3 and 10 seconds.
    /// </summary>
    private float RandomTime { get { return Random.Range(3f, 10f); } }

    private void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        RoleLogs = new List<GameObject>();
        RolePath_Stage_Chair = new List<Furniture>();
        // Requires MyRestaurantInnerManager.instance and its targetLayout to be set before this
        // Start runs.
        int x = MyRestaurantInnerManager.instance.targetLayout.ChairGroups.ChildObj.Count;
        for (int i = 0; i < x; i++)
        {
            RolePath_Stage_Chair.Add(MyRestaurantInnerManager.instance.targetLayout.ChairGroups.ChildObj[i].gameObject.GetComponent<Furniture>());
        }
        CreateRole = StartCoroutine(StartCreate());
        StopCoroutine(CreateRole);
    }

    IEnumerator StartCreate()
    {
        while (true)
        {
            yield return new WaitForSeconds(RandomTime);
            // While every chair's IsUse is true, the loop skips spawning but keeps waiting and
            // checking.
            if (RolePath_Stage_Chair.FindIndex(x=> x.IsUse==false)!=-1)
            {
                int tempindex = Random.Range(0, RoleList.Count);
                int tempPos = Random.Range(0, RolePathCreatePos.Count);
                Vector3 TargetPos = RolePathCreatePos[tempPos].transform.position;
                GameObject temp = Instantiate(RoleList[tempindex]);
                temp.transform.position = TargetPos;
                RoleLogs.Add(temp);
                RoleControl_MRI tempRoleCs = temp.GetComponent<RoleControl_MRI>();
                foreach (Furniture f in MyRestaurantInnerManager.instance.AllFurniture)
                {
                    // Every furniture item subscribes, so each UsingFurniture event of this role
                    // reaches all furniture.
                    tempRoleCs.UsingFurniture += new System.EventHandler<NpcData>(f.Get_Using);
                }
            }
        }
    }

    IEnumerator StartCreate(float time)
    {
        yield return new WaitForSeconds(time);
        int tempindex = Random.Range(0, RoleList.Count);
        int tempPos = Random.Range(0, RolePathCreatePos.Count);
        Vector3 TargetPos = RolePathCreatePos[tempPos].transform.position;
        GameObject temp = Instantiate(RoleList[tempindex]);
        temp.transform.position = TargetPos;
        RoleLogs.Add(temp);
        RoleControl_MRI tempRoleCs = temp.GetComponent<RoleControl_MRI>();
        foreach (Furniture f in MyRestaurantInnerManager.instance.AllFurniture)
        {
            tempRoleCs.UsingFurniture += new System.EventHandler<NpcData>(f.Get_Using);
        }
    }

    IEnumerator StartCreate(float time, List<GameObject> RoleList,Vector3 Pos)
    {
        yield return new WaitForSeconds(time);
        // Random.Range with ints excludes the upper bound, giving 3 to 5 passengers.
        int People = Random.Range(3, 6);
        int Layer = -205;//解決公車層級問題
        for (int i = 0; i < People; i++)
        {
            int tempindex = Random.Range(0, RoleList.Count);
            GameObject temp = Instantiate(RoleList[tempindex]);
            temp.transform.position = Pos;
            // Later passengers get lower orders (-205, -206, -207) and so draw behind earlier
            // ones.
            temp.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = Layer - i; 
            RoleLogs.Add(temp);
            RoleControl_MRI tempRoleCs = temp.GetComponent<RoleControl_MRI>();
            foreach (Furniture f in MyRestaurantInnerManager.instance.AllFurniture)
            {
                tempRoleCs.UsingFurniture += new System.EventHandler<NpcData>(f.Get_Using);
            }
            yield return new WaitForSeconds(1);
        }
    }

    IEnumerator DelayStart(float time,System.Action temp)
    {
        yield return new WaitForSeconds(time);
        temp.Invoke();
    }

        public void Get_ChangeModle(object sender,SwitchModle e)
    {
        //如果切換的Modle跟生成的Role有關就刪掉
        if (e.IsFoodModle)
        {
            // Stops the spawn loop and any pending passenger or bus-departure coroutine started on
            // this component.
            StopAllCoroutines();
            if (BusTemp != null)
            {
                Destroy(BusTemp);
            }
        }
        else
        {
            CreateRole = StartCoroutine(StartCreate());
            if (BusTemp==null)
            {
                Create_Bus();
            }            
        }

        // Runs in both branches, so every mode switch removes the current customers.
        foreach (GameObject g in RoleLogs)
        {
            Destroy(g);
        }
        RoleLogs.Clear();
    }

    public void Create_Bus()
    {
        Vector3 TargetPos;

        TargetPos = RolePathCreatePos[0].transform.position;
        BusTemp =Instantiate(Bus);
        BusTemp.transform.position = TargetPos;
        var BusCtrl = BusTemp.transform.GetChild(0).GetComponent<Animator>();
        BusCtrl.SetTrigger("Move");
        Vector3 MoveTarget = RolePath_StageDoor[0].transform.position;
        // The bus moves to the first door point. On arrival the callback opens it, starts
        // unloading after 1.2 seconds, and schedules departure 5 seconds later toward
        // RolePathCreatePos[1], where the bus is destroyed.
        Item.RoleMove(this, BusTemp, MoveTarget, 0.05f, 0.01f, new System.Action(() =>
        {
            // A destroyed Unity object compares equal to null, so these checks end the callbacks
            // once the bus has been destroyed.
            if(BusCtrl == null)
            {
                return;
            }
            BusCtrl.SetTrigger("Open");
            CreateRoleBusCoroutine= StartCoroutine(StartCreate(1.2f, RoleBusList, MoveTarget));
            System.Action temp = new System.Action(() =>
            {
                if (BusCtrl == null)
                {
                    return;
                }
                BusCtrl.SetTrigger("Move");
                Vector3 LeavePos = RolePathCreatePos[1].transform.position;
                Item.RoleMove(this, BusTemp, LeavePos, 0.05f, 0.01f, new System.Action(() =>
                {
                    Destroy(BusTemp);
                }));
            });
            StartCoroutine(DelayStart(5f, temp));
        }));       
    }

}
