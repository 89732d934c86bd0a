/*
 * Recommended restaurants come back as FriendRestaurantData, the same type the friends' active
 * restaurant response uses.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetRecommendRestaurantResponse : BearClientResponse
    {
        public GetRecommendRestaurantResponse()
        {
        }
        public List<FriendRestaurantData> FriendRestaurantList { get; set; }
    }
}
