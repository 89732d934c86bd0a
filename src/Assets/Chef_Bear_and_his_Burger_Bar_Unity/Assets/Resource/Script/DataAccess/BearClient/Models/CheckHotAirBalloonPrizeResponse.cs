/*
 * Returns a list of WeeklyActivityRewardData, the same element type the purchase checks use.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class CheckHotAirBalloonPrizeResponse : BearClientResponse
    {
        public CheckHotAirBalloonPrizeResponse()
        {
        }
        public List<WeeklyActivityRewardData> ActivityRewardList { get; set; }
    }
}
