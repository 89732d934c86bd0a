/*
 * Returns recipe IDs as plain strings rather than RecipeData objects.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetMiniGameRecipeResponse : BearClientResponse
    {
        public GetMiniGameRecipeResponse()
        {
        }
        public List<string> RecipeIDs { get; set; }
    }
}
