/*
 * Returns the player's coupons as a list of BonusCouponData.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetPlayerBonusCouponDataResponse : BearClientResponse
    {
        public GetPlayerBonusCouponDataResponse()
        {
        }
        public List<BonusCouponData> CouponDataList { get; set; }
    }
}
