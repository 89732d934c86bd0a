/*
 * Empty response adding no fields to BearClientResponse.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class SendFriendInvitationResponse : BearClientResponse
    {
        public SendFriendInvitationResponse()
        {
        }
    }
}
