/*
 * Response with a flag for rewards not yet received and a star count.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class ReceiveAchievementRewardResponse : BearClientResponse
    {
        public ReceiveAchievementRewardResponse()
        {
        }
        public bool HasNotReceiveReward { get; set; }
        public int StarCount { get; set; }
    }
}
