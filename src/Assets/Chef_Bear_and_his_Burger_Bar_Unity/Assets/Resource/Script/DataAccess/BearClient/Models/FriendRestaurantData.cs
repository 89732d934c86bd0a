/*
 * A RestaurantData extended with the owner's profile, like and food counts, and two flags; used by
 * the friends' active and recommended restaurant responses.
 */
using System;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class FriendRestaurantData : RestaurantData
    {
        public Guid FriendMemberID { get; set; }
        public string Nickname { get; set; }
        public int HashTag { get; set; }
        public string Headshot { get; set; }
        public int PrestigeLV { get; set; }
        public int LikeCount { get; set; }
        public int MakeFoodCount { get; set; }
        public bool IsLikeToday { get; set; }
        public bool IsAddFriend { get; set; }
    }
}
