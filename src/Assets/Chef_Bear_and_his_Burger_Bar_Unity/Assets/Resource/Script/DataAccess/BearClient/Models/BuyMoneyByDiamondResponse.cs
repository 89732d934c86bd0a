/*
 * Reply with both balances, the total money gained, the times-bought count, and the diamond cost
 * for a single buy and for ten.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class BuyMoneyByDiamondResponse : BearClientResponse
    {
        public BuyMoneyByDiamondResponse() { }
        public long Diamond { get; set; }
        public long Money { get; set; }
        public int TotalGetMoney { get; set; }
        public int BuyedTimes { get; set; }
        public int DiamondCost { get; set; }
        public int TenTimesDiamondCost { get; set; }
    }
}
