/*
 * Posts a list of third-party IDs to /Authenticate/AddFriendByFB as its only body field.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class AddFriendByFBRequest : BearClientRequest
    {
        public AddFriendByFBRequest()
        {
            Path = "/Authenticate/AddFriendByFB";
        }
        public List<string> ThirdpartyIDList { get; set; }
    }
}
