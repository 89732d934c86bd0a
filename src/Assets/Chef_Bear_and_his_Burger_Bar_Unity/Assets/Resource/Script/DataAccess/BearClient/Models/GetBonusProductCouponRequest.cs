/*
 * Sends one integer ProductID to the GetBonusProductCoupon route.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetBonusProductCouponRequest : BearClientRequest
    {
        public GetBonusProductCouponRequest()
        {
            Path = "/Authenticate/GetBonusProductCoupon";
        }
        public int ProductID { get; set; }
    }
}
