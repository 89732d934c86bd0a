/*
 * Parameterless request; only its constructor-fixed Path sets it apart.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetTeaRequest : BearClientRequest
    {
        public GetTeaRequest()
        {
            Path = "/Authenticate/GetTea";
        }
    }
}
