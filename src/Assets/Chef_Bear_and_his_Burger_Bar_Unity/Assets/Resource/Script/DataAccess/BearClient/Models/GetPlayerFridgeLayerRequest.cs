/*
 * A field-less request whose constructor sets Path to GetPlayerFridgeLayer.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetPlayerFridgeLayerRequest : BearClientRequest
    {
        public GetPlayerFridgeLayerRequest()
        {
            Path = "/Authenticate/GetPlayerFridgeLayer";
        }
    }
}
