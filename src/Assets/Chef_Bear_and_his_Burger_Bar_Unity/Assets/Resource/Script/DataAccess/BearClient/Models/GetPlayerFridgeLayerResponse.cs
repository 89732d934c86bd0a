/*
 * Returns the current layer count and the cost of the next layer.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetPlayerFridgeLayerResponse : BearClientResponse
    {
        public GetPlayerFridgeLayerResponse()
        {
        }
        public int FridgeLayer { get; set; }
        public int NextLayerCost { get; set; }
    }
}
