/*
 * Returns whether an invitation code was already entered, an activity invite code string, and the
 * activity friend entries.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetActivityFriendListResponse : BearClientResponse
    {
        public GetActivityFriendListResponse()
        {
        }
        public bool HasInputInvitationCode { get; set; }
        public string ActivityInviteCode { get; set; }
        public List<ActivityFriendData> ActivityFriendList { get; set; }
    }
}
