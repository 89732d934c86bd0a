/*
 * Opens a gift either on click or after WaitTime seconds, whichever comes first. Open raises
 * GiftEffect, then OnGiftFinish, then destroys the gift's root object.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Assets.Resource.UserInfo
{
    /// <summary>
    /// 堆高機放下的禮物: 點一下(或等待時間到)就打開 → GiftEffect, 然後消失 → OnGiftFinish
    /// </summary>
    public class GiftControl : MonoBehaviour
    {
        //打開禮物
        public event EventHandler GiftEffect;
        //禮物結束
        public event EventHandler OnGiftFinish;

        [Tooltip("沒有被點擊時, 幾秒後自己打開")]
        public float WaitTime = 5f;
        private bool isOpened;

        void Start()
        {
            StartCoroutine(WaitForOpen());
        }

        IEnumerator WaitForOpen()
        {
            yield return new WaitForSeconds(WaitTime);
            Open();
        }

        void OnMouseDown()
        {
            // Clicks are ignored while the game is paused with timeScale 0.
            if (Time.timeScale > 0)
                Open();
        }

        public void Open()
        {
            // This flag means a click and the timer together still open the gift only once.
            if (isOpened)
                return;
            isOpened = true;

            if (GiftEffect != null)
                GiftEffect(this, EventArgs.Empty);
            if (OnGiftFinish != null)
                OnGiftFinish(this, EventArgs.Empty);

            //銷毀整個禮物盒
            Destroy(transform.root.gameObject);
        }
    }
}
