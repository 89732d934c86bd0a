/*
 * Sends a Facebook access token; the property is named in lower camel case, unlike other request
 * fields.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class FacebookLoginRequest : BearClientRequest
    {
        public FacebookLoginRequest()
        {
            Path = "/Authenticate/FacebookLogin";
        }
        public string accessToken { get; set; }
    }
}
