/*
 * Returns the player's recipes as a list of RecipeData.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetRecipeDataResponse : BearClientResponse
    {
        public GetRecipeDataResponse()
        {
        }
        public List<RecipeData> RecipeList { get; set; }
    }
}
