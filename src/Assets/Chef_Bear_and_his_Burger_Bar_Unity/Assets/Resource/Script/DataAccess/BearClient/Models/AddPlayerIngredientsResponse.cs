/*
 * Reply with no fields beyond the base success flag and error message.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class AddPlayerIngredientsResponse : BearClientResponse
    {
        public AddPlayerIngredientsResponse() { }
    }
}
