/*
 * Request upgrading one restaurant chosen by its int RestaurantIndex.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class UpgradeMyRestaurantRequest : BearClientRequest
    {
        public UpgradeMyRestaurantRequest()
        {
            Path = "/Authenticate/UpgradeMyRestaurant";
        }
        public int RestaurantIndex { get; set; }
    }
}
