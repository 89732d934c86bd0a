/*
 * Returns the daily purchase reward entries as a list of WeeklyActivityRewardData.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class CheckDailyPurchaseActivityRewardResponse : BearClientResponse
    {
        public CheckDailyPurchaseActivityRewardResponse()
        {
        }
        public List<WeeklyActivityRewardData> ActivityRewardList { get; set; }
    }
}
