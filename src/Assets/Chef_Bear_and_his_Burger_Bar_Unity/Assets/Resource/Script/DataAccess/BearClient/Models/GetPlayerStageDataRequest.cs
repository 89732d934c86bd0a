/*
 * Sends one Region string, so stage data is requested for one region at a time.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetPlayerStageDataRequest : BearClientRequest
    {
        public GetPlayerStageDataRequest()
        {
            Path = "/Authenticate/GetPlayerStageData";
        }
        public string Region { get; set; }
    }
}
