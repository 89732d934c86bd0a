/*
 * Reply with the count of ads watched and the player's energy after the call.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class AddPlayerEnergyByWatchADResponse : BearClientResponse
    {
        public AddPlayerEnergyByWatchADResponse()
        {
        }
        public int ADWatchedTimes { get; set; }
        public int Energy { get; set; }
    }
}
