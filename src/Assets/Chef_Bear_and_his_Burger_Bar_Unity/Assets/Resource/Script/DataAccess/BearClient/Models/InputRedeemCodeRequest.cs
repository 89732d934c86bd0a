/*
 * Request submitting one redeem code string; its paired response returns a RewardData list.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class InputRedeemCodeRequest : BearClientRequest
    {
        public InputRedeemCodeRequest()
        {
            Path = "/Authenticate/InputRedeemCode";
        }
        public string RedeemCode { get; set; }
    }
}
