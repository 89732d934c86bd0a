/*
 * Payload-free request for the VitaminB price; the constructor sets Path.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetVitaminBPriceRequest : BearClientRequest
    {
        public GetVitaminBPriceRequest()
        {
            Path = "/Authenticate/GetVitaminBPrice";
        }
    }
}
