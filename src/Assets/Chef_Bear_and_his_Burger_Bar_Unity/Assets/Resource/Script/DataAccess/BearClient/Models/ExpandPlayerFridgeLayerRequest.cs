/*
 * Has no body fields; the constructor only sets Path to ExpandPlayerFridgeLayer.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class ExpandPlayerFridgeLayerRequest : BearClientRequest
    {
        public ExpandPlayerFridgeLayerRequest()
        {
            Path = "/Authenticate/ExpandPlayerFridgeLayer";
        }
    }
}
