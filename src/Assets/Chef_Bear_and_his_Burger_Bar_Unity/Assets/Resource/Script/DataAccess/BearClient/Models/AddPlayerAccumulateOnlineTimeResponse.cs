/*
 * Reply carrying the player's accumulated online time total as a long.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class AddPlayerAccumulateOnlineTimeResponse : BearClientResponse
    {
        public AddPlayerAccumulateOnlineTimeResponse() { }
        public long AccumulateOnlineTime { get; set; }
    }
}
