/*
 * Response with VIP meal level, amount, current and next-level effect, next-level and buy costs,
 * and long balances.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class UpgradeVIPMealResponse : BearClientResponse
    {
        public UpgradeVIPMealResponse()
        {
        }
        public int VIPMealLV { get; set; }
        public int VIPMealAmount { get; set; }
        public int Effect { get; set; }
        public int NextLVEffect { get; set; }
        public int NextLVCostD { get; set; }
        public int NextLVCostM { get; set; }
        /// <summary>
        /// Buy costs sit beside next-level costs; both come in D and M pairs.
        /// </summary>
        public int BuyCostD { get; set; }
        public int BuyCostM { get; set; }
        public bool IsHasNextLV { get; set; }
        public long Diamond { get; set; }
        public long Money { get; set; }
    }
}
