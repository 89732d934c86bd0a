/*
 * Response carrying one restaurant recipe ID string on top of the BearClientResponse fields.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetRestaurantRecipeResponse : BearClientResponse
    {
        public GetRestaurantRecipeResponse()
        {
        }
        public string RestaurantRecipeID { get; set; }
    }
}
