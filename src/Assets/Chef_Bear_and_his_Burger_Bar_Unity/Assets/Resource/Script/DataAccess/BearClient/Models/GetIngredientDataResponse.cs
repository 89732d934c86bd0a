/*
 * IngredientList here holds IngredientData; the price response uses the same name for
 * IngredientPriceData.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetIngredientDataResponse : BearClientResponse
    {
        public GetIngredientDataResponse()
        {
        }
        public List<IngredientData> IngredientList { get; set; }
    }
}
