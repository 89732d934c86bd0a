/*
 * Runs a timer through the required TimerFunc component and shows the time it reports in
 * TimerText. Start, only when IsEnabled, sets UnitTimeSpan to UnitTime minutes and starts it. Each
 * OnTimeIsUp adds one to CurrentNum, raises OnTimerFinished with that count and restarts the timer
 * when IsLoop is set.
 */
using System;
using System.Collections;
using UnityEngine;
using TMPro;

namespace Assets.Resource.Common
{
	public class CurrentNumParams : EventArgs
	{
		public int CurrentNum { get; set; }
	}

	[RequireComponent(typeof(TimerFunc))]
	public class TimerInfo : MonoBehaviour
	{
		private int currentNum;
		public int CurrentNum
		{
			get { return currentNum; }
			set { currentNum = value; }
		}

		public TimeSpan UnitTimeSpan;
		public bool IsReverse;
		public bool IsEnabled;
		public bool IsLoop;

		private int startTimeNumber;
		private int endTimeNumber;

		public TextMeshProUGUI TimerText;
		public TimerFunc timer;

		public event EventHandler OnTimerFinished;

		[Header("[單位時間(分)]")]
		public float UnitTime = 60f;

		void Awake()
		{
			// The timer field must be assigned beforehand; subscribing in Awake means the handlers
			// exist before Start starts the timer.
			timer.OnEverySecond += timer_OnEverySecond;
			timer.OnTimeIsUp += timer_OnTimeIsUp;
		}

		void Start()
		{
			if (IsEnabled)
			{
				InitTimerInfo(UnitTime);
				StartTimer();
			}
		}

		void InitTimerInfo(float unitTime)
		{
			// Reading DateTime.Now twice can make a 60-minute span come out just under 3600 s.
			DateTime targetTime = DateTime.Now.AddMinutes(unitTime);
			UnitTimeSpan = targetTime.Subtract(DateTime.Now);
		}

		public void SetUnitTimeSpan(DateTime targetDataTime)
		{
			UnitTimeSpan = targetDataTime.Subtract(DateTime.Now);
		}

		public void StartTimer()
		{
			// The cast drops fractional seconds, so 3599.99 becomes 3599; a past target gives a
			// negative number.
			startTimeNumber = (int)UnitTimeSpan.TotalSeconds;
			endTimeNumber = 0;
			if (IsReverse)
			{
				timer.Increment(endTimeNumber, startTimeNumber, null);
			}
			else
			{
				timer.Decreasing(startTimeNumber, endTimeNumber, null);
			}
		}

		public void StopTimer()
		{
			timer.StopTiming();
			timer.TimeNow = 0;
		}

		void timer_OnEverySecond(object sender, EventArgs e)
		{
			TimeParams timeParams = e as TimeParams;
			TimeSpan timeSpan = TimeSpan.FromSeconds(timeParams.TimeNow);
			// Whole days are dropped, so 90000 s shows 01:00:00.
			TimerText.text = string.Format("{0:D2}:{1:D2}:{2:D2}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
		}

		void timer_OnTimeIsUp(object sender, EventArgs e)
		{
			StartCoroutine(ResetTimer());
		}

		IEnumerator ResetTimer()
		{
			yield return null;
			CurrentNum += 1;
			CurrentNumParams currentNumParams = new CurrentNumParams();
			currentNumParams.CurrentNum = CurrentNum;
			if (OnTimerFinished != null)
			{
				OnTimerFinished(this, currentNumParams);
			}
			if (IsLoop)
			{
				StartTimer();
			}
		}
	}
}
