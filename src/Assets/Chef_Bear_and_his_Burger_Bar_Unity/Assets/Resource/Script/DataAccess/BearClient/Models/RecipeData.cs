/*
 * Describes one recipe's level, costs, current and next-level price, and sell time.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    /// <summary>
    /// A struct: reading UpgradeRecipeResponse.Recipe yields a copy, so changes must be written
    /// back through the property.
    /// </summary>
    public struct RecipeData
    {
        public string RecipeID { get; set; }
        public string Name { get; set; }
        public int LV { get; set; }
        public int MaxLV { get; set; }
        public int NextLVCostD { get; set; }
        public int NextLVCostM { get; set; }
        public bool IsHasNextLV { get; set; }
        public int Price { get; set; }
        public int NextLVPrice { get; set; }
        public int SellTime { get; set; }
    }
}
