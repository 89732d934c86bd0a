/*
 * A field-less request whose constructor sets Path to CheckHotAirBalloonPrize.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class CheckHotAirBalloonPrizeRequest : BearClientRequest
    {
        public CheckHotAirBalloonPrizeRequest()
        {
            Path = "/Authenticate/CheckHotAirBalloonPrize";
        }
    }
}
