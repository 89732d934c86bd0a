/*
 * Posts ingredient IDs and their quantities to /Authenticate/AddPlayerIngredients. The quantities
 * travel as strings in a separate list.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class AddPlayerIngredientsRequest : BearClientRequest
    {
        public AddPlayerIngredientsRequest()
        {
            Path = "/Authenticate/AddPlayerIngredients";
        }
        public List<string> AddIngredientIDs { get; set; }
        public List<string> AddQuantities { get; set; }
    }
}
