/*
 * Empty response; callers get only what BearClientResponse itself carries.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class InputActivityInviteCodeResponse : BearClientResponse
    {
        public InputActivityInviteCodeResponse()
        {
        }
    }
}
