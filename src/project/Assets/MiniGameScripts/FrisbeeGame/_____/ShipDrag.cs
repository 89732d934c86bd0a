using UnityEngine;

public class ShipDrag : MonoBehaviour
{
    private static ShipDrag instance;
    public static ShipDrag Instance
    {
        get
        {
            if (instance == null)
                instance = new ShipDrag();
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
