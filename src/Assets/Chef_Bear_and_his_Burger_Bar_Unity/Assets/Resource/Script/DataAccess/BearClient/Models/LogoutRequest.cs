/*
 * Payload-free logout request whose only content is the constructor-set Path.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class LogoutRequest : BearClientRequest
    {
        public LogoutRequest()
        {
            Path = "/Authenticate/Logout";
        }
    }
}
