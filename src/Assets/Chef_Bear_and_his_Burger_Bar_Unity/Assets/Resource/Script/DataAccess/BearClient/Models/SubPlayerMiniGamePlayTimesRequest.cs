/*
 * Request reducing play times for the mini game named by the MiniGameID string.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class SubPlayerMiniGamePlayTimesRequest : BearClientRequest
    {
        public SubPlayerMiniGamePlayTimesRequest()
        {
            Path = "/Authenticate/SubPlayerMiniGamePlayTimes";
        }
        public string MiniGameID { get; set; }
    }
}
