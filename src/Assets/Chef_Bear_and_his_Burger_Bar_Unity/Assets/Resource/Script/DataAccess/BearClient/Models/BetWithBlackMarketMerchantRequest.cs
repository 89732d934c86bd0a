/*
 * Posts the number of bets, BetTimes, to /Authenticate/BetWithBlackMarketMerchant.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class BetWithBlackMarketMerchantRequest : BearClientRequest
    {
        public BetWithBlackMarketMerchantRequest()
        {
            Path = "/Authenticate/BetWithBlackMarketMerchant";
        }
        public int BetTimes { get; set; }
    }
}
