/*
 * One reward row: an activity ID, an item ID and its quantity.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class MonthlyActivityRewardData
    {
        public int ActivityID { get; set; }
        public string ItemID { get; set; }
        public int Qty { get; set; }
    }
}
