/*
 * Carries no fields; the constructor points Path at GetFriendData.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetFriendDataRequest : BearClientRequest
    {
        public GetFriendDataRequest()
        {
            Path = "/Authenticate/GetFriendData";
        }
    }
}
