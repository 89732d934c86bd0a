/*
 * Carries no fields; the constructor points Path at GetMyRestaurantData.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetMyRestaurantDataRequest : BearClientRequest
    {
        public GetMyRestaurantDataRequest()
        {
            Path = "/Authenticate/GetMyRestaurantData";
        }
    }
}
