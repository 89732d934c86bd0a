/*
 * Request subtracting ingredients, described by two lists.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class SubPlayerIngredientsRequest : BearClientRequest
    {
        public SubPlayerIngredientsRequest()
        {
            Path = "/Authenticate/SubPlayerIngredients";
        }
        public List<string> DemandIngredientIDs { get; set; }
        /// <summary>
        /// One quantity per DemandIngredientIDs entry at the same index, e.g. [x, y] with [2, 5].
        /// </summary>
        public List<int> DemandQuantities { get; set; }
    }
}
