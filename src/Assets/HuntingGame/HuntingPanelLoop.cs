/*
 * Scrolls a map panel down the screen and moves it above its partner panel once it has left the
 * bottom of the camera view, so two panels with this script make an endless vertical loop. Start
 * measures both panels' world heights from their sprite bounds and scale, and works out the lower
 * bound. Each frame the wrap check runs before the move. A PlayerFaint event pauses the scroll for
 * the player's faint time, and a counter makes sure overlapping faints restore the speed only
 * once, when the last one ends.
 */
using UnityEngine;
using System.Collections;

public class HuntingPanelLoop : MonoBehaviour {

    private GameObject huntingPanelThis;
    public GameObject huntingPanelOther;

    public float rollSpeed;
    
    public Vector3 myPosition;
    private Vector3 rollBoundPos;
    private float panelHeight;
    private float panelOtherHeight;
    private Vector3 movePosition;

    private FaintDetector faintDetector;
    private float delayTime;
    private float savedRollSpeed;
    private int stopCount;

    // Use this for initialization
    void Start ()
    {
        delayTime = GameObject.Find("Player").GetComponent<PlayerOwnTimer>().faintTime;
        // Overwrites any value set in the Inspector; a negative speed moves the panel down.
        rollSpeed = -4;

        huntingPanelThis = gameObject;
        faintDetector = Camera.main.GetComponent<FaintDetector>();
        faintDetector.PlayerFaint += Get_PlayerFaint;

        myPosition = huntingPanelThis.transform.position;
        // World height is the sprite's bounds height times the y scale: 10 units at scale 1.2
        // gives 12.
        panelHeight = (huntingPanelThis.GetComponent<SpriteRenderer>().sprite.bounds.max.y 
            - huntingPanelThis.GetComponent<SpriteRenderer>().sprite.bounds.min.y) * huntingPanelThis.transform.localScale.y;
        panelOtherHeight = (huntingPanelOther.GetComponent<SpriteRenderer>().sprite.bounds.max.y
            - huntingPanelOther.GetComponent<SpriteRenderer>().sprite.bounds.min.y) * huntingPanelOther.transform.localScale.y;
        // The bound's y is half this panel's height below the view's bottom edge (camera y minus
        // orthographicSize), so a panel wraps only once its centre is that far down.
        rollBoundPos = new Vector3(
            Camera.main.transform.position.x,
            Camera.main.transform.position.y - Camera.main.orthographicSize-(panelHeight/2),
            Camera.main.transform.position.z);
    }
	

	// Update is called once per frame
	void Update ()
    {
        DetectExchangeMapPosition();
        RollMapPanel();
    }

    private void RollMapPanel()
    {
        huntingPanelThis.transform.Translate(new Vector3(0, rollSpeed * Time.deltaTime, 0));
    }

    private void DetectExchangeMapPosition()
    {
        // Puts this panel's centre half of both heights above the other panel's centre, so their
        // edges meet: the other panel at y 0, with both 12 high, sends this one to y 12.
        movePosition = new Vector3(transform.position.x, huntingPanelOther.transform.position.y + (panelHeight + panelOtherHeight)/2, transform.position.z);
        if (transform.position.y <= rollBoundPos.y)
        {
            transform.position = movePosition;
        }
    }

    public void Get_PlayerFaint(object sender, System.EventArgs e)
    {
        StartCoroutine(StopMapMove());
    }

    public IEnumerator StopMapMove()
    {
        // Only the first of several overlapping stops saves the speed; a later stop would
        // otherwise save the 0 set by the first.
        if (stopCount++ == 0)
        {
            savedRollSpeed = rollSpeed;
        }
        rollSpeed = 0;
        yield return new WaitForSeconds(delayTime);
        // Only the last running stop restores the saved speed, so an earlier faint ending cannot
        // restart the scroll while a later one is still active.
        if (--stopCount == 0)
        {
            rollSpeed = savedRollSpeed;
        }
    }
}
