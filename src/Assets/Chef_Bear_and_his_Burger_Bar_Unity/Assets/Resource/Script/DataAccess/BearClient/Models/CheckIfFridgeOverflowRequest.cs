/*
 * Carries no fields; the constructor points Path at CheckIfFridgeOverflow.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class CheckIfFridgeOverflowRequest : BearClientRequest
    {
        public CheckIfFridgeOverflowRequest()
        {
            Path = "/Authenticate/CheckIfFridgeOverflow";
        }
    }
}
