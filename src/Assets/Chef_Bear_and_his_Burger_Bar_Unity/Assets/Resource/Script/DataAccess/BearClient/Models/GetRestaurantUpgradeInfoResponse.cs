/*
 * Response giving the price of a restaurant upgrade as a plain int amount.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetRestaurantUpgradeInfoResponse : BearClientResponse
    {
        public GetRestaurantUpgradeInfoResponse()
        {
        }
        public int UpgradePrice { get; set; }
    }
}
