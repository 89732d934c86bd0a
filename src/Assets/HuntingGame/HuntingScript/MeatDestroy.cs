using UnityEngine;

public class MeatDestroy : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
        // Removes itself 1.2 seconds after starting.
        Destroy(this.gameObject, 1.2f);
    }
}
