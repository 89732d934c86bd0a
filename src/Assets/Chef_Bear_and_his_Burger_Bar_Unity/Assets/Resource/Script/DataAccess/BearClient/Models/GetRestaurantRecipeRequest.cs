/*
 * Carries no fields; the constructor only sets Path to the GetRestaurantRecipe route.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetRestaurantRecipeRequest : BearClientRequest
    {
        public GetRestaurantRecipeRequest()
        {
            Path = "/Authenticate/GetRestaurantRecipe";
        }
    }
}
