using UnityEngine;

/// <summary>
/// Start is public, so other scripts can call it directly. It has no body.
/// </summary>
public class TutorialManager_Cooking : MonoBehaviour {
	// Use this for initialization
	public void Start () {
	
	}
}
