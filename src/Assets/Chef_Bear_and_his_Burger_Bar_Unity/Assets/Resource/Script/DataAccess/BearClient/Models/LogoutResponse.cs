/*
 * Empty response class adding no fields to BearClientResponse.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class LogoutResponse : BearClientResponse
    {
        public LogoutResponse()
        {
        }
    }
}
