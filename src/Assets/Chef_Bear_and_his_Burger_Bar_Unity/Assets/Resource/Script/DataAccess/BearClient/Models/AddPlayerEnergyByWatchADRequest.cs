/*
 * Has no body fields, so only the path /Authenticate/AddPlayerEnergyByWatchAD is set and the JSON
 * body is empty.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class AddPlayerEnergyByWatchADRequest : BearClientRequest
    {
        public AddPlayerEnergyByWatchADRequest()
        {
            Path = "/Authenticate/AddPlayerEnergyByWatchAD";
        }
    }
}
