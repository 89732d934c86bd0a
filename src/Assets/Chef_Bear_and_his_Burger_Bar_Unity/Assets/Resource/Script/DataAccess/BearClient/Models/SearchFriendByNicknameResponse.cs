/*
 * Response listing matching members as FriendData entries; the list stays null unless assigned.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class SearchFriendByNicknameResponse : BearClientResponse
    {
        public SearchFriendByNicknameResponse()
        {
        }
        public List<FriendData> FriendDataList { get; set; }
    }
}
