/*
 * Unlike the weekly-style checks, returns MonthlyActivityRewardData entries, along with the
 * current activity ID and an integer receive status.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class CheckMonthlyActivityRewardResponse : BearClientResponse
    {
        public CheckMonthlyActivityRewardResponse()
        {
        }
        public List<MonthlyActivityRewardData> ActivityRewardList { get; set; }
        public int CurrentActivityID { get; set; }
        public int ReceiveStatus { get; set; }
    }
}
