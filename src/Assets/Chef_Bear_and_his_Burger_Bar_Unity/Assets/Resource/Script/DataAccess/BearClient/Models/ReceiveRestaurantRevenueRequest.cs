/*
 * Payload-free request; the constructor-set Path is its only content.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class ReceiveRestaurantRevenueRequest : BearClientRequest
    {
        public ReceiveRestaurantRevenueRequest()
        {
            Path = "/Authenticate/ReceiveRestaurantRevenue";
        }
    }
}
