/*
 * A field-less request whose constructor sets Path to GetAllDecorationData.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetAllDecorationDataRequest : BearClientRequest
    {
        public GetAllDecorationDataRequest()
        {
            Path = "/Authenticate/GetAllDecorationData";
        }
    }
}
