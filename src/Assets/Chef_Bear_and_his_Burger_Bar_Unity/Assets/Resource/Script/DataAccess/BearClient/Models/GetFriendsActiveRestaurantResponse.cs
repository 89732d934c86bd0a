/*
 * Returns the friends' restaurants as FriendRestaurantData, each also holding the base
 * RestaurantData fields.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetFriendsActiveRestaurantResponse : BearClientResponse
    {
        public GetFriendsActiveRestaurantResponse()
        {
        }
        public List<FriendRestaurantData> FriendRestaurantList { get; set; }
    }
}
