/*
 * Reply with the item's remaining quantity and the player's energy after the call.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class AddPlayerEnergyByItemResponse : BearClientResponse
    {
        public AddPlayerEnergyByItemResponse()
        {
        }
        public int RemainQty { get; set; }
        public int Energy { get; set; }
    }
}
