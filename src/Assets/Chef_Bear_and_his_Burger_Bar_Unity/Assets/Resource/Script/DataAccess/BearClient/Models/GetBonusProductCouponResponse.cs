/*
 * Declares no fields; any result comes through BearClientResponse.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetBonusProductCouponResponse : BearClientResponse
    {
        public GetBonusProductCouponResponse()
        {
        }
    }
}
