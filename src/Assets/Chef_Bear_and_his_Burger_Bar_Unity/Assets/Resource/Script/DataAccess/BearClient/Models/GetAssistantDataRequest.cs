/*
 * Carries no fields; the constructor points Path at GetAssistantData.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetAssistantDataRequest : BearClientRequest
    {
        public GetAssistantDataRequest()
        {
            Path = "/Authenticate/GetAssistantData";
        }
    }
}
