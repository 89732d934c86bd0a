/*
 * Unlike the other reward checks, returns a single WeeklyActivityRewardData rather than a list.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class CheckDailyPrizeResponse : BearClientResponse
    {
        public CheckDailyPrizeResponse()
        {
        }
        public WeeklyActivityRewardData ActivityReward { get; set; }
    }
}
