/*
 * Carries no fields; the constructor sets Path to the GetPlayerMiniGamePlayTimes route.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetPlayerMiniGamePlayTimesRequest : BearClientRequest
    {
        public GetPlayerMiniGamePlayTimesRequest()
        {
            Path = "/Authenticate/GetPlayerMiniGamePlayTimes";
        }
    }
}
