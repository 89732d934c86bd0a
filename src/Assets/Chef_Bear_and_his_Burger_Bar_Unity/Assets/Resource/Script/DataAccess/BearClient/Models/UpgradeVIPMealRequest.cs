/*
 * Request upgrading the VIP meal; UpgradePayType is a bare int with no named values here.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class UpgradeVIPMealRequest : BearClientRequest
    {
        public UpgradeVIPMealRequest()
        {
            Path = "/Authenticate/UpgradeVIPMeal";
        }
        public int UpgradePayType { get; set; }
    }
}
