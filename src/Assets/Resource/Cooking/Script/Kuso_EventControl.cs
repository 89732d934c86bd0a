/*
 * Base class for the prank events. Send_Kuso_Start raises the start event and runs the subclass's
 * KusoProcess coroutine, which asks through Send_Kuso_Ask and finishes through Kuso_Over.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 搞怪事件的共同部分 (Kuso_TankControl, Kuso_ParrotControl): starts the event's own sequence, asks for money,
/// and ends once, destroying the whole prefab.
/// </summary>
public abstract class Kuso_EventControl : MonoBehaviour
{
    public event EventHandler Kuso_Start_Event;
    public event EventHandler Kuso_Ask_Event;
    public event EventHandler Kuso_End_Event;

    private bool isOver;

    /// <summary>事件開始</summary>
    public void Send_Kuso_Start()
    {
        if (Kuso_Start_Event != null)
        {
            Kuso_Start_Event(this, EventArgs.Empty);
        }
        StartCoroutine(KusoProcess());
    }

    protected abstract IEnumerator KusoProcess();

    protected void Send_Kuso_Ask()
    {
        if (Kuso_Ask_Event != null)
        {
            Kuso_Ask_Event(this, EventArgs.Empty);
        }
    }

    protected void Kuso_Over()
    {
        // The isOver flag makes ending run once, so a paid exit and the coroutine's own end cannot
        // both raise the end event.
        if (isOver)
        {
            return;
        }
        isOver = true;
        StopAllCoroutines();
        if (Kuso_End_Event != null)
        {
            Kuso_End_Event(this, EventArgs.Empty);
        }
        // Destroys the root of the hierarchy, which removes the whole prefab and not just this
        // component's object.
        Destroy(transform.root.gameObject);
    }
}
