/*
 * Request claiming the reward of one achievement, picked by its int AchievementID; Path is fixed
 * in the constructor.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class ReceiveAchievementRewardRequest : BearClientRequest
    {
        public ReceiveAchievementRewardRequest()
        {
            Path = "/Authenticate/ReceiveAchievementReward";
        }
        public int AchievementID { get; set; }
    }
}
