/*
 * A field-less request whose constructor sets Path to GetIngredientData.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetIngredientDataRequest : BearClientRequest
    {
        public GetIngredientDataRequest()
        {
            Path = "/Authenticate/GetIngredientData";
        }
    }
}
