/*
 * Reply with the diamond balance, energy, the times-bought count and the diamond cost reported by
 * the server.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class BuyEnergyByDiamondResponse : BearClientResponse
    {
        public BuyEnergyByDiamondResponse() { }
        public long Diamond { get; set; }
        public int Energy { get; set; }
        public int BuyedTimes { get; set; }
        public int DiamondCost { get; set; }
    }
}
