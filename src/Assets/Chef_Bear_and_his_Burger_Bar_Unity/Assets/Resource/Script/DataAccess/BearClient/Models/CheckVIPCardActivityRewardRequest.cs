/*
 * A field-less request whose constructor sets Path to CheckVIPCardActivityReward.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class CheckVIPCardActivityRewardRequest : BearClientRequest
    {
        public CheckVIPCardActivityRewardRequest()
        {
            Path = "/Authenticate/CheckVIPCardActivityReward";
        }
    }
}
