/*
 * Reply carrying the ID number of the newly bought restaurant.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class BuyRestaurantResponse : BearClientResponse
    {
        public BuyRestaurantResponse()
        {
        }
        public int NewRestaurantID { get; set; }       
    }
}
