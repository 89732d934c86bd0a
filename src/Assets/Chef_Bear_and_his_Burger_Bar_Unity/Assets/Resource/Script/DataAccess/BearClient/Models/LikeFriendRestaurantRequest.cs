/*
 * Request liking a friend's restaurant; the friend is named by a Guid member ID, not a string.
 */
using System;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class LikeFriendRestaurantRequest : BearClientRequest
    {
        public LikeFriendRestaurantRequest()
        {
            Path = "/Authenticate/LikeFriendRestaurant";
        }
        public Guid LikeMemberID { get; set; }
    }
}
