/*
 * Pairs an ingredient ID with its int price as a plain data holder.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class IngredientPriceData
    {
        public string IngredientID { get; set; }
        public int Price { get; set; }
    }
}
