/*
 * Runs the TimerFunc on the same object from Inspector values and writes each tick's TimeNow into
 * the first child Text. IsReverse counts up through Increment, otherwise it counts down through
 * Decreasing. TimeTextZoom scales the Text's maximum auto-size font for some seconds, then
 * restores it.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(TimerFunc))]
public class TimerController : MonoBehaviour
{
	public int StartTimeNumber;
	public int EndTimeNumber;
	public bool IsReverse;
	public bool IsEnabled;

	void Start()
	{
		if (IsEnabled)
		{
			StartTimerOn();
		}
	}

	public void StartTimerOn()
	{
		TimerFunc timer = gameObject.GetComponent<TimerFunc>();
		// Each call adds another handler, so calling this twice writes the text twice per tick.
		timer.OnEverySecond += timer_OnEverySecond;
		if (IsReverse)
		{
			// Increment starts TimeNow at StartTimeNumber + 1.
			timer.Increment(StartTimeNumber, EndTimeNumber, null);
		}
		else
		{
			timer.Decreasing(StartTimeNumber, EndTimeNumber, null);
		}
	}

	void timer_OnEverySecond(object sender, EventArgs e)
	{
		TimeParams timeParams = e as TimeParams;
		gameObject.GetComponentInChildren<Text>().text = Convert.ToString(timeParams.TimeNow);
	}

	public void TimeTextZoom(float _Multiple, int _RecoverySeconds)
	{
		StartCoroutine(TimeTextZoomFunc(_Multiple, _RecoverySeconds));
	}

	IEnumerator TimeTextZoomFunc(float _Multiple, int _RecoverySeconds)
	{
		int OriginalFontSize = gameObject.GetComponentInChildren<Text>().resizeTextMaxSize;
		// Floors the scaled size, e.g. 40 * 1.5 = 60 and 45 * 1.5 = 67.5 becomes 67.
		gameObject.GetComponentInChildren<Text>().resizeTextMaxSize = int.Parse(Mathf.Floor(OriginalFontSize * _Multiple).ToString());
		yield return new WaitForSeconds(_RecoverySeconds);
		gameObject.GetComponentInChildren<Text>().resizeTextMaxSize = OriginalFontSize;
	}
}
