/*
 * Request selecting one restaurant by its int index; the constructor fixes Path.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetRestaurantUpgradeInfoRequest : BearClientRequest
    {
        public GetRestaurantUpgradeInfoRequest()
        {
            Path = "/Authenticate/GetRestaurantUpgradeInfo";
        }
        /// <summary>
        /// Defaults to 0 if never assigned, so a forgotten assignment still carries index 0.
        /// </summary>
        public int RestaurantIndex { get; set; }
    }
}
