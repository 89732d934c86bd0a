/*
 * Carries no fields; the constructor points Path at GetFriendsActiveRestaurant.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetFriendsActiveRestaurantRequest : BearClientRequest
    {
        public GetFriendsActiveRestaurantRequest()
        {
            Path = "/Authenticate/GetFriendsActiveRestaurant";
        }
    }
}
