/*
 * Reply listing FriendData entries returned by the server, plus the base success fields.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class AddFriendByFBResponse : BearClientResponse
    {
        public AddFriendByFBResponse()
        {
        }
        public List<FriendData> FriendDataList { get; set; }
    }
}
