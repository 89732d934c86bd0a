/*
 * Request selling ingredients, described by two lists.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class SellPlayerIngredientRequest : BearClientRequest
    {
        public SellPlayerIngredientRequest()
        {
            Path = "/Authenticate/SellPlayerIngredient";
        }
        public List<string> SellIngredientIDList { get; set; }
        /// <summary>
        /// Holds one quantity per entry of SellIngredientIDList at the same index, e.g. IDs [a, b]
        /// with [3, 1]; both lists need equal length.
        /// </summary>
        public List<int> SellQtyList { get; set; }
    }
}
