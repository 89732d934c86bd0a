/*
 * Builds the black-market panel. Each call to SetIngredientInfo_UI adds one row that compares the
 * player's stock with the needed count. SetOriginCountZero and AddOriginCount keep a running price
 * total and write it to the text every time it changes. SetIngredientInfoClear destroys only the
 * rows this object made, and SetItemList just stores the shortfall lists for other code to read.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace Assets.Resource.Parameter
{
    /// <summary>
    /// 黑市商人面板: 進關卡時缺少的食材(庫存/需求)與補齊它們的原價總額
    /// </summary>
    public class BadBusinessmanManager : MonoBehaviour
    {
        [Tooltip("一列食材的預製物 (IngredientNeedInfo)")]
        public GameObject Prefab_IngredientNeedInfo;
        [Tooltip("放置食材列的父物件")]
        public Transform Content;
        [Tooltip("顯示原價總額的文字")]
        public TextMeshProUGUI OriginCountText;

        /// <summary>
        /// 補齊缺少食材的原價總額
        /// </summary>
        public int OriginCount { get; private set; }
        /// <summary>
        /// Read together with ItemAmountList by position: the amount at index i belongs to the
        /// ingredient ID at index i.
        /// </summary>
        public List<string> ItemList { get; private set; } = new List<string>();
        public List<int> ItemAmountList { get; private set; } = new List<int>();

        /// <summary>
        /// Holds the rows made by SetIngredientInfo_UI, so that SetIngredientInfoClear destroys
        /// exactly those and no other children of Content.
        /// </summary>
        private readonly List<IngredientNeedInfo> rows = new List<IngredientNeedInfo>();

        public void SetOriginCountZero()
        {
            OriginCount = 0;
            ShowOriginCount();
        }

        public void AddOriginCount(int price)
        {
            OriginCount += price;
            ShowOriginCount();
        }

        public void SetIngredientInfoClear()
        {
            foreach (IngredientNeedInfo row in rows)
            {
                // Skips rows whose object is already destroyed, because Unity reports destroyed
                // components as null.
                if (row != null)
                {
                    Destroy(row.gameObject);
                }
            }
            rows.Clear();
        }

        /// <summary>
        /// 加一列缺少的食材: 需要 count 個, 單價 price
        /// </summary>
        public void SetIngredientInfo_UI(string ingredientID, int count, int price)
        {
            if (Prefab_IngredientNeedInfo == null)
            {
                return;
            }
            GameObject obj = Instantiate(Prefab_IngredientNeedInfo);
            // Passing false keeps the prefab's local layout under the new parent; with no Content
            // set, the row goes under this object.
            obj.transform.SetParent(Content != null ? Content : transform, false);
            IngredientNeedInfo row = obj.GetComponent<IngredientNeedInfo>();
            rows.Add(row);

            // Stock counts as 0 when the player has no entry for the ingredient, so needing 3 with
            // none owned shows 0 of 3.
            int have = 0;
            if (UnitySingleton<PlayerData>.Instance.dic_Ingredient.ContainsKey(ingredientID))
            {
                have = UnitySingleton<PlayerData>.Instance.dic_Ingredient[ingredientID].Qty;
            }
            // Shows the raw ID when the ingredient table has no entry for it.
            string name = GameData.IngredientDictionary.ContainsKey(ingredientID) ? GameData.IngredientDictionary[ingredientID].IngredientName : ingredientID;
            row.SetInfo(name, ingredientID, have, count);
        }

        /// <summary>
        /// 記下缺少的食材與各自缺少的數量
        /// </summary>
        public void SetItemList(List<string> itemList, List<int> itemAmountList)
        {
            // Stores the caller's list objects themselves, not copies, so later changes the caller
            // makes to them are seen here.
            ItemList = itemList;
            ItemAmountList = itemAmountList;
        }

        private void ShowOriginCount()
        {
            if (OriginCountText != null)
            {
                OriginCountText.text = OriginCount.ToString();
            }
        }
    }
}
