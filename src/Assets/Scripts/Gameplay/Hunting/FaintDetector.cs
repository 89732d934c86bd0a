/*
 * When OnPlayerFaintHappen is called, raises PlayerFaint to every subscriber. If there are none,
 * the null check skips the call.
 */
using UnityEngine;
/// <summary>
/// 用以給需要時間有暫停的道具 或時間Timer 使用暫停開啟用
/// </summary>
public class FaintDetector : MonoBehaviour
{
    public event System.EventHandler PlayerFaint;
    public void OnPlayerFaintHappen(){
        if(PlayerFaint != null)
        {
            PlayerFaint(this,System.EventArgs.Empty);
        }
    }
}
