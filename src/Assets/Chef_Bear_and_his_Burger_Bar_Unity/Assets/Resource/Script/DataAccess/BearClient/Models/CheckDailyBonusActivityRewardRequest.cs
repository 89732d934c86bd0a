/*
 * A field-less request whose constructor sets Path to the CheckDailyBonusActivityReward route.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class CheckDailyBonusActivityRewardRequest : BearClientRequest
    {
        public CheckDailyBonusActivityRewardRequest()
        {
            Path = "/Authenticate/CheckDailyBonusActivityReward";
        }
    }
}
