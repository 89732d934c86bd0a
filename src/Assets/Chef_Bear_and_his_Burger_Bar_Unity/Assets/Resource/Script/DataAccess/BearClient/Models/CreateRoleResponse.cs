/*
 * Returns the nickname together with an integer HashTag, the pair FriendData also carries.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class CreateRoleResponse : BearClientResponse
    {
        public CreateRoleResponse()
        {
        }
        public string Nickname { get; set; }
        public int HashTag { get; set; }
    }
}
