/*
 * Has no body fields; the constructor only sets the inherited Path to the
 * CheckAccruePurchaseActivityReward route.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class CheckAccruePurchaseActivityRewardRequest : BearClientRequest
    {
        public CheckAccruePurchaseActivityRewardRequest()
        {
            Path = "/Authenticate/CheckAccruePurchaseActivityReward";
        }
    }
}
