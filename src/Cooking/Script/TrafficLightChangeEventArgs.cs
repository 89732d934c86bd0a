/*
 * Carries the crossing state that OutDoorController sends when its traffic light toggles.
 */
using System;

public class TrafficLightChangeEventArgs : EventArgs
{
    public bool CanPass { get; set; }
}
