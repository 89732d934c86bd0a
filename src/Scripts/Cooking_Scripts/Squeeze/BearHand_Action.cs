/*
 * Lets the player drag this object with the mouse on the 2D plane until it leaves the trigger
 * named "MoveRange". When it leaves, it jumps back to a fixed spot and ignores drags until the
 * next press.
 */
using UnityEngine;

public class BearHand_Action : MonoBehaviour {

    private Vector3 prePosition = new Vector3(-1.65f, -1.25f, 0.0f);

    private bool InRange = true;

    // Use this for initialization
    void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	}

    private void OnMouseDown()
    {
        // Each new press turns dragging back on after an earlier exit from the range.
        InRange = true;
    }

    private void OnMouseDrag()
    {
        if (InRange)
        {
            var target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // The z value is forced to 0 so the object stays on the 2D plane whatever the camera
            // depth.
            var posTarget = new Vector3(target.x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0.0f);

            this.gameObject.transform.position = posTarget;
        }
    }

    public void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.name == "MoveRange")
        {
            InRange = false;
            // This is a world position, so the reset spot does not depend on the parent.
            this.gameObject.transform.position = prePosition;
        }
    }
}
