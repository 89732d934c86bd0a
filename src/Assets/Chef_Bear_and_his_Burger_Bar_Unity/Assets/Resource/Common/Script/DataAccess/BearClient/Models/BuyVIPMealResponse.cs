/*
 * Server reply to a VIP meal purchase: the new level and effect, costs in both currencies for this
 * and the next level, the level cap, whether a next level exists, and the player's resulting
 * balances.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class BuyVIPMealResponse : BearClientResponse
    {
        public BuyVIPMealResponse()
        {
        }
        public int VIPMealLV { get; set; }//現在的館別等級
        public int Effect { get; set; }//效果(增加百分比...等等)
        public int BuyCostM { get; set; }//升級現在館別需求金幣
        public int BuyCostD { get; set; }//升級現在館別需求神殿幣
        public int NextLVCostM { get; set; }//解鎖下一個館別需求金幣
        public int NextLVCostD { get; set; }//解鎖下一個館別需求神殿幣
        public int VIPMealAmount { get; set; }//館別最高上限
        public bool IsHasNextLV { get; set; }//是否有下一個等級?
        public long Money { get; set; }//玩家持有金幣
        public long Diamond { get; set; }//玩家持有神殿幣
    }
}
