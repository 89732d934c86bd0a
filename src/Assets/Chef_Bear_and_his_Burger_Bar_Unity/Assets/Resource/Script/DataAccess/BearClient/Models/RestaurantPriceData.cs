/*
 * Pairs a restaurant type string with its int price.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class RestaurantPriceData
    {
        public string RestaurantType { get; set; }
        public int Price { get; set; }
    }
}
