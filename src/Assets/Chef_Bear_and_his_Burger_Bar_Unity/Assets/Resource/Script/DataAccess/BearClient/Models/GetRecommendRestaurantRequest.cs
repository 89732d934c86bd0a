/*
 * A field-less request whose constructor sets Path to GetRecommendRestaurant.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetRecommendRestaurantRequest : BearClientRequest
    {
        public GetRecommendRestaurantRequest()
        {
            Path = "/Authenticate/GetRecommendRestaurant";
        }
    }
}
