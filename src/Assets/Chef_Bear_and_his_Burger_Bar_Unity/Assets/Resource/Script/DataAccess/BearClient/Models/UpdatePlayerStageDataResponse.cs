/*
 * Response with assistant experience and a new recipe's ID and name, which stay null when unset.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class UpdatePlayerStageDataResponse : BearClientResponse
    {
        public UpdatePlayerStageDataResponse()
        {
        }
        public int AssistantExp { get; set; }
        public string NewRecipeID { get; set; }
        public string NewRecipeName { get; set; }
    }
}
