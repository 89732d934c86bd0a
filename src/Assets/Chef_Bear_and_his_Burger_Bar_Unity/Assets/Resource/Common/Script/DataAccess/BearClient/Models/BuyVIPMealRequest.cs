/*
 * Posts the chosen currency, VIPMealPayType, to /Authenticate/BuyVIPMeal.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class BuyVIPMealRequest : BearClientRequest
    {
        public BuyVIPMealRequest()
        {
            Path = "/Authenticate/BuyVIPMeal";
        }

        public int VIPMealPayType { get; set; }//支付幣別類型(0=金幣 1=神殿幣)
    }
}
