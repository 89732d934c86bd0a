/*
 * Login request carrying a Google provider token in the lowercase-named providerToken property.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GoogleLoginRequest : BearClientRequest
    {
        public GoogleLoginRequest()
        {
            Path = "/Authenticate/GoogleLogin";
        }
        public string providerToken { get; set; }
    }
}
