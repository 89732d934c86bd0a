/*
 * Returns the player's restaurant: single DecorationData values for seat, floor and cash register,
 * integer seat, money-limit and recipe counts, the restaurant list, and the unused outer and inner
 * decorations.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetMyRestaurantDataResponse : BearClientResponse
    {
        public GetMyRestaurantDataResponse()
        {
        }
        public DecorationData Seat { get; set; }
        public DecorationData Floor { get; set; }
        public DecorationData CashRegister { get; set; }
        public int SeatCount { get; set; }
        public int MoneySaveLimit { get; set; }
        public int RecipeCount { get; set; }
        /// <summary>
        /// Holds RestaurantData, the base type that FriendRestaurantData extends.
        /// </summary>
        public List<RestaurantData> Restaurants { get; set; }
        public List<DecorationData> UnusedOuterDecorations { get; set; }
        public List<DecorationData> UnusedInnerDecorations { get; set; }
    }
}
