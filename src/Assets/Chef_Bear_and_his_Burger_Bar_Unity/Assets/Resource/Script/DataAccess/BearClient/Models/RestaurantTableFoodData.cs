/*
 * Food on one table: a recipe ID, its quantity and a SellOutTime DateTime.
 */
using System;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class RestaurantTableFoodData
    {
        public int TableID { get; set; }
        public string RecipeID { get; set; }
        public int Qty { get; set; }
        public DateTime SellOutTime { get; set; }
    }
}
