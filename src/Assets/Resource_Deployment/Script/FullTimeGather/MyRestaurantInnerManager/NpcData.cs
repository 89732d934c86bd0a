/*
 * Event data carrying a customer's current world position.
 */
using System;
using UnityEngine;

public class NpcData : EventArgs
{
    public Vector3 Position;
}
