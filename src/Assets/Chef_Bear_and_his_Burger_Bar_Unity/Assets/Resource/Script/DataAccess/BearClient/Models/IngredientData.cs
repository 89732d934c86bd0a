/*
 * Pairs an ingredient ID with a quantity; SellPlayerIngredientResponse returns a list of these.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class IngredientData
    {
        public string IngredientID { get; set; }
        public int Qty { get; set; }
    }
}
