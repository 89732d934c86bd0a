using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 搞怪事件 - 坦克 (prefab Cooking/Prefab/Kuso/Tank_Full)
/// The tank drives up and asks for money; paid (CookingManager.Kuso_Ask_Y → Kuso_Del) it leaves,
/// otherwise it rams the store's door, explodes (black floor), and the event ends.
/// </summary>
public class Kuso_TankControl : MonoBehaviour
{
    // 開到店門口的時間、詢問後到攻擊的時間、爆炸後到結束的時間 (seconds, scaled: they stop while the ask pauses the game)
    private const float DriveTime = 3f;
    private const float AskTime = 2f;
    private const float ExplosionTime = 3f;
    private const string AttackTrigger = "Open";

    public event EventHandler Kuso_Start_Event;
    public event EventHandler Kuso_End_Event;
    public event EventHandler Kuso_Ask_Event;
    public event EventHandler Kuso_Explosion_Event;
    public event EventHandler<Scenes_Ctrl> Kuso_AtkStore_Event;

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
        yield return new WaitForSeconds(DriveTime);
        if (Kuso_Ask_Event != null)
        {
            Kuso_Ask_Event(this, EventArgs.Empty);
        }
        yield return new WaitForSeconds(AskTime);

        Scenes_Ctrl atk = new Scenes_Ctrl();
        atk.Trigger_Ctrl = AttackTrigger;
        if (Kuso_AtkStore_Event != null)
        {
            Kuso_AtkStore_Event(this, atk);
        }
        if (Kuso_Explosion_Event != null)
        {
            Kuso_Explosion_Event(this, EventArgs.Empty);
        }
        yield return new WaitForSeconds(ExplosionTime);
        Kuso_Over();
    }

    /// <summary>付錢後坦克離開 (CookingManager.Kuso_Del)</summary>
    public void Kuso_DelObj(object sender, EventArgs e)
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
