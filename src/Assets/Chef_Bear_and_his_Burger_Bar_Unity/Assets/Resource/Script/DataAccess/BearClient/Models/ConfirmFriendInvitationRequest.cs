/*
 * Sends the GUID of the member named in the invitation to the ConfirmFriendInvitation route.
 */
using System;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class ConfirmFriendInvitationRequest : BearClientRequest
    {
        public ConfirmFriendInvitationRequest()
        {
            Path = "/Authenticate/ConfirmFriendInvitation";
        }
        public Guid ConfirmMemberID { get; set; }
    }
}
