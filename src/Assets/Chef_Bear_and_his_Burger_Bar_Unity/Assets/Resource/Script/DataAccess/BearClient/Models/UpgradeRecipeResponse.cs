/*
 * Response with long Diamond and Money and the recipe as a RecipeData struct, copied on each read.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class UpgradeRecipeResponse : BearClientResponse
    {
        public UpgradeRecipeResponse()
        {
        }
        public long Diamond { get; set; }
        public long Money { get; set; }
        public RecipeData Recipe { get; set; }
    }
}
