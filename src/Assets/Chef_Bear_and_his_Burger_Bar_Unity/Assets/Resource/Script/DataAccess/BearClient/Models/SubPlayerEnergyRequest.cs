/*
 * Request subtracting an amount of energy given by the int SubEnergy.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class SubPlayerEnergyRequest : BearClientRequest
    {
        public SubPlayerEnergyRequest()
        {
            Path = "/Authenticate/SubPlayerEnergy";
        }
        public int SubEnergy { get; set; }
    }
}
