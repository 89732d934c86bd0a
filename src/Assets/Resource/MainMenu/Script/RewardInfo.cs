/*
 * Fills a reward panel with one RewardItem card per RewardData entry. SetRewardDataList stores the
 * list and builds the cards at once; each card is parented to RewardPanel and fills in its own
 * icon and quantity.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Assets.Resource.Common.Script.DataAccess.BearClient;

namespace Assets.Resource.Common
{
    public class RewardInfo : MonoBehaviour
    {
        // 獎勵面板
        public GameObject RewardPanel;
        public GameObject RewardItemPrefab;
        List<RewardData> rewardDataList;

        void Start()
        {

        }

        /// <summary>
        /// 分配獎勵
        /// </summary>
        public void SetRewardDataList(List<RewardData> data)
        {
            rewardDataList = data;
            CreateReward();
        }

        // 依現有獎勵清單創建獎勵
        void CreateReward()
        {
            // Earlier cards are not removed, so calling SetRewardDataList twice shows both lists.
            foreach (RewardData item in rewardDataList)
            {
                // Create Item
                GameObject rewardObj = Instantiate(RewardItemPrefab, new Vector2(0, 0), Quaternion.identity) as GameObject;
                // Passing false keeps the prefab's local layout instead of its world position.
                rewardObj.transform.SetParent(RewardPanel.transform, false);

                // Set Status
                RewardItem itemCtrl = rewardObj.GetComponent<RewardItem>();
                itemCtrl.SetRewardItemStatus(item);
            }
        }

        // 摧毀自己
        public void DestroyRewardInfo()
        {
            Destroy(this.gameObject);
        }
    }

}
