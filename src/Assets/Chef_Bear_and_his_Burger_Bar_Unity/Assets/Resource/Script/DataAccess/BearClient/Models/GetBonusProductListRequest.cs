/*
 * A field-less request whose constructor sets Path to GetBonusProductList.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetBonusProductListRequest : BearClientRequest
    {
        public GetBonusProductListRequest()
        {
            Path = "/Authenticate/GetBonusProductList";
        }
    }
}
