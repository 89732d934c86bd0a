/*
 * Forwards a mouse press and every drag frame on this object to the parent's Stuff_Action_Gartatia
 * by calling SetTimerBoolTrue.
 */
using UnityEngine;

public class FoodToStuff : MonoBehaviour {

    Stuff_Action_Gartatia stuffActionGartatia;

    void Start()
    {
        // The component is looked up once, on the parent, so the parent must have it.
        stuffActionGartatia =this.transform.parent.GetComponent<Stuff_Action_Gartatia>();
    }

    void OnMouseDown()
    {
        stuffActionGartatia.SetTimerBoolTrue();
    }

    void OnMouseDrag()
    {
        stuffActionGartatia.SetTimerBoolTrue();
    }
}
