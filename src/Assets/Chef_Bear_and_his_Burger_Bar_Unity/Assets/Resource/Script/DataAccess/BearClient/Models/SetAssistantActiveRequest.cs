/*
 * Request activating one assistant chosen by its int ConfigAssistantExpID; the constructor fixes
 * Path.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class SetAssistantActiveRequest : BearClientRequest
    {
        public SetAssistantActiveRequest()
        {
            Path = "/Authenticate/SetAssistantActive";
        }
        public int ConfigAssistantExpID { get; set; }
    }
}
