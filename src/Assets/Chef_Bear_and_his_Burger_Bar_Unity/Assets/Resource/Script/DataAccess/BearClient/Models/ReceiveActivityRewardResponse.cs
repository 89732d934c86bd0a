/*
 * Empty response, relying only on the BearClientResponse base.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class ReceiveActivityRewardResponse : BearClientResponse
    {
        public ReceiveActivityRewardResponse()
        {
        }
    }
}
