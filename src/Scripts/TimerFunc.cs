/*
 * A coroutine timer that steps once per second between StartTime and EndTime. It raises
 * OnEverySecond each step and OnTimeIsUp at the end. The default time-up action then waits 0.25 s,
 * stores learned tutorials, and loads NextSceneName through Loading. A one-shot Kuso event fires
 * when TimeNow first drops to KusoStartTime. Get_Time_Event adds bonus or penalty seconds, shows
 * them as +/- text and triggers the "Lost" animation.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

internal class EmptyParams : EventArgs
{
}

public class TimeData : EventArgs
{
	public int Time { get; set; }
}

public class TimeParams : EventArgs
{
	public int TimeNow { get; set; }
}

public class TimerFunc : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so it points to the TimerFunc that woke last.
	/// </summary>
	public static TimerFunc instance;

	public Text TextCtrl;

	[Tooltip("非Cooking場景可以留空")]
	private Animator TimerCtrl;

	public event EventHandler OnTimeIsUp;
	public event EventHandler OnEverySecond;
	public event EventHandler KusoStart_Event;

	public Action TimeIsUP_Action;
	public string NextSceneName = "MainMenu";

	/// <summary>
	/// Passed as the event args of OnTimeIsUp; EmptyParams when none is given.
	/// </summary>
	private object Params { get; set; }
	public int TimeNow { get; set; }
	public int StartTime { get; set; }
	public int EndTime { get; set; }
	/// <summary>
	/// -1 means no pending Kuso event; null also never fires, because TimeNow &lt;= null is false.
	/// </summary>
	public float? KusoStartTime { get; set; }

	void Awake()
	{
		instance = this;
		KusoStartTime = -1f;
	}

	void Start()
	{
		TimerCtrl = GetComponent<Animator>();
		// Start attaches the scene-change coroutine, so time-up before Start would find no action
		// to run.
		TimeIsUP_Action += () => StartCoroutine(TimeIsUp_Common());
	}

	public void Increment(int StartTimeNumber, int EndTimeNumber, object _Params = null)
	{
		if (_Params == null)
		{
			Params = new EmptyParams();
		}
		else
		{
			Params = _Params;
		}
		// Example: Increment(0, 10) sets TimeNow to 1, then the loop reports 2 to 10 and raises
		// time-up one second after 10.
		StartTime = TimeNow = StartTimeNumber + 1;
		EndTime = EndTimeNumber;
		StartCoroutine("startTiming");
	}

	public void Decreasing(int StartTimeNumber, int EndTimeNumber, object _Params = null)
	{
		if (_Params == null)
		{
			Params = new EmptyParams();
		}
		else
		{
			Params = _Params;
		}
		// Example: Decreasing(10, 0) reports 9 down to 0 and raises time-up one second after 0.
		StartTime = TimeNow = StartTimeNumber;
		EndTime = EndTimeNumber;
		StartCoroutine("startTiming");
	}

	public void TimeAdd(int TimeNumber)
	{
		TimeNow += TimeNumber;
	}

	public void TimeMinus(int TimeNumber)
	{
		TimeNow -= TimeNumber;
	}

	void TimeIsUp()
	{
		// With no OnTimeIsUp subscriber, neither the time scale reset nor the scene change
		// happens.
		if (OnTimeIsUp != null)
		{
			Time.timeScale = 1f;
			OnTimeIsUp(gameObject, Params as EventArgs);
			TimeIsUP_Action();
		}
	}

	void EverySecond()
	{
		if (OnEverySecond != null)
		{
			TimeParams timeParams = new TimeParams();
			timeParams.TimeNow = TimeNow;
			OnEverySecond(gameObject, timeParams);
		}

		if (KusoStartTime != -1f && KusoStart_Event != null)
		{
			if (TimeNow <= KusoStartTime)
			{
				// Reset before raising the event so it fires only once.
				KusoStartTime = -1f;
				KusoStart_Event(this, EventArgs.Empty);
				Debug.Log(">>> Kuso事件呼叫");
			}
		}
	}

	IEnumerator startTiming()
	{
		// Equal start and end take the countdown branch, whose loop then does not run unless
		// TimeNow was raised.
		if (EndTime > StartTime)
		{
			while (EndTime > TimeNow)
			{
				TimeNow += 1;
				EverySecond();
				yield return new WaitForSeconds(1f);
				// TimeAdd, TimeMinus and Get_Time_Event change TimeNow mid-run, and these checks
				// read the changed value.
				if (TimeNow > EndTime - 1)
				{
					TimeIsUp();
				}
			}
		}
		else
		{
			while (TimeNow > EndTime)
			{
				TimeNow -= 1;
				EverySecond();
				yield return new WaitForSeconds(1f);
				if (EndTime + 1 > TimeNow)
				{
					TimeIsUp();
				}
			}
		}
	}

	IEnumerator TimeIsUp_Common()
	{
		yield return new WaitForSeconds(0.25f);
		foreach (int tutorialID in CookingTutorialManager.LearnedTutorialList)
		{
			CookingTutorialManager.InsertLearnedData(this, tutorialID);
		}
		if (!string.IsNullOrEmpty(NextSceneName))
		{
			Loading.NextScene = NextSceneName;
			SceneManager.LoadScene("Loading");
		}
	}

	public void StartTiming()
	{
		// Resumes from the current TimeNow, since nothing is reset here.
		StartCoroutine("startTiming");
	}

	public void StopTiming()
	{
		StopCoroutine("startTiming");
	}

	public void Get_Time_Event(object sender, TimeData e)
	{
		string sign = string.Empty;
		if (e.Time < 0)
		{
			TextCtrl.color = Color.red;
			sign = "-";
		}
		else
		{
			TextCtrl.color = Color.green;
			sign = "+";
		}
		TimeNow += e.Time;
		TextCtrl.text = sign + Mathf.Abs(e.Time).ToString();
		// TimerCtrl comes from GetComponent<Animator> in Start, so an Animator must be on this
		// object.
		TimerCtrl.SetTrigger("Lost");
	}

	public void Get_Kuso_Start(object sender, KusoTime e)
	{
		if (e.StartTime.HasValue)
		{
			// Example: a 60-second stage with StartTime 15 gives 45, so the event fires when the
			// countdown reaches 45.
			KusoStartTime = GameData.StagesDictionary[(int)LevelManager.PlayerSelectLevel].Time - e.StartTime.Value;
		}
		else
		{
			KusoStartTime = null;
		}
		Debug.LogFormat(">>> {0}秒產生Kuso事件", KusoStartTime);
	}
}
