/*
 * One friend's profile, used by both the friend data and invitation responses; LastLogin is
 * nullable, so it may be absent.
 */
using System;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class FriendData
    {
        public Guid FriendMemberID { get; set; }
        public string Nickname { get; set; }
        public int HashTag { get; set; }
        public string Headshot { get; set; }
        public string Region { get; set; }
        public int Stage { get; set; }
        public DateTime? LastLogin { get; set; }
    }
}
