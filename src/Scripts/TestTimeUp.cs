/*
 * Subscribes to the shared TimerFunc's time-up event. When it fires, it saves each learned
 * tutorial ID and goes through the Loading scene to NextSceneName. TimerFunc.instance is set in
 * Awake, so it exists by this Start.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TestTimeUp : MonoBehaviour
{
	public string NextSceneName = "MainMenu";

	void Start()
	{
		TimerFunc.instance.OnTimeIsUp += OnTimeIsUp;
	}

	void Update()
	{
	}

	void OnTimeIsUp(object sender, EventArgs e)
	{
		foreach (int tutorialID in CookingTutorialManager.LearnedTutorialList)
		{
			CookingTutorialManager.InsertLearnedData(this, tutorialID);
		}
		Loading.NextScene = NextSceneName;
		SceneManager.LoadScene("Loading");
	}
}
