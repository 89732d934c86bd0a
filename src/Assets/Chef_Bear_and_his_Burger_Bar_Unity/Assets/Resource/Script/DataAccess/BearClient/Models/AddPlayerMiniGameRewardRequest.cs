/*
 * Reports a mini-game result to /Authenticate/AddPlayerMiniGameReward: its ID, star count and
 * extra-bonus flag, plus ingredient IDs and string quantities in two lists.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class AddPlayerMiniGameRewardRequest : BearClientRequest
    {
        public AddPlayerMiniGameRewardRequest()
        {
            Path = "/Authenticate/AddPlayerMiniGameReward";
        }
        public string MiniGameID { get; set; }
        public int Star { get; set; }
        public bool ExtraBonus { get; set; }
        public List<string> AddIngredientIDs { get; set; }
        public List<string> AddQuantities { get; set; }
    }
}
