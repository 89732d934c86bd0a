/*
 * Has no body fields; the constructor only sets Path to the CheckDailyPurchaseActivityReward
 * route.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class CheckDailyPurchaseActivityRewardRequest : BearClientRequest
    {
        public CheckDailyPurchaseActivityRewardRequest()
        {
            Path = "/Authenticate/CheckDailyPurchaseActivityReward";
        }
    }
}
