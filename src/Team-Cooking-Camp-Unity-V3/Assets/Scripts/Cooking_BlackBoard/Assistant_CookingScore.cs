/*
 * On Start, loads the prefab named by the active assistant's ID from CookingScore/Prefab in
 * Resources and parents it under BackgroundObj.
 */
using UnityEngine;

public class Assistant_CookingScore : MonoBehaviour {
    public GameObject BackgroundObj;
    public void Start()
    {
        InitAssistant();
    }

    public void InitAssistant()
    {
        GameObject sandwichers = Instantiate(Resources.Load("CookingScore/Prefab/"+UnitySingleton<PlayerData>.Instance.Data_Assistant.ActiveAssistant.AssistantID), Vector3.zero, Quaternion.identity) as GameObject;
        // Passing false keeps the prefab's local position and scale relative to the background.
        sandwichers.transform.SetParent(BackgroundObj.transform, false);
    }

}
