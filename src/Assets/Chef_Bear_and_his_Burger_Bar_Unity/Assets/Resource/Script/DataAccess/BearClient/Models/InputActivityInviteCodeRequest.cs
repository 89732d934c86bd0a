/*
 * Request submitting an activity invite code as a string; the constructor fixes Path.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class InputActivityInviteCodeRequest : BearClientRequest
    {
        public InputActivityInviteCodeRequest()
        {
            Path = "/Authenticate/InputActivityInviteCode";
        }
        public string InviteCode { get; set; }
    }
}
