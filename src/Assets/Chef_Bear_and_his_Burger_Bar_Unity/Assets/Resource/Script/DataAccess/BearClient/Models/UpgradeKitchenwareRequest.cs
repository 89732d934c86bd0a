/*
 * Request upgrading one kitchenware item chosen by its int ConfigKitchenwareID.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class UpgradeKitchenwareRequest : BearClientRequest
    {
        public UpgradeKitchenwareRequest()
        {
            Path = "/Authenticate/UpgradeKitchenware";
        }
        public int ConfigKitchenwareID { get; set; }
    }
}
