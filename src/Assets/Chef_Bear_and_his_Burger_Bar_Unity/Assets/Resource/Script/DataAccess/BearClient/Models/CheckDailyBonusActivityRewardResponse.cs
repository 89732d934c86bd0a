/*
 * Returns a list of WeeklyActivityRewardData entries for the daily bonus check.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class CheckDailyBonusActivityRewardResponse : BearClientResponse
    {
        public CheckDailyBonusActivityRewardResponse()
        {
        }
        public List<WeeklyActivityRewardData> ActivityRewardList { get; set; }
    }
}
