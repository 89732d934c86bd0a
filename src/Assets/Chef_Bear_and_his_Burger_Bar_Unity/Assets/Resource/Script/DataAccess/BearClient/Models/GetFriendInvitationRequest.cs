/*
 * A field-less request whose constructor sets Path to GetFriendInvitation.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetFriendInvitationRequest : BearClientRequest
    {
        public GetFriendInvitationRequest()
        {
            Path = "/Authenticate/GetFriendInvitation";
        }
    }
}
