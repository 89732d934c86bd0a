/*
 * Payload-free request; the constructor-set Path is its only content.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class UpdatePlayerEnergyRequest : BearClientRequest
    {
        public UpdatePlayerEnergyRequest()
        {
            Path = "/Authenticate/UpdatePlayerEnergy";
        }
    }
}
