/*
 * Returns the reward entries as WeeklyActivityRewardData, the same element type most of the other
 * reward-check responses use.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class CheckAccruePurchaseActivityRewardResponse : BearClientResponse
    {
        public CheckAccruePurchaseActivityRewardResponse()
        {
        }
        public List<WeeklyActivityRewardData> ActivityRewardList { get; set; }
    }
}
