/*
 * Response with the tea's level, effect, name and next-level costs; UpgradeTeaResponse repeats
 * these fields and adds two balances.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetTeaResponse : BearClientResponse
    {
        public GetTeaResponse()
        {
        }
        public int TeaLV { get; set; }
        public int Effect { get; set; }
        public int NextLVCostD { get; set; }
        public int NextLVCostM { get; set; }
        public bool IsHasNextLV { get; set; }
        public string Name { get; set; }
    }
}
