/*
 * Returns the VIP card reward entries as a list of WeeklyActivityRewardData.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class CheckVIPCardActivityRewardResponse : BearClientResponse
    {
        public CheckVIPCardActivityRewardResponse()
        {
        }
        public List<WeeklyActivityRewardData> ActivityRewardList { get; set; }
    }
}
