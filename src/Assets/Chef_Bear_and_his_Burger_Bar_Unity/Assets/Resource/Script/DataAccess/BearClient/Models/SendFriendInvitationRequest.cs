/*
 * Request inviting another member as a friend, naming them by a Guid member ID.
 */
using System;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class SendFriendInvitationRequest : BearClientRequest
    {
        public SendFriendInvitationRequest()
        {
            Path = "/Authenticate/SendFriendInvitation";
        }
        public Guid InviteMemberID { get; set; }
    }
}
