/*
 * A field-less request whose constructor sets Path to CheckWeeklyActivityReward.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class CheckWeeklyActivityRewardRequest : BearClientRequest
    {
        public CheckWeeklyActivityRewardRequest()
        {
            Path = "/Authenticate/CheckWeeklyActivityReward";
        }
    }
}
