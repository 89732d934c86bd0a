/*
 * Has no body fields; the constructor only sets Path to the CheckSinglePurchaseActivityReward
 * route.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class CheckSinglePurchaseActivityRewardRequest : BearClientRequest
    {
        public CheckSinglePurchaseActivityRewardRequest()
        {
            Path = "/Authenticate/CheckSinglePurchaseActivityReward";
        }
    }
}
