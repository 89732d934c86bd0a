/*
 * A field-less request whose constructor sets Path to GetPlayerBonusCouponData.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetPlayerBonusCouponDataRequest : BearClientRequest
    {
        public GetPlayerBonusCouponDataRequest()
        {
            Path = "/Authenticate/GetPlayerBonusCouponData";
        }
    }
}
