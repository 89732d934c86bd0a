/*
 * Returns the restaurant prices as a list of RestaurantPriceData.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetRestaurantPriceResponse : BearClientResponse
    {
        public GetRestaurantPriceResponse()
        {
        }
        public List<RestaurantPriceData> RestaurantPriceList { get; set; }
    }
}
