/*
 * A field-less request whose constructor sets Path to CheckMonthlyActivityReward.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class CheckMonthlyActivityRewardRequest : BearClientRequest
    {
        public CheckMonthlyActivityRewardRequest()
        {
            Path = "/Authenticate/CheckMonthlyActivityReward";
        }
    }
}
