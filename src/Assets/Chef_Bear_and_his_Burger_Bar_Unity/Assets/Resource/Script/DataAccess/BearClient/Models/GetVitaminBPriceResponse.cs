/*
 * Response with the VitaminB price split into two int fields, PriceD and PriceM.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetVitaminBPriceResponse : BearClientResponse
    {
        public GetVitaminBPriceResponse()
        {
        }
        public int PriceD { get; set; }
        public int PriceM { get; set; }
    }
}
