/*
 * Limits an InfiniteScroll on the same object to Max rows. It installs its own OnUpdateItem, which
 * hides items outside 0 to Max-1. OnReset sizes the content to Max times ItemSize and scrolls back
 * to the start.
 */
using UnityEngine;

namespace Assets.Resource.Common
{
    /// <summary>
    /// 限制同物件上 InfiniteScroll 的資料筆數: 只顯示第 0 到 Max-1 筆的項目, 其餘項目隱藏
    /// </summary>
    public class ItemControllerLimited : MonoBehaviour
    {
        [Header("資料筆數")]
        [SerializeField]
        private int max;

        public int Max
        {
            get { return max; }
            set { max = value; }
        }

        private void Awake()
        {
            InfiniteScroll infiniteScroll = GetComponent<InfiniteScroll>();
            if (infiniteScroll != null)
            {
                // This is a plain assignment, not an added handler, so it replaces any callback
                // already set.
                infiniteScroll.OnUpdateItem = OnUpdateItem;
            }
        }

        /// <summary>
        /// 依 Max 重設 content 的長度, 捲回最前面並更新項目
        /// </summary>
        public void OnReset()
        {
            InfiniteScroll infiniteScroll = GetComponent<InfiniteScroll>();
            infiniteScroll.OnUpdateItem = OnUpdateItem;

            RectTransform content = GetComponent<RectTransform>();
            Vector2 size = content.sizeDelta;
            if (infiniteScroll.Horizontal)
            {
                // For example, Max 25 with ItemSize 100 makes the content 2500 long; Max 0 shrinks
                // it to 0 and hides every item.
                size.x = infiniteScroll.ItemSize * max;
            }
            else
            {
                size.y = infiniteScroll.ItemSize * max;
            }
            content.sizeDelta = size;

            infiniteScroll.ResetPosition();
        }

        private void OnUpdateItem(int index, GameObject item)
        {
            item.SetActive(index >= 0 && index < max);
        }
    }
}
