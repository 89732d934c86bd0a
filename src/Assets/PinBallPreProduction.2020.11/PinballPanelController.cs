/*
 * Randomly flips the directions of child ArrowEvent objects over time. A child TimerFunc raises an
 * event every second. Once enough seconds have passed and the timer value divides the current
 * interval, a new random interval and count are drawn, and that many distinct arrows flip.
 * Pressing A flips the first arrow directly.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using UnityEngine;

public class PinballPanelController : MonoBehaviour
{
	private TimerFunc countDownTimer;
	private ArrowEvent[] arrowEventArray;

	private ObscuredInt changeDirFrequency;//某一秒後開始變換
	private ObscuredInt changeCount;//一次改方向的數量

	private ObscuredInt maxFrequency = 16;
	private ObscuredInt minFrequency = 10;

	private ObscuredInt maxCount = 3;
	private ObscuredInt minCount = 1;

	private ObscuredInt DurationTime = 0;

	private void Awake()
	{
		arrowEventArray = GetComponentsInChildren<ArrowEvent>();
		countDownTimer = GetComponentInChildren<TimerFunc>();
	}
	private void Start()
	{
		countDownTimer.OnEverySecond += PinballPanelController_OnEverySecond;
		// Random.Range with ints excludes the maximum, so the interval is 10–15 and the count is
		// 1–2.
		changeDirFrequency = UnityEngine.Random.Range(minFrequency, maxFrequency);
		changeCount = UnityEngine.Random.Range(minCount, maxCount);
	}

    public void Update()
    {
		if (Input.GetKeyDown(KeyCode.A))
		{
			arrowEventArray[0].ChangeArrowDir();
		}
    }

    private void PinballPanelController_OnEverySecond(object sender, EventArgs e)
	{
		DurationTime++;
		int _TimeNow = (e as TimeParams).TimeNow;
		// Example: with an interval of 12, this fires once at least 12 ticks have passed and
		// TimeNow is a multiple of 12. DurationTime is only ever incremented.
		if ((int)DurationTime >= (int)changeDirFrequency && _TimeNow % (int)changeDirFrequency == 0)
		{
			changeDirFrequency = UnityEngine.Random.Range(minFrequency, maxFrequency);
			changeCount = UnityEngine.Random.Range(minCount, maxCount);
			SetArrowEventStatus();
		}
	}

	//設定方向事件
	private void SetArrowEventStatus()
	{
		List<ArrowEvent> TemEventList = new List<ArrowEvent>();
		TemEventList.AddRange(arrowEventArray);
		for (int i = 0; i < (int)changeCount; i++)
		{
			int randomItemIndex = UnityEngine.Random.Range(0, TemEventList.Count);//抓隨機值
			TemEventList[randomItemIndex].ChangeArrowDir();//Run方向處理 and 特殊處理
			TemEventList.RemoveAt(randomItemIndex);
		}
	}

}
