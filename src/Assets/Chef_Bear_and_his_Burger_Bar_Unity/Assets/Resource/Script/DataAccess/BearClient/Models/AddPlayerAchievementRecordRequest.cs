/*
 * Posts a list of achievement IDs to /Authenticate/AddPlayerAchievementRecord for the server to
 * record.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class AddPlayerAchievementRecordRequest : BearClientRequest
    {
        public AddPlayerAchievementRecordRequest()
        {
            Path = "/Authenticate/AddPlayerAchievementRecord";
        }
        public List<int> AchievementIDList { get; set; }
    }
}
