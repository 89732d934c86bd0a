/*
 * Posts a product ID, content string, store ID and transaction ID to
 * /Authenticate/AddPlayerDiamond, all as set by the caller.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class AddPlayerDiamondRequest : BearClientRequest
    {
        public AddPlayerDiamondRequest()
        {
            Path = "/Authenticate/AddPlayerDiamond";
        }
        public string ProductID { get; set; }
        public string Content { get; set; }
        public int StoreID { get; set; }
        public string TransactionID { get; set; }
    }
}
