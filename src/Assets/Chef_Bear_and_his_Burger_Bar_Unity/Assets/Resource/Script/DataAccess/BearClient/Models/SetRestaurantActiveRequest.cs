/*
 * Request marking one restaurant active by its int RestaurantIndex.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class SetRestaurantActiveRequest : BearClientRequest
    {
        public SetRestaurantActiveRequest()
        {
            Path = "/Authenticate/SetRestaurantActive";
        }
        public int RestaurantIndex { get; set; }
    }
}
