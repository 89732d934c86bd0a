/*
 * Request claiming a restaurant rank reward for the activity given by ActivityID.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class ReceiveRestaurantRankRewardRequest : BearClientRequest
    {
        public ReceiveRestaurantRankRewardRequest()
        {
            Path = "/Authenticate/ReceiveRestaurantRankReward";
        }
        public int ActivityID { get; set; }
    }
}
