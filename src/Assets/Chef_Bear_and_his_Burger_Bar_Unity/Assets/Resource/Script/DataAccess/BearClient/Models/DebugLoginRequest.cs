/*
 * Sends only a third-party ID string to the DebugLogin route.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class DebugLoginRequest : BearClientRequest
    {
        public DebugLoginRequest()
        {
            Path = "/Authenticate/DebugLogin";
        }
        public string ThirdpartyID { get; set; }
    }
}
