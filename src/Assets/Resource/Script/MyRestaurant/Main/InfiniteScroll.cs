/*
 * Recycles a fixed pool of items under scrolling content. Update turns the content offset into the
 * first visible data index; when that index changes, RefreshItem places pool items at index times
 * ItemSize and updates them. Each item goes first to OnUpdateItem and then, if still active, to
 * its IUpdateItem. The pool is created on the first refresh.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Resource.Common
{
    /// <summary>
    /// 無限捲動(專案內的 tsubaki uGUI InfiniteScroll): 放在 ScrollRect 的 content 上,
    /// 在自身底下生成固定數量的項目, 捲動時把移出畫面的項目搬到另一端, 並以新的資料索引更新項目上的 IUpdateItem
    /// </summary>
    public class InfiniteScroll : UIBehaviour
    {
        [Header("項目的Prefab")]
        public GameObject ItemPrototype;
        [Header("生成的項目數量")]
        public int InstantiateItemCount = 9;
        [Header("每個項目佔的長度")]
        public float ItemSize = 100f;
        [Header("水平捲動(否則為垂直)")]
        public bool Horizontal;

        /// <summary>
        /// 項目改顯示第幾筆資料前呼叫(索引, 項目物件), 例如 ItemControllerLimited 隱藏超出範圍的項目;
        /// 之後仍顯示的項目由其 IUpdateItem 更新內容
        /// </summary>
        public Action<int, GameObject> OnUpdateItem;

        /// <summary>
        /// The data index i is shown by itemList[i mod count], so rows wrap round the pool as the
        /// index grows.
        /// </summary>
        private readonly List<RectTransform> itemList = new List<RectTransform>();
        /// <summary>
        /// 畫面最前面的項目所顯示的資料索引
        /// </summary>
        private int firstIndex;

        private void Start()
        {
            RefreshItem();
        }

        private void Update()
        {
            if (itemList.Count == 0 || ItemSize <= 0)
            {
                return;
            }

            RectTransform content = GetComponent<RectTransform>();
            // The offset grows as the list scrolls forward, with content moving left in horizontal
            // mode and up in vertical mode.
            float offset = Horizontal ? -content.anchoredPosition.x : content.anchoredPosition.y;
            // For example, offset 250 with ItemSize 100 gives first index 2; Floor sends a
            // negative offset such as -30 to index -1.
            int index = (int)Mathf.Floor(offset / ItemSize);
            if (index != firstIndex)
            {
                firstIndex = index;
                RefreshItem();
            }
        }

        /// <summary>
        /// 重新排列全部項目並更新內容(資料變動時呼叫)
        /// </summary>
        public void RefreshItem()
        {
            SetupItems();
            // With 9 items and first index 2, this lays out indices 2 to 10, and index 10 reuses
            // pool slot 1.
            for (int index = firstIndex; index < firstIndex + itemList.Count; index++)
            {
                RectTransform item = itemList[Mod(index, itemList.Count)];
                item.anchoredPosition = Horizontal ? new Vector2(ItemSize * index, 0) : new Vector2(0, -ItemSize * index);
                UpdateItem(index, item.gameObject);
            }
        }

        /// <summary>
        /// 捲回最前面並更新內容
        /// </summary>
        public void ResetPosition()
        {
            firstIndex = 0;
            GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            if (itemList.Count > 0)
            {
                RefreshItem();
            }
        }

        private void SetupItems()
        {
            // Creates the pool only once; with no prototype nothing is made, so refreshes place
            // nothing.
            if (itemList.Count > 0 || ItemPrototype == null)
            {
                return;
            }

            for (int i = 0; i < InstantiateItemCount; i++)
            {
                GameObject item = Instantiate(ItemPrototype);
                item.transform.SetParent(transform, false);
                item.SetActive(true);
                itemList.Add(item.GetComponent<RectTransform>());
            }
        }

        private void UpdateItem(int index, GameObject item)
        {
            if (OnUpdateItem != null)
            {
                OnUpdateItem(index, item);
            }

            IUpdateItem updateItem = item.GetComponent<IUpdateItem>();
            // Checking activeSelf lets OnUpdateItem hide an out-of-range item so that its content
            // is not filled.
            if (item.activeSelf && updateItem != null)
            {
                updateItem.UpdateItem(index);
            }
        }

        private static int Mod(int value, int count)
        {
            // Keeps the result in 0 to count-1 even for negatives; for example, Mod(-1, 9) is 8,
            // whereas -1 % 9 alone is -1.
            return ((value % count) + count) % count;
        }
    }
}
