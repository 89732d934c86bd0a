/*
 * Request with no payload fields; the constructor fixes its Path.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetVIPMealRequest : BearClientRequest
    {
        public GetVIPMealRequest()
        {
            Path = "/Authenticate/GetVIPMeal";
        }
    }
}
