/*
 * Response listing food on restaurant tables, one RestaurantTableFoodData per entry.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetRestaurantTableFoodResponse : BearClientResponse
    {
        public GetRestaurantTableFoodResponse()
        {
        }
        /// <summary>
        /// Not initialized here, so it stays null unless assigned.
        /// </summary>
        public List<RestaurantTableFoodData> RestaurantTableFoodList { get; set; }
    }
}
