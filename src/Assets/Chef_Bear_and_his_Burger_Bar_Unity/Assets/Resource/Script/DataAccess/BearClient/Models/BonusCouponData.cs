/*
 * One coupon from the player's coupon data response, with its redeem code and an exchange
 * deadline.
 */
using System;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class BonusCouponData
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public DateTime ExchangeEndTime { get; set; }
        public string Picture { get; set; }
        public string RedeemCode { get; set; }
    }
}
