/*
 * Request upgrading tea; UpgradePayType is a bare int with no named values here.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class UpgradeTeaRequest : BearClientRequest
    {
        public UpgradeTeaRequest()
        {
            Path = "/Authenticate/UpgradeTea";
        }
        public int UpgradePayType { get; set; }
    }
}
