/*
 * Carries no fields; the constructor points Path at CheckRestaurantRevenue.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class CheckRestaurantRevenueRequest : BearClientRequest
    {
        public CheckRestaurantRevenueRequest()
        {
            Path = "/Authenticate/CheckRestaurantRevenue";
        }
    }
}
