/*
 * One reward: a category string, an item ID and a quantity.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class RewardData
    {
        public string RewardCategory { get; set; }
        public string ItemID { get; set; }
        public int Qty { get; set; }
    }
}
