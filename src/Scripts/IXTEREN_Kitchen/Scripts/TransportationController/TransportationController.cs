/*
 * Schedules main-menu traffic across three lanes: bottom road, top road and air. A repeating
 * SetTransportationPos tick first runs any queued behaviour; otherwise it picks a random lane.
 * Each lane flag is cleared when that lane is chosen and set again by the finish callback of
 * whatever it spawned. A global isTransportationAllowed gate closes for airplane and stacker
 * events, which also wait until both road lanes are empty. The gate reopens on airplane take-off
 * or on gift and stacker callbacks, while the balloon bonus holds the air lane until its finish
 * event.
 */
using Assets.Resource.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Resource.MainMenu
{
    /// <summary>
    /// 控制交通工具
    /// 分為左右駕兩種模式
    /// </summary>
    public class TransportationController : MonoBehaviour
    {
        [System.Serializable]
        public struct TransportationSpawnComponent
        {
            public Transform SpawnPos_Bottom_L; //地面左駕
            public Transform SpawnPos_Bottom_R; //地面右駕
            public Transform SpawnPos_M;        //海面與天空中間
            public Transform SpawnPos_Top_L;    //海面上左駕
            public Transform SpawnPos_Top_R;    //海面上右駕

            public List<GameObject> AirPathList;  //飛機移動路徑
        }

        /// <summary>
        /// A pre-assigned spawn; when dequeued, its TransportationAction runs in place of a random
        /// spawn.
        /// </summary>
        [System.Serializable]
        public struct TransportationBehaviour
        {
            public GameObject TransportationObj;
            public SpawnPos SpawnPos;
            public Action TransportationAction; //交通工具行為
        }

        //交通物件生成的位置
        private Vector3 TransportationSpawnPos_L;
        /// <summary>
        /// Both end points are rewritten on each tick for the chosen lane and then read by
        /// CreateTransportation in the same call, so they only hold meaning for the lane just
        /// picked.
        /// </summary>
        private Vector3 TransportationSpawnPos_R;

        //交通工具物件種類
        [Header("[交通工具生成的位置]")]
        public TransportationSpawnComponent TransportationSpawn;

        //交通工具物件集合
        public List<GameObject> TransportationObjList;
        //交通工具物件集合字串
        public List<TransportationItem> TransportationObjStrList;
        //飛機集合
        public List<GameObject> TransportationAirObjList;
        //台灣交通工具
        public List<GameObject> TransportationObjListTaiwan;
        //英國交通工具
        public List<GameObject> TransportationObjListUK;
        //台灣_冬季交通工具
        public List<GameObject> TransportationObjListTaiwanWinter;
        //英國_冬季交通工具
        public List<GameObject> TransportationObjListUKWinter;


        //道路底圖
        [Header("[道路圖(左、右駕)]")]
        public Image RoadImage;
        /// <summary>
        /// Index 0 is shown for RightDrive and index 1 for any other direction.
        /// </summary>
        public Sprite[] RoadImageArray;

        //熱氣球Controller
        [Header("[熱氣球Controller]")]
        public HotAirBalloonController HotAirBalloonController;

        //飛機存活旗標
        public bool hasAirTransportation = true;

        //狀態布林值
        private bool isBottomGroundAllowed = true;
        /// <summary>
        /// Lane flags: true means nothing spawned in that lane is still in flight.
        /// </summary>
        private bool isTopGroundAllowed = true;
        private bool isAirAllowed = true;
        /// <summary>
        /// Global gate; while false, ticks spawn nothing and leave the lane flags untouched.
        /// </summary>
        private bool isTransportationAllowed = true;

        //交通工具物件名稱
        private Dictionary<ElementsOnTrackType, string> ElementNameDictionary = new Dictionary<ElementsOnTrackType, string>();

        //更改位置頻率
        private float checkPosFrequency = 1;
        //交通物件生成佇列
        private Queue<TransportationBehaviour> assignTransportationQueue = new Queue<TransportationBehaviour>();

        /// <summary>
        /// Subscribing in Awake means a balloon finishing at any time reopens the air lane.
        /// </summary>
        void Awake()
        {
            if (HotAirBalloonController != null)
            {
                HotAirBalloonController.OnHotAirBalloonFinishEvent += OnHotAirBalloonFinish;
            }
        }

        // Use this for initialization
        void Start()
        {
            // The country's list is copied into a new list, so the Clear in
            // ChangeTransportationCategory empties only this copy.
            TransportationObjStrList = new List<TransportationItem>(MainMenuData._CountryDictionary[MainMenuController._CountryCategory].SourceTransportationObjStrList.ToArray());
        }

        //啟動生成腳本
        public void StartTransportationController()
        {
            // First tick after 1 second, then one every checkPosFrequency seconds.
            InvokeRepeating("SetTransportationPos", 1, checkPosFrequency);
        }

        //停止生成腳本
        public void StopTransportationController()
        {
            CancelInvoke("SetTransportationPos");
        }

        //更改檢查交通物件最新位置頻率
        public void SetCheckPosFrequency(float freq)
        {
            checkPosFrequency = freq;
            // Restarts only if ticks are running; while stopped, the new frequency simply applies
            // at the next start.
            if (IsInvoking("SetTransportationPos"))
            {
                StopTransportationController();
                StartTransportationController();
            }
        }

        public void ChangeTransportationCategory(List<TransportationItem> tempList)
        {
            // Clear acts on the old list object, which is then replaced by a copy, so tempList
            // itself is not kept.
            TransportationObjStrList.Clear();
            TransportationObjStrList = new List<TransportationItem>(tempList.ToArray());
        }

        //改變遊戲道路圖
        public void ChangeRoadStatus(DriveDirection driveDir)
        {
            RoadImage.sprite = driveDir == DriveDirection.RightDrive ? RoadImageArray[0] : RoadImageArray[1];
        }


        /// <summary>
        /// Queues an air-lane event. When dequeued, it closes the global gate and the air lane,
        /// then WaitRoadClearance(1) waits for both roads to empty, reopens the air lane and spawns
        /// the stacker. The lambda reads transportationBehaviour, whose SpawnPos is already Air, so
        /// the Air case is taken.
        /// </summary>
        public void EnqueueStacker() //天空的拼圖
        {
            GameObject Gift_Stacker = Resources.Load<GameObject>("MainMenu/Prefab/Transportation/Gift_Stacker");
            TransportationBehaviour transportationBehaviour = new TransportationBehaviour();

            transportationBehaviour.TransportationObj = Gift_Stacker;
            transportationBehaviour.SpawnPos = SpawnPos.Air;
            Action action = () =>
            {
                isTransportationAllowed = false;
                switch (transportationBehaviour.SpawnPos)
                {
                    case SpawnPos.Bottom: isBottomGroundAllowed = false;
                        break;
                    case SpawnPos.Top: isTopGroundAllowed = false;
                        break;
                    case SpawnPos.Air: isAirAllowed = false;
                        break;
                }
                StartCoroutine(WaitRoadClearance(1));
            };

            transportationBehaviour.TransportationAction = action;
            assignTransportationQueue.Enqueue(transportationBehaviour);
        }

        public void EnqueueTransportation()
        {

        }

        /// <summary>
        /// 設置交通物件
        /// </summary>
        void SetTransportationPos()
        {
            TransportationBehaviour transportationBehaviour;
            // A queued behaviour consumes the whole tick; no random spawn happens alongside it.
            if (assignTransportationQueue.Count > 0) //取得已派定行為的交通物件
            {
                transportationBehaviour = assignTransportationQueue.Dequeue();
                transportationBehaviour.TransportationAction.Invoke();
                return;
            }

            //決定生成位置
            SpawnPos spawnPos;
            bool isAllow = false;

            // Random.Range with int bounds yields 0, 1 or 2, which the cast maps onto SpawnPos
            // values.
            int spawnNum = UnityEngine.Random.Range(0, 3);
            spawnPos = (SpawnPos)spawnNum;

            //冷卻時間旗標啟動
            if (isTransportationAllowed)
            {
                //取得位置
                switch (spawnPos)
                {
                    case SpawnPos.Bottom:
                        TransportationSpawnPos_L = TransportationSpawn.SpawnPos_Bottom_L.position;
                        TransportationSpawnPos_R = TransportationSpawn.SpawnPos_Bottom_R.position;
                        isAllow = isBottomGroundAllowed ? true : false;
                        // Clearing the flag reserves the lane until OnFinish; if the lane was
                        // already busy it stays false and isAllow is false, so nothing spawns.
                        isBottomGroundAllowed = false;

                        break;
                    case SpawnPos.Top:
                        TransportationSpawnPos_L = TransportationSpawn.SpawnPos_Top_L.position;
                        TransportationSpawnPos_R = TransportationSpawn.SpawnPos_Top_R.position;
                        isAllow = isTopGroundAllowed ? true : false;
                        isTopGroundAllowed = false;
                        break;
                    case SpawnPos.Air:
                        // These fixed points are not read by the air branch of
                        // CreateTransportation.
                        TransportationSpawnPos_L = new Vector3(-5, 0, 0);
                        TransportationSpawnPos_R = new Vector3(5, 0, 0);
                        isAllow = isAirAllowed ? true : false;
                        isAirAllowed = false;
                        break;
                }
            }

            if (isAllow)
                CreateTransportation(spawnPos);
            else
                return;
        }

        /// <summary>
        /// 創建 Transportation
        /// </summary>
        private void CreateTransportation(SpawnPos ranSpawnPos)
        {
            //創造物件
            if (ranSpawnPos == SpawnPos.Air && hasAirTransportation)
            {
                // Even odds: 0 closes the global gate and spawns an airplane once the roads are
                // empty, while 1 starts the balloon bonus. If Air is chosen but
                // hasAirTransportation is false, neither branch runs.
                int ranObj = UnityEngine.Random.Range(0, 2);
                switch (ranObj)
                {
                    case 0:
                        isTransportationAllowed = false;
                        GameObject temp = TransportationAirObjList[0];
                        StartCoroutine(WaitRoadClearance(0));
                        break;
                    case 1:
                        // SetTransportationPos has just cleared isAirAllowed, so
                        // WaitAirClearance's loop ends at once and the balloon starts on this same
                        // tick.
                        StartCoroutine(WaitAirClearance());
                        break;
                }
            }
            else if (ranSpawnPos != SpawnPos.Air)
            {
                // Picks an index from 0 to Count-1, so TransportationObjStrList needs at least one
                // item.
                int ranObj = UnityEngine.Random.Range(0, TransportationObjStrList.Count);
                //追加交通物件清單
                GameObject obj = (GameObject)Resources.Load("MainMenu/Prefab/Transportation/" + TransportationObjStrList[ranObj].TransportationItemStr);

                //取得交通物件屬性
                TransportationStatus tStutus = new TransportationStatus();
                Vector3 tStartPos = new Vector3();

                // RightDrive starts Top vehicles at R and Bottom ones at L; LeftDrive starts
                // Bottom at R and Top at L. The target is the opposite end. For example,
                // RightDrive Bottom starts at L, targets R and faces Right.
                if (MainMenuData._CountryDictionary[MainMenuController._CountryCategory].RoadDriveDirection == DriveDirection.RightDrive)
                {
                    tStartPos = ranSpawnPos == SpawnPos.Top ? TransportationSpawnPos_R : TransportationSpawnPos_L;
                }
                else if (MainMenuData._CountryDictionary[MainMenuController._CountryCategory].RoadDriveDirection == DriveDirection.LeftDrive)
                {
                    tStartPos = ranSpawnPos == SpawnPos.Bottom ? TransportationSpawnPos_R : TransportationSpawnPos_L;
                }

                tStutus.SpawnPos = ranSpawnPos;
                tStutus.TargetPos = tStartPos == TransportationSpawnPos_R ? TransportationSpawnPos_L : TransportationSpawnPos_R;
                tStutus.TargetDir = tStartPos == TransportationSpawnPos_R ? TargetDirection.Left : TargetDirection.Right;
                // Random.value lies in 0 to 1, so speed ranges from 0.6 to 3.6 units per second; a
                // value of 0.5 gives 2.1.
                tStutus.MoveSpeed = (UnityEngine.Random.value + 0.2f) * 3f;

                //實體化物件
                Transportation tt = Transportation.Create(obj, tStartPos, tStutus);
                // The handler reopens the lane this vehicle was spawned in.
                tt.OnFinish += OnFinish;
            }


        }

        #region WaitCoroutine
        IEnumerator WaitRoadClearance(int type = 0)
        {
            // Polls once per frame until no vehicle remains in either road lane.
            while (!isBottomGroundAllowed || !isTopGroundAllowed)
            {
                yield return null;
            }
            CreateTransportationAir(type);
        }

        /// <summary>
        /// 創建 Transportation Air
        /// </summary>
        private void CreateTransportationAir(int type)
        {

            // Case 0 spawns an airplane at the Bottom_R anchor; OnTakeOff reopens the global gate
            // and OnFinish with Air reopens the air lane.
            switch (type)
            {
                case 0:
                    //創造物件
                    GameObject temp = GameObject.Instantiate(TransportationAirObjList[0], TransportationSpawn.SpawnPos_Bottom_R.position, Quaternion.identity);
                    temp.GetComponent<TransportationAirplane>().OnFinish += OnFinish;
                    temp.GetComponent<TransportationAirplane>().OnTakeOff += OnTakeOff;
                    break;

                case 1:
                    // The air lane reopens immediately, while the global gate stays closed until
                    // CookingGiftEffect or OnStackerFinish runs.
                    isAirAllowed = true;
                    GameObject Gift_Stacker = new GameObject();
                    Gift_Stacker = Resources.Load<GameObject>("MainMenu/Prefab/Transportation/Gift_Stacker");
                    Creat_Kuso_Gift(Gift_Stacker);
                    break;
            }
        }

        IEnumerator WaitAirClearance()
        {
            while (isAirAllowed)
            {
                yield return null;
            }
            CreateBonus();
        }

        /// <summary>
        /// 創造紅利
        /// </summary>
        private void CreateBonus()
        {
            // The balloon's finish event, subscribed in Awake, is what reopens the air lane; this
            // path never closes the global gate.
            this.HotAirBalloonController.StartHotAirBalloonController();
        }

        #endregion

        public void Creat_Kuso_Gift(GameObject KusoObj)
        {
            // The instance is placed at (5, -4.75, 0) with BaseLayer -401, and all three stacker
            // events are routed back to this controller.
            var KusoGift = Instantiate(KusoObj);
            var Info = KusoGift.GetComponent<StackerControl>();
            KusoGift.transform.position = new Vector3(+5.0f, -4.75f, 0);
            Info.BaseLayer = -401;
            Info.Save_GiftEffect += CookingGiftEffect;
            Info.Save_OnGiftFinish += OnGiftFinish;
            Info.OnStackerFinish += OnStackerFinish;
        }
        private void CookingGiftEffect(object sender, EventArgs e)
        {
            // TaskEvent is handed to the reward request and, when run, shows the reward panel
            // filled with the daily prize list.
            Action TaskEvent = () =>
            {
                string prefab_file = "Common/Prefab/UI/Canvas_RewardPanel";
                GameObject rewardInfoInstance = Instantiate(Resources.Load<GameObject>(prefab_file), Vector3.zero, Quaternion.identity);

                //烹飪活動場景每日禮物實作
                Common.RewardInfo rewardInfo = rewardInfoInstance.GetComponent<Common.RewardInfo>();
                rewardInfo.SetRewardDataList(PlayerData.Instance.DailyPrize.RewardList);
            };

            PlayerData.Instance.ReceiveActivityRewardDataAsync(PlayerData.Instance.DailyPrize.ActivityID, null, TaskEvent);

            //開啟載具冷卻時間
            if (!isTransportationAllowed)
            {
                // The gate reopens right away, without waiting for the reward request.
                isTransportationAllowed = true;
            }
        }
        private void OnGiftFinish(object sender, EventArgs e)
        {
            if (Time.timeScale != 1)
            {
                // Resets the time scale to normal whenever the gift sequence finishes with any
                // other value.
                Time.timeScale = 1f;
            }
        }
        private void OnStackerFinish(object sender, EventArgs e)
        {
            //開啟載具冷卻時間
            if (!isTransportationAllowed)
            {
                isTransportationAllowed = true;
            }
        }
        #region Event

        /// <summary>
        /// 交通物件到位事件
        /// </summary>
        private void OnFinish(Transportation transportation, SpawnPos spawnPos)
        {
            // Each of the two OnFinish overloads matches one callback type and reopens the lane
            // named by spawnPos.
            switch (spawnPos)
            {
                case SpawnPos.Bottom:
                    isBottomGroundAllowed = true;
                    break;
                case SpawnPos.Top:
                    isTopGroundAllowed = true;
                    break;
                case SpawnPos.Air:
                    isAirAllowed = true;
                    break;
            }
        }

        private void OnFinish(TransportationAirplane transportation, SpawnPos spawnPos)
        {
            switch (spawnPos)
            {
                case SpawnPos.Bottom:
                    isBottomGroundAllowed = true;
                    break;
                case SpawnPos.Top:
                    isTopGroundAllowed = true;
                    break;
                case SpawnPos.Air:
                    isAirAllowed = true;
                    break;
            }
        }

        /// <summary>
        /// 飛機起飛成功
        /// </summary>
        private void OnTakeOff(TransportationAirplane transportation, SpawnPos spawnPos)
        {
            //開啟載具冷卻時間
            if (!isTransportationAllowed)
            {
                // Fires when the airplane reaches its second-to-last waypoint, so road traffic
                // resumes while the plane is still flying; the air lane stays closed until its
                // OnFinish.
                isTransportationAllowed = true;
            }
        }

        /// <summary>
        /// 熱氣球結束，開放天空位置
        /// </summary>
        private void OnHotAirBalloonFinish(object sender, EventArgs e)
        {
            // Reopens the air lane that was reserved when the balloon bonus was chosen.
            isAirAllowed = true;
        }

        #endregion
    }
}
