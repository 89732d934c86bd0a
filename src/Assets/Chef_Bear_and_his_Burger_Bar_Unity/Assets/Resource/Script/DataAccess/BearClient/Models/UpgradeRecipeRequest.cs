/*
 * Request upgrading one recipe named by its RecipeID string.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class UpgradeRecipeRequest : BearClientRequest
    {
        public UpgradeRecipeRequest()
        {
            Path = "/Authenticate/UpgradeRecipe";
        }
        public string RecipeID { get; set; }
    }
}
