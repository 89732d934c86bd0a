using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 搞怪事件 - 走唱藝人(鸚鵡) (prefabs Cooking/Prefab/Kuso/Parrot_A, Parrot_B)
/// The parrots come in and sing, and ask for money; paid (CookingManager.Kuso_Ask_Y → Kuso_Del) they leave,
/// otherwise they leave when their show is over.
/// </summary>
public class Kuso_ParrotControl : Kuso_EventControl
{
    // 進場到詢問的時間、詢問後到表演結束的時間 (seconds, scaled: they stop while the ask pauses the game)
    private const float ComeInTime = 3f;
    private const float ShowTime = 5f;

    protected override IEnumerator KusoProcess()
    {
        yield return new WaitForSeconds(ComeInTime);
        Send_Kuso_Ask();
        yield return new WaitForSeconds(ShowTime);
        Kuso_Over();
    }

    /// <summary>付錢後離開 (CookingManager.Kuso_Del)</summary>
    public void Kuso_Delete(object sender, EventArgs e)
    {
        Kuso_Over();
    }
}
