/*
 * Returns the weekly reward entries, the element type the other list-based checks reuse.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class CheckWeeklyActivityRewardResponse : BearClientResponse
    {
        public CheckWeeklyActivityRewardResponse()
        {
        }
        public List<WeeklyActivityRewardData> ActivityRewardList { get; set; }
    }
}
