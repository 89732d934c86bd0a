/*
 * Empty response adding no fields to BearClientResponse.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class ReceiveRestaurantRevenueResponse : BearClientResponse
    {
        public ReceiveRestaurantRevenueResponse()
        {
        }
    }
}
