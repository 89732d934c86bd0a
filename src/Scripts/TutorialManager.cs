using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Both methods are empty; the component has no behaviour of its own.
/// </summary>
public class TutorialManager : MonoBehaviour{

    // Use this for initialization
    void Start(){
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
