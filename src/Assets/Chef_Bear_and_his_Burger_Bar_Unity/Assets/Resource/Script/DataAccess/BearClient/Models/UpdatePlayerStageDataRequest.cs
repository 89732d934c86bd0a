/*
 * Request reporting one stage result: region, stage, stars, income, card effect, customer flags
 * and counts, and foods made per recipe.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class UpdatePlayerStageDataRequest : BearClientRequest
    {
        public UpdatePlayerStageDataRequest()
        {
            Path = "/Authenticate/UpdatePlayerStageData";
        }
        public string Region { get; set; }
        public int Stage { get; set; }
        public int Star { get; set; }
        public int Income { get; set; }
        public int CardEffect { get; set; }
        public bool IsLostCustomer { get; set; }
        public int ServeTeaCount { get; set; }
        public int GetTipCount { get; set; }
        /// <summary>
        /// Three independent counters, one per time limit, each set on its own.
        /// </summary>
        public int ServeCustomerIn30Sec { get; set; }
        public int ServeCustomerIn45Sec { get; set; }
        public int ServeCustomerIn55Sec { get; set; }
        public List<string> RecipeIDList { get; set; }
        /// <summary>
        /// Parallel to RecipeIDList by index: [r1, r2] with [4, 0] gives 4 for r1 and 0 for r2.
        /// </summary>
        public List<int> MakeFoodCountList { get; set; }
    }
}
