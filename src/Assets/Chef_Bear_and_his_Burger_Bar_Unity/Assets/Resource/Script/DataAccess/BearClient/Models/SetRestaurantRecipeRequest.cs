/*
 * Request setting the restaurant's recipe by a RecipeID string; the constructor fixes Path.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class SetRestaurantRecipeRequest : BearClientRequest
    {
        public SetRestaurantRecipeRequest()
        {
            Path = "/Authenticate/SetRestaurantRecipe";
        }
        public string RecipeID { get; set; }
    }
}
