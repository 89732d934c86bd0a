/*
 * Posts table IDs, recipe IDs and quantities to /Authenticate/AddFoodToRestaurantTable as three
 * separate JSON arrays.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class AddFoodToRestaurantTableRequest : BearClientRequest
    {
        public AddFoodToRestaurantTableRequest()
        {
            Path = "/Authenticate/AddFoodToRestaurantTable";
        }
        public List<int> TableIDList { get; set; }
        public List<string> RecipeIDList { get; set; }
        public List<int> QtyList { get; set; }
    }
}
