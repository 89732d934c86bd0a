/*
 * Shares HasNotReceiveReward and AchievedServerIDList with the condition-data response, adding the
 * achievement list and a star count; AchievementData itself declares no fields.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetPlayerAchievementListResponse : BearClientResponse
    {
        public GetPlayerAchievementListResponse()
        {
        }
        public List<AchievementData> AchievementList { get; set; }
        public bool HasNotReceiveReward { get; set; }
        public List<int> AchievedServerIDList { get; set; }
        public int StarCount { get; set; }
    }
}
