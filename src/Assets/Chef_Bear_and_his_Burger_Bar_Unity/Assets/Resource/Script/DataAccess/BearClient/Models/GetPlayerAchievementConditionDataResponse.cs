/*
 * Returns all counters as one AchievementConditionData, plus a HasNotReceiveReward flag and the
 * integer server IDs of achieved entries.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetPlayerAchievementConditionDataResponse : BearClientResponse
    {
        public GetPlayerAchievementConditionDataResponse()
        {
        }
        public AchievementConditionData ConditionData { get; set; }
        public bool HasNotReceiveReward { get; set; }
        public List<int> AchievedServerIDList { get; set; }
    }
}
