using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 搞怪事件 - 走唱藝人(鸚鵡) (prefabs Cooking/Prefab/Kuso/Parrot_A, Parrot_B)
/// The parrots come in and sing, and ask for money; paid (CookingManager.Kuso_Ask_Y → Kuso_Del) they leave,
/// otherwise they leave when their show is over.
/// </summary>
public class Kuso_ParrotControl : MonoBehaviour
{
    // 進場到詢問的時間、詢問後到表演結束的時間 (seconds, scaled: they stop while the ask pauses the game)
    private const float ComeInTime = 3f;
    private const float ShowTime = 5f;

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

    private IEnumerator KusoProcess()
    {
        yield return new WaitForSeconds(ComeInTime);
        if (Kuso_Ask_Event != null)
        {
            Kuso_Ask_Event(this, EventArgs.Empty);
        }
        yield return new WaitForSeconds(ShowTime);
        Kuso_Over();
    }

    /// <summary>付錢後離開 (CookingManager.Kuso_Del)</summary>
    public void Kuso_Delete(object sender, EventArgs e)
    {
        Kuso_Over();
    }

    private void Kuso_Over()
    {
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
        Transform top = transform;
        while (top.parent != null)
        {
            top = top.parent;
        }
        Destroy(top.gameObject);
    }
}
