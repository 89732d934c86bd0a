/*
 * Returns the fridge state: slots used, an overflow flag, the current layer count and the next
 * layer's cost.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class CheckIfFridgeOverflowResponse : BearClientResponse
    {
        public CheckIfFridgeOverflowResponse()
        {
        }
        public int UsedSlot { get; set; }
        public bool IsOverflow { get; set; }
        public int FridgeLayer { get; set; }
        public int NextLayerCost { get; set; }
    }
}
