/*
 * IsRegistered is a nullable int, so it can be null as well as a number.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class DebugLoginResponse : BearClientResponse
    {
        public DebugLoginResponse()
        {
        }
        public int? IsRegistered { get; set; }
    }
}
