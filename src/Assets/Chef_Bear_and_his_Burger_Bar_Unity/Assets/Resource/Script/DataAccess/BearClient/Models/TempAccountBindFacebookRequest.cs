/*
 * Request binding a temporary account, named by Guid, to Facebook with an access token string.
 */
using System;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class TempAccountBindFacebookRequest : BearClientRequest
    {
        public TempAccountBindFacebookRequest()
        {
            Path = "/Authenticate/TempAccountBindFacebook";
        }
        public Guid TempAccountMemberID { get; set; }
        public string accessToken { get; set; }
    }
}
