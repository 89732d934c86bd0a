/*
 * Carries no fields beyond the GetActivityFriendList route the constructor sets.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetActivityFriendListRequest : BearClientRequest
    {
        public GetActivityFriendListRequest()
        {
            Path = "/Authenticate/GetActivityFriendList";
        }
    }
}
