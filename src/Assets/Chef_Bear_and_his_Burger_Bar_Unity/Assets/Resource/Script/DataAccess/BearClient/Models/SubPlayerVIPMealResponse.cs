/*
 * Response with the VIP meal level and amount as two ints.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class SubPlayerVIPMealResponse : BearClientResponse
    {
        public SubPlayerVIPMealResponse()
        {
        }
        public int VIPMealLV { get; set; }
        public int VIPMealAmount { get; set; }
    }
}
