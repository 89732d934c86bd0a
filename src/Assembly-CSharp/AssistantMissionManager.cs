/*
 * Queues and dispatches serving orders for one assistant character, running each order as a chain
 * of movement, wait and give-item callbacks. Orders arrive through Get_Order_Event, from both the
 * role manager's Send_SomeOneOrder and this class's own Send_MobOrder, and are stored in
 * tempEventStoreList. SortMissionList then rebuilds missionEventList in priority order, and
 * AssignMission moves its head into currentMissionEvent and starts MissionHandle. Three flags gate
 * the flow: isWaitForMission marks the assistant as idle, testHandleing blocks a second handler or
 * return walk while one is running, and isInKuso suspends dispatch between Get_Kuso_Event and
 * Get_KusoEnd_Event. A RestartMission poll every 0.5 seconds restarts dispatch when the assistant
 * is idle. Completion callbacks clear the current mission and then either chain into the next one,
 * walk back to a prepare point, or start the tired action when energy is spent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AssistantMissionManager : MonoBehaviour {
	public RoleManager roleManager;
	public AssistantControl assistantControl;

	/// <summary>
	/// Sorted view of tempEventStoreList, rebuilt by SortMissionList. AssignMission runs its head
	/// and removes that order from both lists.
	/// </summary>
	public List<Order_Data_EventArgs> missionEventList = new List<Order_Data_EventArgs>();
	/// <summary>
	/// Master store of pending orders. Every incoming event is appended here, EXIT and INSIDE
	/// events included, and those two purge all entries that share their Order_No.
	/// </summary>
	public List<Order_Data_EventArgs> tempEventStoreList = new List<Order_Data_EventArgs>();
	/// <summary>
	/// A single reused instance. Send_Mob_Event overwrites its fields on each call, so the same
	/// object reference can enter tempEventStoreList more than once.
	/// </summary>
	private Order_Data_EventArgs mobOrderEvent = new Order_Data_EventArgs();

	public event EventHandler<Order_Data_EventArgs> Send_MobOrder;
	/// <summary>
	/// The mission now running. Null means nothing is assigned, which RestartMission, the kuso
	/// handlers and every completion callback test or restore.
	/// </summary>
	[SerializeField]
	public Order_Data_EventArgs currentMissionEvent;

	public EventArgs ArriveBullyPlaceEvent;
	public EventArgs SendVIPEvent;
	public EventHandler ArriveBullyPlaceEventHandler;
	public EventHandler SendVIPEventHandler;

	public GameObject item_Water;
	public GameObject effect_Heart;
	public GameObject blackMask;
	/// <summary>
	/// testMissionCount counts received order events. deleteGuestID and deleteGuestID_VIP are the
	/// keys read by DetectOrderEvent and DetectVIPOrderEvent, so they must be set just before each
	/// Find or RemoveAll that uses those predicates.
	/// </summary>
	public int testMissionCount;
	public int testHandleTimes;
	public int deleteGuestID;
	public int deleteGuestID_VIP;
	/// <summary>
	/// Completion callback handed to GiveItem by the Water chain. It is reassigned for each mission
	/// type.
	/// </summary>
	public Action report;
	public StandServePoint standServePoint;

	//TestMission
	private Coroutine coroutine_Act01;
	private Coroutine coroutine_Act02;
	private Coroutine coroutine_Act03;
	private bool isInKuso;

	/// <summary>
	/// True while the assistant is idle. AssignMission does nothing while it is false.
	/// MissionHandle clears it, and completion callbacks set it again.
	/// </summary>
	private bool isWaitForMission = true;
	/// <summary>
	/// Re-entry guard shared by MissionHandle, GoBackToPreparePoint, GoBackToStandPoint and
	/// DetectAssistantFeelTired. Whichever sets it first makes the others return early until a
	/// callback clears it.
	/// </summary>
	private bool testHandleing;
	/// <summary>
	/// Stays true until the first AssignMission call. This lets the end of Get_Order_Event dispatch
	/// queued missions before anything has been assigned.
	/// </summary>
	private bool firstStart = true;
	public float addGuestTime = 8f;

	/// <summary>
	/// Holds the steps of the current action chain, where each step passes the next slot as its
	/// completion callback. Starting a new chain overwrites the old chain's slots.
	/// </summary>
	public Action[] Act = new Action[10];

	[Serializable]
	public struct StandServePoint
	{
		public Vector3 LeftPoint;
		public Vector3 RightPoint;
	}

	/// <summary>
	/// Get_Order_Event is also subscribed to this class's own Send_MobOrder, so mob orders enter
	/// the same queue as guest orders. The RoleManager found by name replaces any inspector value.
	/// Polling first fires after 2 seconds and then every 0.5 seconds.
	/// </summary>
	private void Start() {
		Send_MobOrder += Get_Order_Event;
		assistantControl.SetAssistantState_Item(AssistantItem.None);
		roleManager = GameObject.Find("RoleManager").GetComponent<RoleManager>();
		roleManager.Send_SomeOneOrder += Get_Order_Event;
		testMissionCount = 0;
		InvokeRepeating("RestartMission", 2f, 0.5f);
	}

	public void SetAssistantRunSpeed(float rate)
	{
		assistantControl.SetRunSpeed(rate);
	}

	/// <summary>
	/// Unsubscribes from both order sources and cancels polling first, so that no new order can
	/// restart dispatch. It then walks to (4, 0) and deactivates the GameObject on arrival.
	/// </summary>
	public void HideAssistant()
	{
		roleManager.Send_SomeOneOrder -= Get_Order_Event;
		Send_MobOrder -= Get_Order_Event;
		StopManagerCoroutine();
		CancelInvoke("RestartMission");
		assistantControl.StopSmartMoveCoroutine();
		Action action = (() => { gameObject.SetActive(false); });
		assistantControl.SetTrigger_Walk();
		assistantControl.AssistantSmartMove(new Vector3(4f, 0f), action);
	}

	/// <summary>
	/// Builds a Mob order with no target and Order_No -1. Because Target_Cs is null,
	/// SortMissionList places it after every targeted order. Raising the event runs Get_Order_Event
	/// synchronously.
	/// </summary>
	public void Send_Mob_Event()
	{
		mobOrderEvent.OrderType = Order_Type.Mob;
		mobOrderEvent.Order_Level = 0;
		mobOrderEvent.Order_No = -1;
		mobOrderEvent.Order_Step = 0;
		mobOrderEvent.Target_Cs = null;

		if (Send_MobOrder != null)
		{
			Send_MobOrder(this, mobOrderEvent);
		}
	}

	//隔一段時間偵測是否有新任務需要開始，目前發現若引發KUSO的入侵者被銷毀有可能會導致卡住，需要在0.5秒後重新偵測開始新任務
	public void RestartMission()
	{
		// During kuso the poll does nothing. When the assistant is idle with queued orders, it
		// assigns directly. When the queue is empty, Send_Mob_Event queues a mob order and
		// Get_Order_Event usually starts it at once, which sets isWaitForMission false. The
		// following AssignMission then returns without effect.
		if (isInKuso)
		{
			return;
		}
		else
		{
			if (isWaitForMission && missionEventList.Count > 0 && currentMissionEvent == null)
			{
				AssignMission();
			}
			else if (isWaitForMission && missionEventList.Count == 0 && currentMissionEvent == null)
			{
				if (missionEventList.Count == 0 && !isInKuso)
				{
					assistantControl.StopSmartMoveCoroutine();
					StopManagerCoroutine();
					Send_Mob_Event();
					SortMissionList();
					AssignMission();
				}
				else
				{
					GoBackToPreparePoint();
				}
			}
		}
	}

	/// <summary>
	/// Credits the target guest with addTime. Target_Cs must be non-null here.
	/// </summary>
	public void ReportFinishGiveItem(Order_Data_EventArgs tempData, float addTime)
	{
		tempData.Target_Cs.Get_Service(addTime);
	}

	/// <summary>
	/// A repeat call while already in kuso returns before stopping anything. Only a Picky or VIP
	/// mission in progress is pushed back into the store to be retried afterwards; a Water or Mob
	/// mission in progress is dropped. Setting testHandleing keeps MissionHandle and the return
	/// walks blocked until Get_KusoEnd_Event clears it.
	/// </summary>
	public void Get_Kuso_Event(object tempObj, EventArgs e)
	{
		if (isInKuso)
		{
			Debug.Log("已在KUSO內故Return");
			return;
		}
		else
		{
			isInKuso = true;
			if (currentMissionEvent!= null)
			{
				if (currentMissionEvent.OrderType == Order_Type.Picky || currentMissionEvent.OrderType == Order_Type.VIPOrder)
				{
					Order_Data_EventArgs rebuildEvent = new Order_Data_EventArgs();
					// The fresh instance is replaced by the reference, so the same order object is
					// re-queued with its Order_Step and target unchanged.
					rebuildEvent = currentMissionEvent;
					tempEventStoreList.Add(rebuildEvent);
					SortMissionList();
				}
			}
			currentMissionEvent = null;
			testHandleing = true;
		}

		//需要在被銷毀前中斷任務，否則有可能會導致隨從卡住
		Debug.Log("收到KUSO" + Time.time + ":準備開始中斷");
		assistantControl.StopSmartMoveCoroutine();
		StopManagerCoroutine();

		Debug.Log("<1>中斷完成");
		Debug.Log("<2>");

		//需要將隨從轉為Idle模式
		assistantControl.ChangeAssistantFrighten(true);
		assistantControl.SetAssistantState_Item(AssistantItem.None);
		assistantControl.KusoStart();
	}

	/// <summary>
	/// Clears both guards and the current mission so that AssignMission is allowed again. If the
	/// queue is empty, nothing is dispatched here, and the next RestartMission poll takes over
	/// within 0.5 seconds.
	/// </summary>
	public void Get_KusoEnd_Event(object tempObj, EventArgs e)
	{
		//改回原有型態
		assistantControl.ChangeAssistantFrighten(false);
		assistantControl.KusoEnd();

		//隨從已經沒有KUSO事情了，因此把這些中斷都取消(有可能因為中斷而導致Idle卡著)
		assistantControl.StopSmartMoveCoroutine();
		StopManagerCoroutine();
		Debug.Log("因為KUSO而造成的解鎖");
		testHandleing = false;
		isInKuso = false;

		currentMissionEvent = null;
		isWaitForMission = true;
		if (missionEventList.Count != 0)
		{
			Debug.Log("~[發派]~由KUSO引起的發派");
			AssignMission();
		}
	}

	//事件轉為進入Method時，執行AddRange更新任務清單。如要發派任務必須要確認任務清單是否為空，再進行下一項指派。另有Kuso事件狀態也要偵測
	public void Get_Order_Event(object tempObj, Order_Data_EventArgs tempData)
	{
		// The event is stored first. For EXIT and INSIDE, the event's own Order_No equals
		// deleteGuestID, so RemoveAll deletes that event as well as every other order for the same
		// guest.
		testMissionCount++;
		tempEventStoreList.Add(tempData);

		if (tempData.OrderType == Order_Type.EXIT || tempData.OrderType == Order_Type.INSIDE)
		{
			if (tempData.OrderType == Order_Type.INSIDE)
			{
				deleteGuestID = tempData.Order_No;
				if(tempEventStoreList.Find(DetectOrderEvent) != null)
				{
					tempEventStoreList.RemoveAll(DetectOrderEvent);
				}

				if (currentMissionEvent != null)
				{
					// If the departing guest is the one being served, the running chain is
					// cancelled and the assistant returns to waiting.
					if (currentMissionEvent.Order_No == deleteGuestID)
					{
						currentMissionEvent = null;
						assistantControl.StopSmartMoveCoroutine();
						StopManagerCoroutine();
						testHandleing = false;
						isWaitForMission = true;
						assistantControl.WaitForMission();
					}
				}
			}

			if (tempData.OrderType == Order_Type.EXIT)
			{
				deleteGuestID = tempData.Order_No;
				if (tempEventStoreList.Find(DetectOrderEvent) != null)
				{
					tempEventStoreList.RemoveAll(DetectOrderEvent);
				}

				if (currentMissionEvent != null)
				{
					if (currentMissionEvent.Order_No == deleteGuestID)
					{
						currentMissionEvent = null;
						assistantControl.StopSmartMoveCoroutine();
						StopManagerCoroutine();
						testHandleing = false;
						assistantControl.WaitForMission();
						isWaitForMission = true;
					}
				}
			}
		}

		// While in kuso, orders are only queued. Get_KusoEnd_Event dispatches them later.
		if (isInKuso)
		{
			return;
		}

		switch (tempData.OrderType)
		{
			case Order_Type.INSIDE:
				//當前任務是否可中斷
				break;
			case Order_Type.EXIT:
				//當前任務是否可中斷
				break;
			case Order_Type.Water:
				//任務至少一項，刷新位置+分派
				if (tempEventStoreList.Count > 0)
				{
					SortMissionList();
					AssignMission();
				}
				else//無任務回站位
				{
					GoBackToPreparePoint();
				}
				break;
			case Order_Type.Picky:
				//當前任務是否可中斷
				if (currentMissionEvent != null && currentMissionEvent.OrderType == Order_Type.Mob)
				{
					assistantControl.StopSmartMoveCoroutine();
					StopManagerCoroutine();
					isWaitForMission = true;
					testHandleing = false;
				}

				//任務至少一項，刷新位置+分派
				if (tempEventStoreList.Count > 0)
				{
					SortMissionList();
					AssignMission();
				}
				else//無任務回站位
				{
					GoBackToPreparePoint();
				}
				break;
			case Order_Type.VIPOrder:
				//當前任務是否可中斷
				Debug.Log("收到VIP任務");
				// With no energy, the VIP order stays queued and the tired action starts instead.
				if (assistantControl.GetAssistantEnergyValue() <= 0)
				{
					DetectAssistantFeelTired();
					return;
				}
				//任務至少一項，刷新位置+分派
				if (currentMissionEvent == null || currentMissionEvent.OrderType != Order_Type.VIPOrder)
				{
					assistantControl.StopSmartMoveCoroutine();
					StopManagerCoroutine();
					isWaitForMission = true;
					testHandleing = false;
				}
				else
				{
					SortMissionList();
				}

				if (tempEventStoreList.Count > 0)
				{
					SortMissionList();
					AssignMission();
				}
				else//無任務回站位
				{
					GoBackToPreparePoint();
				}
				break;
			case Order_Type.MoneyBack:
				//無法中斷，不處理，直接執行任務清單
				if (tempEventStoreList.Count > 0)
				{
					SortMissionList();
					AssignMission();
				}
				else//無任務回站位
				{
					GoBackToPreparePoint();
				}
				break;
			case Order_Type.Mob:
				//來自Mob系統發派，只有當其他隨從沒有拿到某一項任務時清單才會加入Mob
				//任務至少一項，刷新位置+分派
				if (tempEventStoreList.Count > 0)
				{
					SortMissionList();
					AssignMission();
				}
				else//無任務回站位
				{
					GoBackToPreparePoint();
				}
				break;
		}

		//故事剛開始有可能隨從碰到任務加入任務清單但因故無法開始任務的情況，利用此方法來做任務發派
		if (firstStart && isWaitForMission && missionEventList.Count > 0)
		{
			AssignMission();
		}
	}

	/// <summary>
	/// Builds missionEventList in three groups. VIP orders come first, then every order that has a
	/// target, then targetless orders in arrival order. Within a group, a higher Order_Step wins,
	/// and ties go to the longer WaitTime. For example, steps 2 and 1 give step 2 first, while two
	/// step-1 orders with waits of 5 and 3 give 5 first. A VIP order passes both of the first two
	/// filters, so it is listed twice. VIP sorting dereferences Target_Cs, so VIP orders need a
	/// target.
	/// </summary>
	public void SortMissionList()
	{
		//需先把RoleManager新增任務到此任務清單中
		//歸類全部MissionEvent重新排列至Step1
		//**Step1優先處理[任務累積時間]
		//優先處理VIP任務
		IOrderedEnumerable<Order_Data_EventArgs> VIPOrderEnum = tempEventStoreList.Where(m => m.OrderType == Order_Type.VIPOrder).OrderByDescending
			(m => m.Order_Step).ThenByDescending(m => m.Target_Cs.DataCtrl.WaitTime);

		IOrderedEnumerable<Order_Data_EventArgs> TargetCsEnum = tempEventStoreList.Where(m => m.Target_Cs != null).OrderByDescending
			(m => m.Order_Step).ThenByDescending(m => m.Target_Cs.DataCtrl.WaitTime);

		//各項任務只有[任務目標不存在]時不等待
		IEnumerable<Order_Data_EventArgs> NoTarget_CsEnum = tempEventStoreList.Where(m => m.Target_Cs == null);

		// The queries are lazy, but they read tempEventStoreList rather than missionEventList, so
		// clearing here does not empty them.
		missionEventList.Clear();

		//VIP任務優先
		foreach (Order_Data_EventArgs tempEvent in VIPOrderEnum)
		{
			missionEventList.Add(tempEvent);
		}

		//其次是一般目標任務
		foreach (Order_Data_EventArgs tempEvent in TargetCsEnum)
		{
			missionEventList.Add(tempEvent);
		}

		//隨從Idle模式
		foreach (Order_Data_EventArgs tempEvent in NoTarget_CsEnum)
		{
			missionEventList.Add(tempEvent);
		}
	}

	//當任務事件進入後，直接進行檢測是否有已經在執行的任務並停止當前任務，檢測後直接進行AssignMission()分配下一項
	public void AssignMission()
	{
		// Runs only when the assistant is idle and orders are queued. The list is sorted again
		// before the head is taken. When exactly one order is stored, leftover movement is stopped
		// first.
		if (firstStart)
		{
			firstStart = false;
		}
		if (isWaitForMission)
		{
			if (missionEventList.Count > 0)
			{
				if(tempEventStoreList.Count == 1)
				{
					assistantControl.StopSmartMoveCoroutine();
					StopManagerCoroutine();
					testHandleing = false;
				}

				Order_Data_EventArgs rebuild = new Order_Data_EventArgs();
				SortMissionList();
				if(missionEventList.Count != 0)
				{
					rebuild = missionEventList[0];
				}
				else
				{
					Debug.Log("假設指派任務的當下抓取不到任務，跳出任務指派");
					return;
				}

				//指派任務檢查隨從體力是否為0，若為0轉換為尷尬機制，解除Input並在摸頭時開放Input
				if (assistantControl.GetAssistantEnergyValue() <= 0)
				{
					DetectAssistantFeelTired();
					return;
				}

				currentMissionEvent = null;
				currentMissionEvent = rebuild;
				tempEventStoreList.Remove(missionEventList[0]);
				missionEventList.RemoveAt(0);
				
				// All other stored entries with the assigned VIP's Order_No are discarded,
				// including its duplicate from sorting, so each guest's VIP order is served once.
				if(currentMissionEvent.OrderType == Order_Type.VIPOrder)
				{
					deleteGuestID_VIP = currentMissionEvent.Order_No;
					if(tempEventStoreList.Find(DetectVIPOrderEvent) != null)
					{
						tempEventStoreList.RemoveAll(DetectVIPOrderEvent);
					}
				}
				// Cleared so that MissionHandle proceeds even if a return walk was holding the
				// guard. This is how a new mission preempts that walk.
				testHandleing = false;
				MissionHandle(currentMissionEvent.OrderType, currentMissionEvent);
			}
		}
	}

	/// <summary>
	/// Example: a target at (2, 1.0) has y below 1.5, so it becomes (2, 0.2). A target at (2, 3)
	/// becomes (2, 3.45).
	/// </summary>
	public Vector3 ConvertMissionPositionVector(Vector3 pos)
	{
		//目標為地上固定機制
		if (pos.y < 1.5)
		{
			pos += new Vector3(0, -0.8f, 0);
			return pos;
		}
		else//目標為桌邊機制
		{
			pos += new Vector3(0, 0.45f, 0);
			return pos;
		}
	}

	public Vector3 ConvertMissionPositionVector(Vector3 pos, Vector3 offset)
	{
		pos += offset;
		return pos;
	}

	private bool DetectMissionNull()
	{
		if (currentMissionEvent == null)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Setting isWaitForMission false keeps RestartMission and AssignMission idle until a
	/// completion callback sets it back. If no mission is current, it falls back to assigning one.
	/// </summary>
	public void MissionHandle(Order_Type missionType, Order_Data_EventArgs tempData)
	{
		if (testHandleing)
		{
			return;
		}
		else
		{
			testHandleing = true;
		}

		//任務執行期間非等待狀態
		isWaitForMission = false;
		assistantControl.StopSmartMoveCoroutine();
		StopManagerCoroutine();

		if (DetectMissionNull())
		{
			AssignMission();
			return;
		}

		switch (missionType)
		{
			// Chain: move to the guest, then run the GiveItem coroutine with Act[1] and report. In
			// report, the guest is credited, one energy is spent and the item is spawned, and
			// energy plus queue length then decide between the next mission, the tired action and
			// a walk back.
			case Order_Type.Water:
				assistantControl.SetAssistantState_Item(AssistantItem.Water);
				Vector3 waterPosition = ConvertMissionPositionVector(tempData.Target_Cs.gameObject.transform.position);

				//回站與摸頭
				report = () => {
					//因為故事推至太後且忘記執行任務，有可能在任務執行中GOGOGO按鈕被按下前任務就已經被刪除導致NULL
					if (currentMissionEvent != null)
					{
						ReportFinishGiveItem(tempData, addGuestTime);
						assistantControl.SetAssistantState_EnergyValue(-1);
						StartCoroutine(assistantControl.GenerateGiveItem(currentMissionEvent.Target_Cs.gameObject.transform.position + new Vector3(0, -0.5f), item_Water, AssistantItem.Water));
					}

					isWaitForMission = true;
					testHandleing = false;
					currentMissionEvent = null;
					//體力若大於零則先檢查任務清單還有沒有任務，沒有直接回站位，有的話直接啟動偵測重新啟動去Cs點
					//體力若為零則
					if (isWaitForMission)
					{
						if (assistantControl.GetAssistantEnergyValue() > 0 && missionEventList.Count > 0)
						{
							SortMissionList();
							AssignMission();
						}
						else if (assistantControl.GetAssistantEnergyValue() <= 0)
						{
							DetectAssistantFeelTired();
						}
						else
						{
							GoBackToPreparePoint();
						}
					}
				};

				Act[1] = () => {
					assistantControl.WaitForMission();
				};

				Act[0] = () => {
					coroutine_Act01 = StartCoroutine(assistantControl.GiveItem(Act[1], report));
				};

				assistantControl.AssistantSmartMove(waterPosition, Act[0]);
				break;

			// Chain: move, then GiveItem, then wait 1 second, then Act[2]. Act[2] serves the meal,
			// takes one from the player's VIP meal stock, refreshes cooking info when a
			// CookingManager exists, spends energy, and picks the next step. report stays empty
			// because GiveItem receives null here.
			case Order_Type.VIPOrder:
				assistantControl.SetAssistantState_Item(AssistantItem.VIP);
				Vector3 VIPOrderPosition = ConvertMissionPositionVector(tempData.Target_Cs.gameObject.transform.position);

				//隨從執行GiveItem前置，Invoke觸發GetVIPOrder_Event_Common
				//回站與摸頭
				report = () => {
					
				};

				Act[2] = () => {
					if (currentMissionEvent != null)
					{
						// The handler is subscribed, raised and unsubscribed at once, so the VIP
						// event reaches only this mission's guest.
						SendVIPEventHandler += tempData.Target_Cs.GetVipOrder_Event_Common;
						if (SendVIPEventHandler != null)
						{
							SendVIPEventHandler(this, SendVIPEvent);
						}
						SendVIPEventHandler -= tempData.Target_Cs.GetVipOrder_Event_Common;

						UnitySingleton<PlayerData>.Instance.SubPlayerVIPMealFunAsync(null);
						
						if(CookingManager.instance != null)
                        {
							CookingManager.instance.RefreshGameInfo();
						}
						Debug.Log("VIP餐點剩餘數量 : " + UnitySingleton<PlayerData>.Instance.VIPData.VIP_Amount);

						assistantControl.SetAssistantState_EnergyValue(-1);
						StartCoroutine(assistantControl.GenerateGiveItem(currentMissionEvent.Target_Cs.gameObject.transform.position + new Vector3(0, -0.5f), item_Water, AssistantItem.VIP));
					}

					isWaitForMission = true;
					testHandleing = false;
					currentMissionEvent = null;
					//體力若大於零則先檢查任務清單還有沒有任務，沒有直接回站位，有的話直接啟動偵測重新啟動去Cs點
					//體力若為零則
					if (isWaitForMission)
					{
						if (assistantControl.GetAssistantEnergyValue() > 0 && missionEventList.Count > 0)
						{
							SortMissionList();
							AssignMission();
						}
						else if (assistantControl.GetAssistantEnergyValue() <= 0)
						{
							DetectAssistantFeelTired();
						}
						else
						{
							GoBackToPreparePoint();
						}
					}
				};

				Act[1] = () => {
					assistantControl.AssistantWait(1f, Act[2]);
				};

				Act[0] = () => {
					coroutine_Act01 = StartCoroutine(assistantControl.GiveItem(Act[1], null));
				};

				assistantControl.AssistantSmartMove(VIPOrderPosition, Act[0]);
				break;
				
			case Order_Type.MoneyBack:
				break;

			case Order_Type.EXIT:
				//無需處理邏輯
				break;

			// The approach runs at speed 22 under a half-transparent mask with adjusted layers. On
			// arrival, the chain is: speed 17 with a talk animation and a 1.5-second wait; then
			// BullyOver is scheduled and the guest is notified, followed by a 1.46-second wait;
			// then energy is zeroed and the bully animation plays for 4 seconds. Since 1.46 + 4 =
			// 5.46, the mask lifts as Act[3] runs. Because Act[2] zeroes energy, Act[3] normally
			// goes to the tired action.
			case Order_Type.Picky:
				assistantControl.SetAssistantState_Item(AssistantItem.None);
				//只有這邊的會改變成順時鐘，目標位置須稍微左方+旋轉
				Vector3 pickyPosition = ConvertMissionPositionVector(tempData.Target_Cs.gameObject.transform.position, new Vector3(1.5f, 0.1f, 0));

				//彆腳返回站位
				report = () => {
					Debug.Log("回報時間" + Time.time);
				};

				Act[3] = () => {
					isWaitForMission = true;
					testHandleing = false;
					currentMissionEvent = null;

					//體力若大於零則先檢查任務清單還有沒有任務，沒有直接回站位，有的話直接啟動偵測重新啟動去Cs點
					//體力若為零則
					if (isWaitForMission)
					{
						if (assistantControl.GetAssistantEnergyValue() > 0 && missionEventList.Count > 0)
						{
							SortMissionList();
							AssignMission();
						}
						else if (assistantControl.GetAssistantEnergyValue() == 0)
						{
							DetectAssistantFeelTired();
						}
						else
						{
							GoBackToPreparePoint();
						}
					}
				};

				Act[2] = () => {
					assistantControl.SetAssistantState_EnergyValueZero();
					assistantControl.SetAssistantStandAnim(false);
					ArriveBullyPlaceEventHandler -= tempData.Target_Cs.Get_Assistant_Event;

					assistantControl.BullyAssistant();
					//放置鏡頭動畫並播放等待動畫結束後重新啟動(配置動畫表)
					assistantControl.AssistantWait(4, Act[3]);
				};

				Act[1] = () => {
					//需先預告-1Z軸表面有客人因先前躲避怪物而撞上為避免亂到視線需要遮罩
					Invoke("BullyOver", 5.46f);
					assistantControl.SetFacingDirect(3);
					ArriveBullyPlaceEventHandler += tempData.Target_Cs.Get_Assistant_Event;
					if (ArriveBullyPlaceEventHandler != null)
					{
						ArriveBullyPlaceEventHandler(this, ArriveBullyPlaceEvent);
					}
					assistantControl.AssistantWait(1.46f, Act[2]);
				};

				Act[0] = () => {
					assistantControl.ChangeSpeed(17f);
					//表情驚訝動畫
					assistantControl.SetAssistantTalk();
					assistantControl.AssistantWait(1.5f, Act[1]);
				};

				// BlackMask is looked up by name only when it is not assigned in the inspector.
				if (blackMask == null) blackMask = GameObject.Find("BlackMask").gameObject;
				blackMask.SetActive(true);
				//黑幕變透明度
				blackMask.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
				//客人上搶位置圖層改為210，隨從上搶位置圖層改為0，在BulllyOver時解除限制
				assistantControl.SetLayer(210, false);
				currentMissionEvent.Target_Cs.SetLayer(209);
				assistantControl.ChangeSpeed(22f);
				assistantControl.AssistantSmartMove(pickyPosition, Act[0]);
				break;

			case Order_Type.Mob:
				MobTheFloor();
				break;

			default:
				Debug.Log("進入Switch_預設狀況外的事件");
				break;
		}
	}

	/// <summary>
	/// Runs only when no handler holds testHandleing, and then holds it, so dispatch and return
	/// walks stay blocked until RecoverAssistantEnergy clears it. The callback re-enables
	/// TouchOnAssistant after the tired action finishes.
	/// </summary>
	public void DetectAssistantFeelTired()
	{
		if (!testHandleing)
		{
			Action FreezeThenStart = () => { GetComponent<TouchOnAssistant>().enabled = true; };
			testHandleing = true;
			assistantControl.AssistantTiredAction(FreezeThenStart);
		}
	}

	/// <summary>
	/// Undoes the mask and assistant layer set when a Picky mission starts.
	/// </summary>
	public void BullyOver()
	{
		blackMask.SetActive(false);
		assistantControl.SetLayer(0, true);
	}

	/// <summary>
	/// Acts only at zero or negative energy. It passes 10 to SetAssistantState_EnergyValue and
	/// shows the heart effect for 3.25 seconds. It then clears both guards and resumes dispatch, or
	/// walks back when the queue is empty.
	/// </summary>
	public IEnumerator RecoverAssistantEnergy()
	{
		//假裝回血但沒有實作類似像摸頭恢復體力的規劃
		if (assistantControl.GetAssistantEnergyValue() <= 0)
		{
			assistantControl.SetAssistantState_EnergyValue(10);
			assistantControl.SetAssistantTrigger_Shy();
			effect_Heart.SetActive(true);
			yield return new WaitForSeconds(3.25f);
			effect_Heart.SetActive(false);
			testHandleing = false;
			isWaitForMission = true;
			assistantControl.WaitForMission();

			//再次發派一定會引起生氣低落的情況，因此需要把DetectAssistantFeelTired()放在這幾個條件中
			if (missionEventList.Count > 0)
			{
				SortMissionList();
				AssignMission();
			}
			else
			{
				GoBackToPreparePoint();
			}
		}
	}

	/// <summary>
	/// Disabling TouchOnAssistant during the 1.5-second wait and the coroutine prevents a second
	/// recovery from starting. Act[0] is overwritten, which ends any chain still held there.
	/// </summary>
	public void RecoverAssistantEnergyValue()
	{
		Debug.Log("回復體力");
		Act[0] = () => { StartCoroutine(RecoverAssistantEnergy()); };
		GetComponent<TouchOnAssistant>().enabled = false;
		assistantControl.AssistantWait(1.5f, Act[0]);
	}

	/// <summary>
	/// Walks to the prepare point horizontally nearest the assistant within its current zone. The
	/// guard is held during the walk, but AssignMission clears it, so a new mission can still take
	/// over.
	/// </summary>
	public void GoBackToPreparePoint()
	{
		if (testHandleing)
		{
			return;
		}
		else
		{
			testHandleing = true;
		}

		Zone tempZone = assistantControl.DefineZone(assistantControl.gameObject.transform.position);
		PreparePoint tempPrepareMoveTarget = assistantControl.HorizontalNearTarget(tempZone, assistantControl.gameObject.transform.position);

		Act[1] = () => {
			assistantControl.WaitForMission();
			isWaitForMission = true;
			testHandleing = false;
		};

		assistantControl.AssistantSmartMove(tempPrepareMoveTarget, Act[1]);
	}

	/// <summary>
	/// The side is chosen by the sign of x, and x = 0 counts as the right side. The guard is held
	/// until the assistant arrives.
	/// </summary>
	public void GoBackToStandPoint()
	{
		if (testHandleing)
		{
			return;
		}
		else
		{
			testHandleing = true;
		}

		Zone tempZone = assistantControl.DefineZone(assistantControl.gameObject.transform.position);
		Vector3 standPoint = new Vector3();
		if(transform.position.x >= 0)
		{
			standPoint = standServePoint.RightPoint;
		}
		else
		{
			standPoint = standServePoint.LeftPoint;
		}

		Act[1] = () => {
			assistantControl.WaitForMission();
			isWaitForMission = true;
			testHandleing = false;
		};

		assistantControl.AssistantSmartMove(standPoint, Act[1]);
	}

	//行為事件偵測器
	public bool DetectOrderEvent(Order_Data_EventArgs order)
	{
		return order.Order_No == deleteGuestID;
	}

	public bool DetectVIPOrderEvent(Order_Data_EventArgs order)
	{
		return order.Order_No == deleteGuestID_VIP;
	}

	/// <summary>
	/// Example: at x = 1.2, the assistant first walks to (3.9, 2.1), then switches to the mob item
	/// and crosses to (-3.9, 2.1). At x = -0.5 the route is mirrored. On finishing, it takes the
	/// next mission, becomes tired, or walks back and queues a new mob order through
	/// Send_Mob_Event.
	/// </summary>
	public void MobTheFloor()
	{
		Vector3 tempTarget;
		Vector3 standPoint;

		//隨從位置在0的左方，需要去0,4.2的右角
		if (transform.position.x >= 0)
		{
			tempTarget = new Vector3(-3.9f, 2.1f, 0);
			standPoint = new Vector3(3.9f, 2.1f, 0);
		}
		//隨從位置在0的右方，需要去0,4.2的左角
		else
		{
			tempTarget = new Vector3(3.9f, 2.1f, 0);
			standPoint = new Vector3(-3.9f, 2.1f, 0);
		}

		Act[1] = () => {
			isWaitForMission = true;
			currentMissionEvent = null;
			testHandleing = false;
			assistantControl.StopSmartMoveCoroutine();
			StopManagerCoroutine();

			//測試機制，有沒有開放詢問任務的狀況
			if (isWaitForMission)
			{
				if (assistantControl.GetAssistantEnergyValue() > 0 && missionEventList.Count > 0)
				{
					SortMissionList();
					AssignMission();
				}
				else if (assistantControl.GetAssistantEnergyValue() <= 0)
				{
					DetectAssistantFeelTired();
				}
				else
				{
					GoBackToPreparePoint();
					//因為先前立即發出一次Mob任務，而任務系統特性為差距在1秒內直接跳過，因此當回到起始站位時需要再隔一下呼叫Mob
					Send_Mob_Event();
				}
			}
		};

		Act[0] = () => {
			//搗蛋浮現狀態
			assistantControl.SetAssistantState_Item(AssistantItem.Mob);
			assistantControl.AssistantSmartMove(tempTarget, Act[1]);
		};

		assistantControl.AssistantSmartMove(standPoint, Act[0]);
	}

	/// <summary>
	/// Stops the stored GiveItem coroutine so an aborted Water or VIP mission cannot run its
	/// callbacks later. Movement is stopped separately through StopSmartMoveCoroutine, and the
	/// handles are not reset to null.
	/// </summary>
	private void StopManagerCoroutine()
	{
		for (int i = 0; i < 2; i++)
		{
			if (coroutine_Act01 != null)
			{
				StopCoroutine(coroutine_Act01);
			}
			if (coroutine_Act02 != null)
			{
				StopCoroutine(coroutine_Act02);
			}
			if (coroutine_Act03 != null)
			{
				StopCoroutine(coroutine_Act03);
			}
		}
	}
}
