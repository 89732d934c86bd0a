/*
 * One product in the bonus product list, pairing a bonus cost with a real price, the remaining
 * quantity and an exchange deadline.
 */
using System;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class BonusProductData
    {
        public int BonusActivityID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int RealPrice { get; set; }
        public int RemainQty { get; set; }
        public int BonusCost { get; set; }
        public DateTime ExchangeEndTime { get; set; }
        public string Picture { get; set; }
    }
}
