/*
 * Describes one piece of kitchenware: level and max level, next-level costs, a next-level flag,
 * and current versus next-level values of three stats.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class KitchenwareData
    {
        public int ConfigKitchenwareID { get; set; }
        public string Type { get; set; }
        public string Name { get; set; }
        public int LV { get; set; }
        public int MaxLV { get; set; }
        public int NextLVCostD { get; set; }
        public int NextLVCostM { get; set; }
        public bool IsHasNextLV { get; set; }
        public int SubCount { get; set; }
        public int NextLVSubCount { get; set; }
        /// <summary>
        /// A float, unlike the int count and fix fields, so fractional times are kept.
        /// </summary>
        public float SubTime { get; set; }
        public float NextLVSubTime { get; set; }
        public int SubFix { get; set; }
        public int NextLVSubFix { get; set; }
    }
}
