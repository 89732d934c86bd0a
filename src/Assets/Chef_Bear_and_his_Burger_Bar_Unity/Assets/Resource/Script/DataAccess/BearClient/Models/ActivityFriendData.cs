/*
 * One entry of the activity friend list, with a member GUID, display fields, a stage count and an
 * integer receive status.
 */
using System;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class ActivityFriendData
    {
        public Guid ActivityMemberID { get; set; }
        public string Nickname { get; set; }
        public string Headshot { get; set; }
        public int StageCount { get; set; }
        public int ReceiveStatus { get; set; }
    }
}
