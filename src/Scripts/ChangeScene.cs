/*
 * Sends the player to a configured scene through the "Loading" scene when this object is pressed
 * or released, depending on the ChangeButtonOption chosen in the Inspector. Start turns that
 * option into one of three flags, so only the matching handler reacts, and a nonzero WaitTime
 * defers the switch through Invoke. ChangeNextScene clears PlayerData's delegate space and sets a
 * zero time scale back to 1. A "LevelMap" target is allowed only for the TW and TW_Winter country
 * categories. The target then goes into Loading.NextScene, with optional background music.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class ChangeScene : MonoBehaviour, IPointerDownHandler
{
	public string SceneName;
	public float WaitTime;
	public ChangeButtonOption ChangeButtonOption;
	public AudioClip SceneBGM;

	private bool isPointerDown;
	private bool isMouseDown;
	private bool isMouseUp;

	void Start()
	{
		switch (ChangeButtonOption)
		{
			case ChangeButtonOption.OnPointerDown:
				isPointerDown = true;
				break;
			case ChangeButtonOption.OnMouseDown:
				isMouseDown = true;
				break;
			case ChangeButtonOption.OnMouseUp:
				isMouseUp = true;
				break;
		}
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if (isPointerDown && WaitTime != 0f)
		{
			Invoke("ChangeNextScene", WaitTime);
		}
		else if (isPointerDown)
		{
			ChangeNextScene();
		}
	}

	public void OnMouseDown()
	{
		if (isMouseDown && WaitTime != 0f)
		{
			Invoke("ChangeNextScene", WaitTime);
		}
		else if (isMouseDown)
		{
			ChangeNextScene();
		}
	}

	public void OnMouseUp()
	{
		if (isMouseUp && WaitTime != 0f)
		{
			Invoke("ChangeNextScene", WaitTime);
		}
		else if (isMouseUp)
		{
			ChangeNextScene();
		}
	}

	void ChangeNextScene()
	{
		if (UnitySingleton<PlayerData>.Instance.DelegateSpace != null)
		{
			UnitySingleton<PlayerData>.Instance.ClearDelegateSpace();
		}

		// Resets a paused time scale so the loading animation and the next scene do not start
		// frozen.
		if (Time.timeScale == 0f)
		{
			Time.timeScale = 1f;
		}

		if (SceneName.Equals("LevelMap"))
		{
			if (MainMenuController._CountryCategory.Equals(CountryCategory.TW) || MainMenuController._CountryCategory.Equals(CountryCategory.TW_Winter))
			{
				SceneName = "LevelMap";
			}
			else
			{
				// For other country categories, the first child of Canvas_EnterMapCondition is
				// shown instead and no scene is loaded.
				GameObject enterMapCondition = GameObject.Find("Canvas_EnterMapCondition");
				enterMapCondition.transform.GetChild(0).gameObject.SetActive(true);
				return;
			}
		}

		// Loading reads this static in its Start, so it must be set before the "Loading" scene is
		// loaded.
		Loading.NextScene = SceneName;
		if (SceneBGM != null)
		{
			SoundPlayer.PlayBGM(SceneBGM);
		}
		SceneManager.LoadScene("Loading");
	}
}
