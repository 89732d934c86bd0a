/*
 * Has no body fields, so only the path /Authenticate/BuyEnergyByDiamond is set.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class BuyEnergyByDiamondRequest : BearClientRequest
    {
        public BuyEnergyByDiamondRequest()
        {
            Path = "/Authenticate/BuyEnergyByDiamond";
        }
    }
}
