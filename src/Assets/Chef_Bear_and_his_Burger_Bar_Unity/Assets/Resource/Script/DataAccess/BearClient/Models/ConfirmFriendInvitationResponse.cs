/*
 * Returns an integer FriendCount, the same field the delete-friend response carries.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class ConfirmFriendInvitationResponse : BearClientResponse
    {
        public ConfirmFriendInvitationResponse()
        {
        }
        public int FriendCount { get; set; }
    }
}
