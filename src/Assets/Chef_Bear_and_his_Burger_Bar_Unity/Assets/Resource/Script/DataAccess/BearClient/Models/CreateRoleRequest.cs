/*
 * Sends an integer assistant ID, a nickname and a string-keyed map of ingredient quantities to
 * CreateRole.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class CreateRoleRequest : BearClientRequest
    {
        public CreateRoleRequest()
        {
            Path = "/Authenticate/CreateRole";
        }
        /// <summary>
        /// This is an int, while AssistantData holds AssistantID as a string.
        /// </summary>
        public int AssistantID { get; set; }
        public string PlayerNickname { get; set; }
        public Dictionary<string, int> Dic_IngredientQty { get; set; }
    }
}
