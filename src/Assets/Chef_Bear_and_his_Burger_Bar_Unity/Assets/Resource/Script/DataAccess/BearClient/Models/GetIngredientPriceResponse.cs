/*
 * IngredientList here holds IngredientPriceData, not the IngredientData of the ingredient data
 * response.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetIngredientPriceResponse : BearClientResponse
    {
        public GetIngredientPriceResponse()
        {
        }
        public List<IngredientPriceData> IngredientList { get; set; }
    }
}
