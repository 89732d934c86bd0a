/*
 * The numeric fields are nullable ints, so a reply that omits one or sends null leaves it null.
 * Headshot is a plain string.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class AddPlayerDiamondResponse : BearClientResponse
    {
        public AddPlayerDiamondResponse()
        {
        }
        public int? Money { get; set; }
        public int? Diamond { get; set; }
        public int? Bonus { get; set; }
        public int? Energy { get; set; }
        public int? MiniGameEnergy { get; set; }
        public string Headshot { get; set; }
    }
}
