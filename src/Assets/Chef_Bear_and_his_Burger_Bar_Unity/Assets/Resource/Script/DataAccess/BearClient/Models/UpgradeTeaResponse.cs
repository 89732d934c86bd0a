/*
 * Response repeating GetTeaResponse's tea fields plus Diamond and Money balances.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class UpgradeTeaResponse : BearClientResponse
    {
        public UpgradeTeaResponse()
        {
        }
        public int TeaLV { get; set; }
        public int Effect { get; set; }
        public int NextLVCostD { get; set; }
        public int NextLVCostM { get; set; }
        public bool IsHasNextLV { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Long, unlike the int cost fields, so balances beyond int range fit.
        /// </summary>
        public long Diamond { get; set; }
        public long Money { get; set; }
    }
}
