/*
 * Request logging in a temporary account with Email and Pwd strings, the same pair
 * LocalBearClientLoginData holds.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class TempAccountLoginRequest : BearClientRequest
    {
        public TempAccountLoginRequest()
        {
            Path = "/Authenticate/TempAccountLogin";
        }
        public string Email { get; set; }
        public string Pwd { get; set; }
    }
}
