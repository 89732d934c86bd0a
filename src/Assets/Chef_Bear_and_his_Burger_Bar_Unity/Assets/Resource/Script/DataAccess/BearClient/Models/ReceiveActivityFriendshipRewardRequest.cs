/*
 * Request claiming a friendship activity reward for the member given by a Guid ID.
 */
using System;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class ReceiveActivityFriendshipRewardRequest : BearClientRequest
    {
        public ReceiveActivityFriendshipRewardRequest()
        {
            Path = "/Authenticate/ReceiveActivityFriendshipReward";
        }
        public Guid ActivityMemberID { get; set; }
    }
}
