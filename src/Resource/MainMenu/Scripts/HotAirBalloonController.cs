/*
 * Spawns a round of hot air balloons across a rectangular screen area, some carrying prize entries
 * from the player's data, and drives their state changes until every balloon has finished. Two
 * anchor transforms are reduced to left, right, top and bottom limits, which each spawn reads when
 * its coroutine runs. StartHotAirBalloonController reserves prizes by raising their CurrentValue,
 * starts one spawn coroutine per balloon and starts a one-second repeating status tick. Each
 * balloon's finish callback gives back its reserved count and counts down hotAirBalloonAmout; at
 * zero the tick stops, the controller can start again and OnHotAirBalloonFinishEvent fires.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Resource.Common.Script.DataAccess.BearClient;
using UnityEngine;
using Random = UnityEngine.Random;

public class HotAirBalloonController : MonoBehaviour
{
    [Serializable]
    public struct MainComponent
    {
	    public List<GameObject> HotAirBalloonObjList;
	    public GameObject HotAirBalloonVideoObj;
	    public List<Transform> BoundSpawnPos_LeftTopList;
	    public List<Transform> BoundSpawnPos_RightBottomList;
    }
    
    [Header("[主物件]")]
    public MainComponent Main;

    private float x_Left;       // 左邊X座標限制
    private float x_Right;      // 右邊X座標限制
    private float y_Top;        // 上方Y座標限制
    private float y_Bottom;     // 下方Y座標限制

    private Vector2 leftTopPos;
    private Vector2 rightTopPos;
    private Vector2 leftBottomPos;
    private Vector2 rightBottomPos;
    /// <summary>
    /// Non-video balloons spawned here; the status tick picks its targets only from this list,
    /// which this code adds to but never removes from.
    /// </summary>
    private List<HotAirBalloon> hotAirBalloonList = new List<HotAirBalloon>();

    /// <summary>
    /// One second is added to this when the repeating status tick starts, giving it a 2.5 second
    /// delay so the 0.5 second spawn wait has passed.
    /// </summary>
    private float delayTime = 1.5f;

    /// <summary>
    /// Allows one bonus event at a time: it is cleared when a bonus is sent, and set again when a
    /// reward balloon gets a non-bonus event or finishes.
    /// </summary>
    public bool CanTurnOnBonus;

    private bool isRunning;
		/// <summary>
		/// Counts balloons whose spawn was started but which have not finished, including those
		/// still waiting in their coroutine.
		/// </summary>
		private int hotAirBalloonAmout;
		public event EventHandler<HotAirBalloonChangeEventArgs> OnHotAirBalloonChangeEvent = null;
		public event EventHandler OnHotAirBalloonFinishEvent = null;

		public HotAirBalloonChangeEventArgs HotAirBalloonEventArgs;

    private void Awake()
    {
        InitSetting();
    }

    private void Update()
    {

    }

    /// <summary>
    /// 控制熱氣球出現時的位置
    /// </summary>
    /// <param name="isNormal"></param>
    public void SetBoundSpawnPos(bool isNormal = true)
    {
        // Passing false needs a second right-bottom anchor; only balloons whose coroutine reads
        // the bounds afterwards use the new area.
        if (isNormal)
            SortPosition(Main.BoundSpawnPos_LeftTopList[0].position, Main.BoundSpawnPos_RightBottomList[0].position); 
        else
            SortPosition(Main.BoundSpawnPos_LeftTopList[0].position, Main.BoundSpawnPos_RightBottomList[1].position);
    }

    public void StartHotAirBalloonController()
    {
        // Blocks overlapping rounds; isRunning is cleared only in OnHotAirBalloonFinish.
        if (isRunning) return;

        isRunning = true;
        var country = MainMenuController._CountryCategory;
        var spawnObj = MainMenuData._CountryDictionary[country].SourceHotAirBalloonObjStrList;
        // If the country lists no prefab names, the prefab list assigned in the inspector is kept.
        if (spawnObj != null && spawnObj.Count > 0)
        {
            Main.HotAirBalloonObjList = new List<GameObject>();
            foreach (var obj in MainMenuData._CountryDictionary[country].SourceHotAirBalloonObjStrList)
            {
                var tempObj = Resources.Load<GameObject>("MainMenu/Prefab/HotAirBalloon/" + obj.HotAirBalloonItemStr);
                Main.HotAirBalloonObjList.Add(tempObj);
            }
        }
				
        var spawnHotAirBalloonRewardCount = 2;
				
				
        // Prizes still below their requirement, with ActivityID 156 held back for the video
        // balloon, shuffled by ordering on new GUIDs.
        var hotAirBalloonPrizeListNormal = UnitySingleton<PlayerData>.Instance.HotAirBalloonPrizeList.Where(A => A.CurrentValue < A.RequireValue && A.ActivityID != 156).OrderBy(A => Guid.NewGuid()).ToList();

        var ranList = new List<WeeklyActivityRewardData>();

				// Up to two draws, and the same prize can be drawn twice. For example, a prize at
				// 4 of 5 rises to 5 on the first draw, so a second draw of it fails the check and
				// only one reward balloon results.
				for (var i = 0; i < spawnHotAirBalloonRewardCount && hotAirBalloonPrizeListNormal.Count > 0; i++)
				{
					var ranNumber = Random.Range(0, hotAirBalloonPrizeListNormal.Count);
					if (hotAirBalloonPrizeListNormal[ranNumber].CurrentValue < hotAirBalloonPrizeListNormal[ranNumber].RequireValue)
					{
						hotAirBalloonPrizeListNormal[ranNumber].CurrentValue += 1;
						ranList.Add(hotAirBalloonPrizeListNormal[ranNumber]);
					}
				}

        // Integer Random.Range excludes the upper bound, so this adds 1, 2 or 3 balloons without a
        // prize, all sharing one empty reward object.
        var hotAirBalloonRandomCountZeroToThrees = Random.Range(1, 4);              // Create 1~3 times (NO-Reward)

        var hotAirBalloonEmpty = new WeeklyActivityRewardData();

        for (var i = 0; i < hotAirBalloonRandomCountZeroToThrees; i++)
				{
					ranList.Add(hotAirBalloonEmpty);
				}
        
        // The shuffle matters because the list index becomes the spawn offset, so without it the
        // reward balloons would always start nearest the edge.
        ranList = ranList.OrderBy(A => Guid.NewGuid()).ToList();
        
        for (var i = 0; i < ranList.Count; i++)
        {
            StartCoroutine(CreateHotAirBalloon(i, ranList[i]));
            hotAirBalloonAmout++;
        }
        

        // At most one video balloon per round, for the first unfinished entry with ActivityID 156.
        var hotAirBalloonPrizeVideo = UnitySingleton<PlayerData>.Instance.HotAirBalloonPrizeList.Where(A => A.CurrentValue < A.RequireValue && A.ActivityID == 156).FirstOrDefault();
        if (hotAirBalloonPrizeVideo != null)
        {
            var ranNumber = UnitySingleton<PlayerData>.Instance.HotAirBalloonPrizeList.IndexOf(hotAirBalloonPrizeVideo);
            if (UnitySingleton<PlayerData>.Instance.HotAirBalloonPrizeList[ranNumber].CurrentValue < UnitySingleton<PlayerData>.Instance.HotAirBalloonPrizeList[ranNumber].RequireValue)
            {
                UnitySingleton<PlayerData>.Instance.HotAirBalloonPrizeList[ranNumber].CurrentValue += 1;
                StartCoroutine(CreateHotAirBalloon(-1, hotAirBalloonPrizeVideo, true));
                hotAirBalloonAmout++;
            }
        }
        
        CanTurnOnBonus = true;
        // Runs every second until the last balloon finishes and CancelInvoke stops it.
        InvokeRepeating("SetHotAirBalloonStatus", delayTime + 1, 1f);
    }

    private void InitSetting()
    {
        SortPosition(Main.BoundSpawnPos_LeftTopList[0].position, Main.BoundSpawnPos_RightBottomList[0].position);
    }

    /// <summary>
    /// 依據兩個座標對應出上下左右的位置
    /// </summary>
    /// <param name="pos1"></param>
    /// <param name="pos2"></param>
    private void SortPosition(Vector3 pos1, Vector3 pos2)
    {
        // Orders the corners however the anchors are placed. For example, (3, -2) and (-4, 5) give
        // left -4, right 3, top 5 and bottom -2.
        if (pos1.x > pos2.x)
        {
            x_Right = pos1.x;
            x_Left = pos2.x;
        }
        else
        {
            x_Right = pos2.x;
            x_Left = pos1.x;
        }

        if (pos1.y > pos2.y)
        {
            y_Top = pos1.y;
            y_Bottom = pos2.y;
        }
        else
        {
            y_Top = pos2.y;
            y_Bottom = pos1.y;
        }

        rightBottomPos = new Vector2(x_Right, y_Bottom);
        rightTopPos = new Vector2(x_Right, y_Top);
        leftBottomPos = new Vector2(x_Left, y_Bottom);
        leftTopPos = new Vector2(x_Left, y_Top);
    }

    /// <summary>
    /// 生成熱氣球物件
    /// </summary>
    private System.Collections.IEnumerator CreateHotAirBalloon(int offset, WeeklyActivityRewardData rewardData = null, bool isVideo=false)
    {
        float ranWaitTime = Random.Range(0.5f, delayTime);
        // The bounds are read after this wait, so a SetBoundSpawnPos call made in the meantime
        // already applies.
        yield return new WaitForSeconds(0.5f);

        TransportationStatus transportationAbilityValue = new TransportationStatus();
        Vector3 spawnPos = Vector3.zero;

        DriveDirection driveDir = DriveDirection.RightDrive;
        // 0 starts the balloon left of x_Left heading right, and 1 starts it right of x_Right
        // heading left. The offset pushes it further out, so index 2 starts two units past the
        // edge, while the video balloon's -1 starts one unit inside.
        var ranDir = Random.Range(0, 2);
        switch (ranDir)
        {
            case 0:
                spawnPos = new Vector3(x_Left - offset, Random.Range(y_Top, y_Bottom), 0);
                driveDir = DriveDirection.RightDrive;
                break;
            case 1:
                spawnPos = new Vector3(x_Right + offset, Random.Range(y_Top , y_Bottom), 0);
                driveDir = DriveDirection.LeftDrive;
                break;
        }

        // The target is the opposite edge at a fresh random height, so the path can slope up or
        // down.
        transportationAbilityValue.TargetPos = driveDir == DriveDirection.RightDrive ? new Vector3(x_Right, Random.Range(y_Top, y_Bottom), 0) : new Vector3(x_Left, Random.Range(y_Top, y_Bottom), 0);
        transportationAbilityValue.TargetDir = TargetDirection.Left;
        transportationAbilityValue.MoveSpeed = 0.3f;
        var hotAirBalloonObj = isVideo ? Main.HotAirBalloonVideoObj : Main.HotAirBalloonObjList[Random.Range(0, Main.HotAirBalloonObjList.Count)];
        var hotAirBalloon = HotAirBalloon.CreateHotAirBalloon(hotAirBalloonObj, spawnPos, transportationAbilityValue, rewardData, isVideo);
        hotAirBalloon.OnHotAirBalloonFinish += OnHotAirBalloonFinish;
        // Video balloons stay out of the list, so the status tick never changes them.
        if(!isVideo)
        hotAirBalloonList.Add(hotAirBalloon);
    }

    private void SetHotAirBalloonStatus()
    {
        // When allowed, a bonus is sent with a 50% chance per tick and uses the close-up lens.
        if (CanTurnOnBonus && showBonus())
        {
            CanTurnOnBonus = false;
            HotAirBalloonEventArgs = new HotAirBalloonChangeEventArgs();
            HotAirBalloonEventArgs.isBonus = true;
            HotAirBalloonEventArgs.CameraLens = CameraLensCategory.CloseUp;
        }
        else
        {
            HotAirBalloonEventArgs = new HotAirBalloonChangeEventArgs();
            HotAirBalloonEventArgs.isBonus = false;
            // Gives 1 or 2, which is cast to the lens enum.
            int cameraLens = Random.Range(1, 3);
            HotAirBalloonEventArgs.CameraLens = (CameraLensCategory)cameraLens;
        }             
                                        
        try
        {
            // An index into an empty list throws, and the catch turns this into a warning so the
            // repeating call keeps running.
            int ranOffset = Random.Range(0, hotAirBalloonList.Count);
            if (hotAirBalloonList[ranOffset] != null)
            {
                // A non-bonus event that lands on a reward balloon lets a later tick try for a
                // bonus again.
                if (hotAirBalloonList[ranOffset].IsReward && !HotAirBalloonEventArgs.isBonus)
                {
                    CanTurnOnBonus = true;
                }
                hotAirBalloonList[ranOffset].OnHotAirBalloonChanged(this, HotAirBalloonEventArgs);
            }
            else if(hotAirBalloonList[ranOffset] == null && HotAirBalloonEventArgs.isBonus || hotAirBalloonList[ranOffset].HotAirBalloonRewardData.ActivityID == 0)
            {
                CanTurnOnBonus = true;
            }
        }

        catch
        {
                Debug.LogWarning("HotAirBalloon");
        }
    }
    
    private bool showBonus()
    {
        // Gives values from 1 to 100, so the check below passes half the time.
        var randomNum = Random.Range(1, 101);
        if (randomNum <= 50)
            return true;
        else
            return false;
    }

    private void OnHotAirBalloonFinish(HotAirBalloon hotAirBalloon, WeeklyActivityRewardData rewardData)
    {
        if (hotAirBalloon.IsReward)
            CanTurnOnBonus = true;

        // Gives back the count reserved at spawn for the prize-list entry matching rewardData; if
        // no entry matches, nothing changes.
        var hotAirBalloonPrize = UnitySingleton<PlayerData>.Instance.HotAirBalloonPrizeList.Where(A => A == rewardData).FirstOrDefault();
        if (hotAirBalloonPrize != null)
            hotAirBalloonPrize.CurrentValue -= 1;

				hotAirBalloonAmout--;
				
				// After the last balloon of the round, the status tick stops, a new round may
				// start and listeners are notified.
				if(hotAirBalloonAmout <= 0){
					CancelInvoke("SetHotAirBalloonStatus");
					isRunning = false;
					OnHotAirBalloonFinishEvent?.Invoke(this, EventArgs.Empty);
				}
    }
} 
