/*
 * Returns invitations as FriendData entries, the same type the friend list uses.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetFriendInvitationResponse : BearClientResponse
    {
        public GetFriendInvitationResponse()
        {
        }
        public List<FriendData> InvitationList { get; set; }
    }
}
