/*
 * Returns the player's bonus as a single integer.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetPlayerBonusResponse : BearClientResponse
    {
        public GetPlayerBonusResponse()
        {
        }
        public int Bonus { get; set; }
    }
}
