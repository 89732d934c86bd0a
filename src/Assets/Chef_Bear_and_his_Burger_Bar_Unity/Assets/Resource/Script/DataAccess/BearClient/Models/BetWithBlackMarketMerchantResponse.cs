/*
 * Reply with the player's money and diamond balances after the call, both as longs.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class BetWithBlackMarketMerchantResponse : BearClientResponse
    {
        public BetWithBlackMarketMerchantResponse()
        {
        }
        public long Money { get; set; }
        public long Diamond { get; set; }
    }
}
