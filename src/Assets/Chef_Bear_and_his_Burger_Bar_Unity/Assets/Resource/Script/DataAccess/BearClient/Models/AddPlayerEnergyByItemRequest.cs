/*
 * Posts one ItemID to /Authenticate/AddPlayerEnergyByItem as its only body field.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class AddPlayerEnergyByItemRequest : BearClientRequest
    {
        public AddPlayerEnergyByItemRequest()
        {
            Path = "/Authenticate/AddPlayerEnergyByItem";
        }
        public string ItemID { get; set; }
    }
}
