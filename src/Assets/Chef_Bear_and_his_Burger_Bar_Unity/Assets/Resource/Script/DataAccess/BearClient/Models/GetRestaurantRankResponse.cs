/*
 * Returns a typed RestaurantRankRewardStatus, unlike the integer ReceiveStatus elsewhere, plus the
 * rank reward activity ID, reward list, settle time, ranking entries and the member's own rank.
 */
using System;
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetRestaurantRankResponse : BearClientResponse
    {
        public GetRestaurantRankResponse()
        {
        }
        public RestaurantRankRewardStatus ReceiveStatus { get; set; }
        public int RankRewardActivityID { get; set; }
        public List<RewardData> RankRewardList { get; set; }
        public DateTime SettleTime { get; set; }
        public List<RestaurantRankData> RestaurantRankDataList { get; set; }
        public int MemberRank { get; set; }
    }
}
