/*
 * A field-less request whose constructor sets Path to GetMiniGameRecipe.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetMiniGameRecipeRequest : BearClientRequest
    {
        public GetMiniGameRecipeRequest()
        {
            Path = "/Authenticate/GetMiniGameRecipe";
        }
    }
}
