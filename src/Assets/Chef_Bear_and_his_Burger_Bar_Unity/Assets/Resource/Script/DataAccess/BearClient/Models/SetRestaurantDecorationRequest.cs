/*
 * Request saving restaurant decoration: three DecorationData slots, a modified RestaurantData and
 * an int watch count.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class SetRestaurantDecorationRequest : BearClientRequest
    {
        public SetRestaurantDecorationRequest()
        {
            Path = "/Authenticate/SetRestaurantDecoration";
        }
        public DecorationData Seat { get; set; }
        public DecorationData Floor { get; set; }
        public DecorationData CashRegister { get; set; }
        /// <summary>
        /// Carries the full RestaurantData, position dictionary included, not only the changed
        /// items.
        /// </summary>
        public RestaurantData ModifyRestaurant { get; set; }
        public int WatchTimes { get; set; }
    }
}
