/*
 * Empty response; any result data comes only from BearClientResponse.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class LikeFriendRestaurantResponse : BearClientResponse
    {
        public LikeFriendRestaurantResponse()
        {
        }
    }
}
