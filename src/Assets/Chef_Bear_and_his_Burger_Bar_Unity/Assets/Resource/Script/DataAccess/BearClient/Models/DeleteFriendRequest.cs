/*
 * Sends the GUID of the friend to remove to the DeleteFriend route.
 */
using System;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class DeleteFriendRequest : BearClientRequest
    {
        public DeleteFriendRequest()
        {
            Path = "/Authenticate/DeleteFriend";
        }
        public Guid DeleteMemberID { get; set; }
    }
}
