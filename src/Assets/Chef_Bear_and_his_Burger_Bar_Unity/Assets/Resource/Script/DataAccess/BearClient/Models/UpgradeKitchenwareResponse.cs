/*
 * Response with long Diamond and Money balances and the kitchenware as a KitchenwareData object.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class UpgradeKitchenwareResponse : BearClientResponse
    {
        public UpgradeKitchenwareResponse()
        {
        }
        public long Diamond { get; set; }
        public long Money { get; set; }
        public KitchenwareData Kitchenware { get; set; }
    }
}
