/*
 * One weekly activity: title, current and required values, an int ReceiveStatus and its RewardData
 * list.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class WeeklyActivityRewardData
    {
        public int ActivityID { get; set; }
        public string ActivityTitle { get; set; }
        public int CurrentValue { get; set; }
        public int RequireValue { get; set; }
        /// <summary>
        /// A bare int, not RestaurantRankRewardStatus, so no enum names apply.
        /// </summary>
        public int ReceiveStatus { get; set; }
        public List<RewardData> RewardList { get; set; }
    }
}
