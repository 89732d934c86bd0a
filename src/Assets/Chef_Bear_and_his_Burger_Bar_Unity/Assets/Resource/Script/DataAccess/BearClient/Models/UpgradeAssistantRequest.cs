/*
 * Request upgrading one assistant chosen by its int ConfigAssistantExpID.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class UpgradeAssistantRequest : BearClientRequest
    {
        public UpgradeAssistantRequest()
        {
            Path = "/Authenticate/UpgradeAssistant";
        }
        public int ConfigAssistantExpID { get; set; }
    }
}
