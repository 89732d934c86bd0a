/*
 * Drives one customer through a chain of stages. ActionStage holds one UnityEvent per stage, and
 * CurrentStage selects which one runs. NextAction, built in Start, raises UsingFurniture with the
 * current position, advances the stage and invokes the next one. The walking stages pick a random
 * waypoint from RoleManager_MRI's path lists and pass NextAction, or a wrapper that calls it, to
 * Item.RoleMove as the arrival callback, so the stages chain without a loop. The chair stage
 * reserves a chair through IsUse; the exit stage later frees it, removes this customer from
 * RoleLogs and destroys the object.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Linq;
using System;

public class RoleControl_MRI : MonoBehaviour {
    //角色目前行走的階段
    public int CurrentStage;
    //椅子座標索引
    int ChairIndex;
    //存取動畫的資料
    public RoleActionData ActionData;
    //移動的速度
    public float Speed = 0.015f;
    //下一個行動
    public Action NextAction;
    //每一個階段的動作
    public UnityEvent[] ActionStage;
    //找椅子的次數
    int TryNum;

    /// <summary>
    /// One object is reused for every UsingFurniture event; its position is overwritten before each
    /// raise.
    /// </summary>
    NpcData CurrentPos;
    public event EventHandler<NpcData> UsingFurniture;

    
    void Start()
    {
        //此為最初的移動事件 -> 此為第一個前往門口的 NextAction
        CurrentPos = new NpcData();
        CurrentPos.Position = this.transform.position;
        // The stage advances only while CurrentStage is below ActionStage.Length.
        NextAction = () => {
            int ActionCount = ActionStage.Length;
            CurrentPos.Position = this.transform.position;
            if(UsingFurniture != null)
                UsingFurniture(this, CurrentPos);
            if (CurrentStage < ActionCount)
            {
                CurrentStage++; //每當移動結束則遞增
            }
            ActionStage[CurrentStage].Invoke();
        };

        //一開始會各自呼叫各自的func
        ActionStage[CurrentStage].Invoke(); 
    }

    //行走完畢呼叫的事件
    //----------------- Door Stage 1 ----------------//
    #region 出門口
    public void Stage_OutDoor_Noraml()
    {
        //角色走路
        ActionData.Walk_Action();
        //生成在大門外
        ActionData.RoleSprite.sortingOrder = -205;
        // Random.Range with ints excludes the upper bound, so a customer on the left goes to
        // waypoint 0 or 1 and one on the right to waypoint 2 or above; the right side needs at
        // least three waypoints.
        int num = 0;
        if (this.transform.position.x < 0)//角色在左
            num = UnityEngine.Random.Range(0, 2);
        else//角色在右
            num = UnityEngine.Random.Range(2, RoleManager_MRI.instance.RolePath_StageOutDoor.Count);
        
        Vector3 targetpos = RoleManager_MRI.instance.RolePath_StageOutDoor[num].transform.position;
        Item.RoleMove(this, this.gameObject, targetpos, Speed , 0.05f, NextAction);


    }
    #endregion
    //----------------- Door Stage 2 ----------------//
    #region 進大門【設置camera位置】
    public void Stage_Door_Normal()
    {
        //角色走路
        ActionData.Walk_Action();
 
        int num = UnityEngine.Random.Range(0, RoleManager_MRI.instance.RolePath_StageDoor.Count);
        Vector3 targetpos = RoleManager_MRI.instance.RolePath_StageDoor[num].transform.position;
        Item.RoleMove(this, this.gameObject, targetpos, Speed, 0.5f, NextAction);
    }
    #endregion
    //----------------- Door Stage 5 ----------------//
    #region 離開地板
    public void Stage_ExitStore_Normal()
    {
        // Eating starts after 3 to 10 s, and the exit sequence starts 5 s after that. For example,
        // with spitTime 4: eat at 4 s, sit at 9 s, exit at 11 s, destroyed at 13 s.
        float spitTime = UnityEngine.Random.Range(3f, 10f);

        Action eatAction = () =>
        {
            ActionData.Eat_Action();
        };

        StartCoroutine(DelayStart(spitTime, eatAction));
       
        //進入退場碰到計時器的時候就關閉碰撞框影
         Action exitaction = () =>
        {
            ActionData.SitDown_Nice_Action();
            //等待移動

            Action closeCollide = () =>
            {
                ActionData.Exit_Action();
                //關閉該椅子的碰撞
                RoleManager_MRI.instance.RolePath_Stage_Chair[ChairIndex].UseChairExit();
                //關閉使用
                Action closeChair = () =>
                {
                    RoleManager_MRI.instance.RolePath_Stage_Chair[ChairIndex].IsUse = false;
                    // This customer must be in RoleLogs, because RemoveAt(-1) would throw.
                    var RoleNum = RoleManager_MRI.instance.RoleLogs.FindIndex(x => x.gameObject.Equals(this.gameObject));
                    RoleManager_MRI.instance.RoleLogs.RemoveAt(RoleNum);
                    Destroy(this.gameObject);
                };
                StartCoroutine(DelayStart(2f, closeChair));
            };
            StartCoroutine(DelayStart(2f, closeCollide));
        };
        StartCoroutine(DelayStart(spitTime + 5f, exitaction));
    }
    #endregion
    //----------------- Door Stage 4 ----------------//
    #region 進入地板
    public void Stage_InDoor_Normal()
    {
        //角色走路
        ActionData.Walk_Action();
        //經過入口時要顯示於大門上
        var tempsprite = ActionData.RoleSprite;
        // Relative to the current order, so it stacks on the value set in the earlier stage.
        tempsprite.sortingOrder += 30;

        int num = UnityEngine.Random.Range(0, RoleManager_MRI.instance.RolePath_StageInDoor.Count);
        Vector3 targetpos = RoleManager_MRI.instance.RolePath_StageInDoor[num].transform.position;
        Item.RoleMove(this, this.gameObject, targetpos, Speed , 0.05f, NextAction);
    }
    #endregion
    //----------------- Door Stage 5 -----------------//
    #region 入椅子【必須先判斷有沒有椅子+】
    public void Stage_Chair_Normal()
    {
        TryNum++;
        //角色走路
        ActionData.Walk_Action();

        // After more than three tries, the first free chair is used instead. If none is free, the
        // random, busy chair stays selected and the stage retries after 2 s.
        ChairIndex = UnityEngine.Random.Range(0, RoleManager_MRI.instance.RolePath_Stage_Chair.Count);
        Furniture SittingChair = RoleManager_MRI.instance.RolePath_Stage_Chair[ChairIndex];
        //多次沒找到空椅子時 改找第一張沒被使用的椅子
        if (TryNum > 3)
            ChairIndex = RoleManager_MRI.instance.RolePath_Stage_Chair.FindIndex(x => !x.IsUse);
        if (ChairIndex != -1)
            SittingChair = RoleManager_MRI.instance.RolePath_Stage_Chair[ChairIndex];

        if (SittingChair.IsUse)
        {
            //如果有被使用 稍後再重新找椅子
            Action temp = () => 
            {
                // Re-runs the same stage without advancing CurrentStage.
                ActionStage[CurrentStage].Invoke();
            };
            StartCoroutine(DelayStart(2f, temp));
                return;
        }
        // Reserved before walking, so other customers see the chair as taken while this one is on
        // its way.
        RoleManager_MRI.instance.RolePath_Stage_Chair[ChairIndex].IsUse = true;

        Action movetocenter = () => {
            //移動到椅子中心
            this.transform.SetParent(RoleManager_MRI.instance.RolePath_Stage_Chair[ChairIndex].animator.transform);
            ActionData.Jump_Action();
            Action changereal = () => {
                ActionData.RoleSprite.sortingOrder = -160;
            };

            StartCoroutine(DelayStart(0.6f, changereal));
            // Runs at once, without waiting for the 0.6 s sorting change.
            NextAction();
        };

        Vector3 targetpos = RoleManager_MRI.instance.RolePath_Stage_Chair[ChairIndex].transform.position;
        Item.RoleMove(this, this.gameObject, targetpos, Speed , 0.01f, movetocenter);

    }

    /// <summary>
    /// Waits in scaled time, then runs the action. Unity stops this coroutine if the object is
    /// destroyed or deactivated first.
    /// </summary>
    IEnumerator DelayStart(float time, Action temp)
    {
        yield return new WaitForSeconds(time);
        temp();
    }
    #endregion
}
