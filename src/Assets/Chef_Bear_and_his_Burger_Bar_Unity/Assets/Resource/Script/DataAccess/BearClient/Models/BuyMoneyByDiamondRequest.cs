/*
 * Posts WantBuyTimes, the only body field, to /Authenticate/BuyMoneyByDiamond.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class BuyMoneyByDiamondRequest : BearClientRequest
    {
        public BuyMoneyByDiamondRequest()
        {
            Path = "/Authenticate/BuyMoneyByDiamond";
        }
        //一次性買多次~
        public int WantBuyTimes { get; set; }
    }
}
