/*
 * Runs in the loading scene. It starts an async load of NextScene with activation held back and
 * plays a 41-frame sprite animation, one sprite per rendered frame. For "Cooking" it also preloads
 * the first food item of stage 1 from its asset bundle, and only then lets the new scene activate.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{
	public static string NextScene;
	public GameObject ADBanner;

	private SpriteRenderer LoadingBar;
	private AsyncOperation async;

	void Start()
	{
		async = SceneManager.LoadSceneAsync(NextScene);
		// Holding activation makes the full animation play even when the scene finishes loading
		// early.
		async.allowSceneActivation = false;
		LoadingBar = GameObject.Find("Loading_Bar").GetComponent<SpriteRenderer>();
		StartCoroutine(LoadNextScene());
	}

	IEnumerator LoadNextScene()
	{
		int frameIndex = 0;
		while (frameIndex < 41)
		{
			frameIndex++;
			// frameIndex is incremented before use, so the sprites loaded are numbered 1 to 41.
			LoadingBar.sprite = Resources.Load<Sprite>("Loading/Texture/Loading_Cucumber_" + frameIndex.ToString());
			yield return new WaitForEndOfFrame();
		}

		if ("Cooking".Equals(NextScene))
		{
			ResourcesLoadingManager.Instance().LoadingDynaGameObject<GameObject>(GameConfig.FoodResource, GameData.StagesDictionary[1].StageFoodMenuItemList.FirstOrDefault().FoodMenuItemID);
		}

		async.allowSceneActivation = true;
	}
}
