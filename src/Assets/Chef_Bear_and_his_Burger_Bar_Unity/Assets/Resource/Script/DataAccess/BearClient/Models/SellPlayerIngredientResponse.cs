/*
 * Response returning ingredient ID and quantity pairs after a sale as an IngredientData list.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class SellPlayerIngredientResponse : BearClientResponse
    {
        public SellPlayerIngredientResponse()
        {
        }
        public List<IngredientData> IngredientList { get; set; }
    }
}
