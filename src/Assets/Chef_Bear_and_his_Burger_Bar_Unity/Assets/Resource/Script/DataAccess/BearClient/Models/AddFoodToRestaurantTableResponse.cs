/*
 * Reply carrying a Result flag and a float revenue per minute, besides the base success fields.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class AddFoodToRestaurantTableResponse : BearClientResponse
    {
        public AddFoodToRestaurantTableResponse()
        {

        }
        public bool Result { get; set; }
        public float RevenuePerMin { get; set; }
    }
}
