/*
 * Requests the daily prize and hot-air-balloon prize data from PlayerData when the object wakes.
 * Once the daily prize data is back, it asks the transportation controller to enqueue a stacker if
 * the prize is present with ReceiveStatus 0. The scene controllers are looked up first, so the
 * callback can use them.
 */
using UnityEngine;
using Assets.Resource.MainMenu;
using System.Collections.Generic;
using Assets.Resource.UserInfo;
using System;


namespace Assets.Resource.Common{
	public class RewardSystemController : MonoBehaviour {

        private TransportationController transportationController;
        private HotAirBalloonController hotAirBalloonController;
        private Dictionary<RewardType, ElementsOnTrackType> rewardTransportationTypeDictionary = new Dictionary<RewardType, ElementsOnTrackType>();


        void Awake()
        {
            // Looked up before the data requests start, because the daily prize callback reads
            // transportationController. Either field is null if no such object is in the scene.
            transportationController = FindObjectOfType<TransportationController>();
            hotAirBalloonController = FindObjectOfType<HotAirBalloonController>();

            InitDailyPriz();
            InitHotAirBalloonPrize();
        }

        public void InitDailyPriz()
        {

            Action callback = () =>
            {
                CheckDailyPrize();
            };

            PlayerData.Instance.CheckDailyPrizeDataAsync(callback);

        }

        public void InitHotAirBalloonPrize()
        {
            // No callback is passed, so nothing runs when this data arrives.
            PlayerData.Instance.CheckHotAirBalloonPrizeDataAsync(null);
        }

        /// <summary>
        /// 初始化rewardTypeDictionary
        /// </summary>
        private void InitRewardTransportationTypeDictionary()
        {
            rewardTransportationTypeDictionary.Add(RewardType.DailyPrize, ElementsOnTrackType.Gift_Stacker);
        }

		// Use this for initialization
		void Start () {


		}

        /// <summary>
        /// 檢查DailyPrize是否領取
        /// </summary>
        public void CheckDailyPrize()
        {
            // All three conditions must hold. A missing DailyPrize or a missing controller simply
            // skips the enqueue.
            if (PlayerData.Instance.DailyPrize != null && PlayerData.Instance.DailyPrize.ReceiveStatus == 0 && transportationController != null)
            {
                transportationController.EnqueueStacker();
            }
        }
	}
}
