/*
 * Returns the single-purchase reward entries as a list of WeeklyActivityRewardData.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class CheckSinglePurchaseActivityRewardResponse : BearClientResponse
    {
        public CheckSinglePurchaseActivityRewardResponse()
        {
        }
        public List<WeeklyActivityRewardData> ActivityRewardList { get; set; }
    }
}
