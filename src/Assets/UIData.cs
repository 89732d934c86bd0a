/*
 * Event payload that carries one GameObject to the handler.
 */
using UnityEngine;

public class UIData : System.EventArgs
{
    public GameObject Object;
}
