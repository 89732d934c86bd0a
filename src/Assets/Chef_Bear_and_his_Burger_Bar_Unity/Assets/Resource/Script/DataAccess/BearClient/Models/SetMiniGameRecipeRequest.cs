/*
 * Request setting the mini game's recipes as a list of recipe ID strings.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class SetMiniGameRecipeRequest : BearClientRequest
    {
        public SetMiniGameRecipeRequest()
        {
            Path = "/Authenticate/SetMiniGameRecipe";
        }
        public List<string> RecipeIDs { get; set; }
    }
}
