/*
 * Carries no fields; the constructor points Path at GetIngredientPrice.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetIngredientPriceRequest : BearClientRequest
    {
        public GetIngredientPriceRequest()
        {
            Path = "/Authenticate/GetIngredientPrice";
        }
    }
}
