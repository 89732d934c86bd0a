/*
 * Carries no fields; the constructor points Path at GetRecipeData.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetRecipeDataRequest : BearClientRequest
    {
        public GetRecipeDataRequest()
        {
            Path = "/Authenticate/GetRecipeData";
        }
    }
}
