/*
 * Returns the friend list, a separate integer FriendCount, and a TimeNow timestamp alongside them.
 */
using System;
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetFriendDataResponse : BearClientResponse
    {
        public GetFriendDataResponse()
        {
        }
        public List<FriendData> FriendDataList { get; set; }
        public int FriendCount { get; set; }
        public DateTime TimeNow { get; set; }
    }
}
