/*
 * Request binding a temporary account, given by Guid, to Google with a provider token string.
 */
using System;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class TempAccountBindGoogleRequest : BearClientRequest
    {
        public TempAccountBindGoogleRequest()
        {
            Path = "/Authenticate/TempAccountBindGoogle";
        }
        public Guid TempAccountMemberID { get; set; }
        public string providerToken { get; set; }
    }
}
