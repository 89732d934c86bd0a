/*
 * Request claiming one activity's reward by its int ActivityID.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class ReceiveActivityRewardRequest : BearClientRequest
    {
        public ReceiveActivityRewardRequest()
        {
            Path = "/Authenticate/ReceiveActivityReward";
        }
        public int ActivityID { get; set; }
        /// <summary>
        /// Nullable, so null stays distinct from false when the ad flag is not given.
        /// </summary>
        public bool? HasWatchedAD { get; set; }
    }
}
