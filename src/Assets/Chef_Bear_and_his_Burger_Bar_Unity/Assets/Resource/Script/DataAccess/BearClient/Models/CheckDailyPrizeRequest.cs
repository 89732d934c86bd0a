/*
 * Carries no fields; the constructor points Path at CheckDailyPrize.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class CheckDailyPrizeRequest : BearClientRequest
    {
        public CheckDailyPrizeRequest()
        {
            Path = "/Authenticate/CheckDailyPrize";
        }
    }
}
