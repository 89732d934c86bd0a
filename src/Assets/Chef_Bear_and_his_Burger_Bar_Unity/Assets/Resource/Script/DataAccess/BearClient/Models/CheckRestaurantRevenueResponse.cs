/*
 * Declares no fields of its own, only what BearClientResponse provides.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class CheckRestaurantRevenueResponse : BearClientResponse
    {
        public CheckRestaurantRevenueResponse()
        {
        }
    }
}
