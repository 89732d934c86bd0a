/*
 * Diamond and Money are nullable ints, so either can be null; Headshot is a string.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetPlayerDataResponse : BearClientResponse
    {
        public GetPlayerDataResponse()
        {
        }
        public int? Diamond { get; set; }
        public int? Money { get; set; }
        public string Headshot { get; set; }
    }
}
