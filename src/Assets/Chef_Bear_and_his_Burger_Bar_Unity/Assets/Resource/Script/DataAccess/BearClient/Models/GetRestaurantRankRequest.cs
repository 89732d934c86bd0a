/*
 * A field-less request whose constructor sets Path to GetRestaurantRank.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetRestaurantRankRequest : BearClientRequest
    {
        public GetRestaurantRankRequest()
        {
            Path = "/Authenticate/GetRestaurantRank";
        }
    }
}
