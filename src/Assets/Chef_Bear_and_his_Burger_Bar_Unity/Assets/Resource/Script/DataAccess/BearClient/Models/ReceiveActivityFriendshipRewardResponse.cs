/*
 * Empty response; nothing is added to BearClientResponse here.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class ReceiveActivityFriendshipRewardResponse : BearClientResponse
    {
        public ReceiveActivityFriendshipRewardResponse()
        {
        }
    }
}
