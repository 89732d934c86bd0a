/*
 * Shows one-time tutorial popups in the Cooking scene and keeps a static list of learned tutorial
 * IDs fetched from the server through BearClient. Awake refreshes that list, and Start subscribes
 * the two popup handlers to RoleManager events. Each handler freezes time, spawns its prefab and
 * starts a coroutine that restores time and destroys the popup after a real-time delay. Whether a
 * popup was already shown is tracked in PlayerPrefs, separately from the server list.
 */
using Assets.Resource.Common.Script.DataAccess.BearClient;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Assets.Resource.Cooking;
using System;

public class CookingTutorialManager : MonoBehaviour {

	public GameObject Tutorial_VIP;

	public GameObject Tutorial_Order;

    /// <summary>
    /// Shared by every instance and cleared and refilled on each fetch, so a reference returned
    /// earlier sees the latest contents.
    /// </summary>
    public static List<int> LearnedTutorialList = new List<int>();

    private void Awake()
    {
        GetLearnedData(this);
    }

    public void Start () {

        // Only the Cooking scene subscribes, and it needs a GameObject named RoleManager carrying
        // a RoleManager component.
        if(SceneManager.GetActiveScene().name == "Cooking")
        {
            GameObject.Find("RoleManager").GetComponent<RoleManager>().FristInDoor += new EventHandler(InstantiateTutorial_Order);
            GameObject.Find("RoleManager").GetComponent<RoleManager>().FristVIPFood += new EventHandler(InstantiateTutorial_VIP);
        }
	}

    /// <summary>
    /// 查詢已學習的教學列表
    /// </summary>
    /// <param name="user">執行此方法的物件</param>
    public static List<int> GetLearnedData(MonoBehaviour user)
    {
        // StartCoroutine runs the coroutine up to its first yield at once, and the POST happens
        // before that yield, so the list is already refilled when it is returned here.
        user.StartCoroutine(GetTutorialList());
        return LearnedTutorialList;
    }

    /// <summary>
    /// 查詢已學習的教學列表
    /// </summary>
    /// <returns></returns>
    private static IEnumerator GetTutorialList()
    {
        GetLearnedDataRequest req = new GetLearnedDataRequest()
        {
            
        };

        GetLearnedDataResponse res = BearClient.POST<GetLearnedDataRequest, GetLearnedDataResponse>(req);

        // Clearing first makes a repeated fetch replace the IDs instead of appending duplicates.
        LearnedTutorialList.Clear();

        foreach (LearnedData l in res.LearnedIDList)
        {
            LearnedTutorialList.Add(l.LearnedID);
        }

        yield return null;
    }

    /// <summary>
    /// 將物件變成已學習狀態
    /// </summary>
    /// <param name="sender">執行此方法的物件</param>
    /// <param name="index">已學習的物件</param>
    public static void InsertLearnedData(MonoBehaviour sender,int index)
    {
        sender.StartCoroutine(InsertLearnedDataIndex(index));
    }

    private static IEnumerator InsertLearnedDataIndex(int index)
    {
        InsertLearnedDataRequest req = new InsertLearnedDataRequest()
        {
            LearnedID = index
        };

        InsertLearnedDataResponse res = BearClient.POST<InsertLearnedDataRequest, InsertLearnedDataResponse>(req);

        yield return null;
    }

    public void InstantiateTutorial_VIP(object tempObj, EventArgs e)
    {
        // PlayerPrefs keys persist between sessions, so this popup appears at most once until the
        // key is deleted.
        if (PlayerPrefs.HasKey("Tutorial_VIP"))
        {          
            return;
        }
        Debug.Log("VIP");
        Time.timeScale = 0;
        GameObject a = Instantiate(Tutorial_VIP, Vector3.zero, Quaternion.identity);
        // The seven seconds are counted in real time, because scaled time is frozen at this point.
        StartCoroutine(DestroyObjectRealtime(a, 7));
        PlayerPrefs.SetString("Tutorial_VIP", "OK");
    }
	public void InstantiateTutorial_Order(object tempObj, EventArgs e)
    {
        if (PlayerPrefs.HasKey("Tutorial_Order"))
        {
            return;
        }
        Time.timeScale = 0;
        GameObject a=Instantiate(Tutorial_Order, Vector3.zero, Quaternion.identity);
        StartCoroutine(DestroyObjectRealtime(a,4));       
        PlayerPrefs.SetString("Tutorial_Order", "OK");
    }

    protected IEnumerator DestroyObjectRealtime(GameObject obj, float time)
    {
        yield return StartCoroutine(WaitForRealSeconds(time));
        // Resumes at scale 1 whatever the scale was before the popup.
        Time.timeScale = 1;
        Destroy(obj);
    }

    private IEnumerator WaitForRealSeconds(float seconds)
    {
        // Uses realtimeSinceStartup because timeScale is 0 while a popup is shown, and scaled
        // waits such as WaitForSeconds would never finish.
        float startTime = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup - startTime < seconds)
        {
            yield return null;
        }
    }
}
