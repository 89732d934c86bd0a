/*
 * Provides single-argument public actions for UI events: loading scenes, setting the time scale,
 * destroying, copying and popping in objects, a burst of coins flying to a target, and SoundPlayer
 * cues. Several actions also play the button sound.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ButtonTools : MonoBehaviour
{
    /// <summary>
    /// 路徑切換
    /// </summary>
    /// <param name="name"></param>
    public void GoToScence(string name)
    {
        SceneManager.LoadScene(name);
    }


    public void TimeCtrl(int Status)
    {
        // Because the int is assigned directly, 0 freezes time-scaled updates, 1 restores normal
        // speed, and other values scale speed.
        Time.timeScale = Status;
        PlaySoundEffect();

    }

    /// <summary>
    /// 使用物件自主銷毀
    /// </summary>
    /// <param name="temp"></param>
    public void ObjDelete(GameObject temp)
    {
        PlaySoundEffect();
        Destroy(temp);
    }

    /// <summary>
    /// 通用物件漸出
    /// </summary>
    /// <param name="Target"></param>
    public void FadeInOpen(GameObject Target)
    {
        
        // The target starts at half size before Item.MoveItem receives a final scale of (1,1,1)
        // and 0.1f, along with a callback that does nothing.
        Target.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

        Action action = () =>
        {            
            return;
        };

        Item.MoveItem(this,Target, Vector3.zero, new Vector3(1f, 1f, 1f), 0.1f,0f,action);


        PlaySoundEffect();
    }

    /// <summary>
    /// 獲得金錢特效
    /// </summary>
    /// <param name="target"></param>
    public void Get_MoneyEffect(Transform target)
    {

        

        //產生數量
        int num = UnityEngine.Random.Range(10, 20);

        //迴圈
        for (int i = 0; i < num; i++)
        {
            //產生特效
            GameObject templ = Resources.Load<GameObject>("Common/Prefab/Effect/Money_CoinFX");
            GameObject tempCoin = GameObject.Instantiate(templ);

            //隨機位置
            float x = UnityEngine.Random.Range(transform.position.x - 0.5f, transform.position.x + 0.5f);
            float y = UnityEngine.Random.Range(transform.position.y - 0.5f, transform.position.y + 0.5f);
            //隨機大小
            float tempResize = UnityEngine.Random.Range(0.5f, 1.5f);

            //位置大小設置
            tempCoin.transform.position = new Vector3(x, y, 0);
            tempCoin.transform.localScale = new Vector3(tempResize, tempResize, 1);

            // tempCoin is declared inside the loop, so each lambda captures and destroys only its
            // own coin.
            Action aciton = () =>
            {
                Destroy(tempCoin);
                return;
            };

            //隨機速度
            float speed = UnityEngine.Random.Range(0.1f, 0.25f);
            //移動
            Item.MoveItem_SmoothDamp(this, tempCoin, target.position, speed, aciton);

        }


    }

    /// <summary>
    /// 播放音樂效果
    /// </summary>
    public void PlaySoundEffect()
    {
        SoundPlayer.ButtonSFX();
    }

    public void PlayCashSound()
    {
        SoundPlayer.Cash();
    }

    /// <summary>
    /// 播放選擇的背景音樂
    /// </summary>
    /// <param name="clip"></param>
    public void PlaySelectBGM(AudioClip clip)
    {
        SoundPlayer.PlayBGM(clip);
    }

    /// <summary>
    /// 複製物件
    /// </summary>
    /// <param name="temp">複製物</param>
    public void CopyObj(GameObject temp)
    {
        Instantiate(temp);
    }

}
