/*
 * Reply with the achievement condition data, whether any reward is still unclaimed, and the list
 * of IDs achieved on the server.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class AddPlayerAchievementRecordResponse : BearClientResponse
    {
        public AddPlayerAchievementRecordResponse()
        {
        }
        public AchievementConditionData ConditionData { get; set; }
        public bool HasNotReceiveReward { get; set; }
        public List<int> AchievedServerIDList { get; set; }
    }
}
