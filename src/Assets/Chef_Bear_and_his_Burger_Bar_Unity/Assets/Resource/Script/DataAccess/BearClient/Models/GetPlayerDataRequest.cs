/*
 * Carries no fields; the constructor points Path at GetPlayerData.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetPlayerDataRequest : BearClientRequest
    {
        public GetPlayerDataRequest()
        {
            Path = "/Authenticate/GetPlayerData";
        }
    }
}
