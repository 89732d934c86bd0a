/*
 * Posts a restaurant TypeID string to /Authenticate/BuyRestaurant.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class BuyRestaurantRequest : BearClientRequest
    {
        public BuyRestaurantRequest()
        {
            Path = "/Authenticate/BuyRestaurant";
        }
        public string TypeID { get; set; }
    }
}
