/*
 * Returns the layer count and next layer cost, the same pair the fridge-layer and overflow
 * responses return.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class ExpandPlayerFridgeLayerResponse : BearClientResponse
    {
        public ExpandPlayerFridgeLayerResponse()
        {
        }
        public int NextLayerCost { get; set; }
        public int FridgeLayer { get; set; }
    }
}
