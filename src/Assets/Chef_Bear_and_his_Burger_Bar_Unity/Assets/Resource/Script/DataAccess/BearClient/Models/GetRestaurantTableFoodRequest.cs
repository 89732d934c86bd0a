/*
 * Request with no payload fields; only the constructor-fixed Path sets it apart.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetRestaurantTableFoodRequest : BearClientRequest
    {
        public GetRestaurantTableFoodRequest()
        {
            Path = "/Authenticate/GetRestaurantTableFood";
        }
    }
}
