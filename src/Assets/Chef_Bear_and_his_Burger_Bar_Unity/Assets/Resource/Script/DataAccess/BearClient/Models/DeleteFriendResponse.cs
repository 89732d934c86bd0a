/*
 * Returns an integer FriendCount, as the confirm-invitation response does.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class DeleteFriendResponse : BearClientResponse
    {
        public DeleteFriendResponse()
        {
        }
        public int FriendCount { get; set; }
    }
}
