/*
 * Event argument that carries an optional start time, which is null until set.
 */
using System;
using UnityEngine;

public class KusoTime : EventArgs
{
  
    #region Variable
    public float? StartTime { get; set; }
    #endregion
}
