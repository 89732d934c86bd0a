/*
 * Carries no fields; the constructor points Path at GetRestaurantPrice.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetRestaurantPriceRequest : BearClientRequest
    {
        public GetRestaurantPriceRequest()
        {
            Path = "/Authenticate/GetRestaurantPrice";
        }
    }
}
