/*
 * Lazily resolved singleton component: Instance returns the cached object, else one found in the
 * scene, else one added to a new GameObject. Its callbacks are empty.
 */
using UnityEngine;

public class ShipDrag : MonoBehaviour
{
    private static ShipDrag instance;
    public static ShipDrag Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<ShipDrag>();
            if (instance == null)
                instance = new GameObject(typeof(ShipDrag).Name).AddComponent<ShipDrag>();
            return instance;
        }
    }
    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    void OnMouseDrag()
    {
        
    }
}
