/*
 * Holds shared static state for game logging, stage settings and scene references, plus plain data
 * classes for account and game log records and the log server's reply. GameLog keeps three
 * endpoint strings and running counters, and its two sets collect guest categories and new dishes
 * by name. GameSetting, GameTimer and Background are static holders that any script can read or
 * assign.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Assets.Resource.Cooking
{
    /// <summary>
    /// An empty component with no fields or methods.
    /// </summary>
    public class CookingModel : MonoBehaviour
    {
    }

    public static class GameLog
    {
        public static string GameLogURI = "http://gamelog.example:9000/GameLog";

        public static string GameLogUpsertURI = "http://gamelog.example:9000/GameLog/Upsert";

        public static string AccountLogURI = "http://gamelog.example:9000/AccountLog";

        public static int BombardCount { get; set; }

        public static int BeelzebubCount { get; set; }

        public static int MakingFriedRiceCount { get; set; }

        public static int ServiceGuestCount { get; set; }

        /// <summary>
        /// Being sets, these keep each guest category or dish name once, however many times it is
        /// added.
        /// </summary>
        public static HashSet<string> GuestCategoryList = new HashSet<string>();

        public static HashSet<string> NewDishesList = new HashSet<string>();
    }

    /// <summary>
    /// Lists each guest category and new dish name for one account.
    /// </summary>
    public class AccountLogModel
    {
        public string Account { get; set; }

        public List<string> GuestCategory { get; set; }

        public List<string> NewDishes { get; set; }
    }

    /// <summary>
    /// Pairs an account with a trophy-cup value for the upsert endpoint.
    /// </summary>
    public class GameLogUpsertTrophyCup
    {
        public string Account { get; set; }

        public int TrophyCup { get; set; }
    }

    /// <summary>
    /// One account's totals, each held as an int.
    /// </summary>
    public class GameLogModel
    {
        public string Account { get; set; }

        public int TimetoShop { get; set; }

        public int LoginDay { get; set; }

        public int GetMoney { get; set; }

        public int ServiceGuest { get; set; }

        public int GuestCategory { get; set; }

        public int MakingFriedRice { get; set; }

        public int NewDishes { get; set; }

        public int CollectingIngredients { get; set; }

        public int BuyTools { get; set; }

        public int BuyProps { get; set; }

        public int Battle { get; set; }

        public int BattleVictory { get; set; }

        public int Beelzebub { get; set; }

        public int Bombard { get; set; }

        public int RecommendFriend { get; set; }

        public int GemPrice { get; set; }

        public int LevelProgress { get; set; }

        public int LevelA { get; set; }

        public int LevelS { get; set; }

        public int TrophyCup { get; set; }

    }

    public class GameLogReturnMessage
    {
        public bool Success { get; set; }

        /// <summary>
        /// Starts as an empty list, so reading it before it is filled gives no entries rather than
        /// null.
        /// </summary>
        public List<Message> Message = new List<Message>();
    }

    /// <summary>
    /// Has the same fields as GameLogModel, so each returned record matches the shape of a sent
    /// one.
    /// </summary>
    public class Message
    {
        public string Account { get; set; }

        public int TimetoShop { get; set; }

        public int LoginDay { get; set; }

        public int GetMoney { get; set; }

        public int ServiceGuest { get; set; }

        public int GuestCategory { get; set; }

        public int MakingFriedRice { get; set; }

        public int NewDishes { get; set; }

        public int CollectingIngredients { get; set; }

        public int BuyTools { get; set; }

        public int BuyProps { get; set; }

        public int Battle { get; set; }

        public int BattleVictory { get; set; }

        public int Beelzebub { get; set; }

        public int Bombard { get; set; }

        public int RecommendFriend { get; set; }

        public int GemPrice { get; set; }

        public int LevelProgress { get; set; }

        public int LevelA { get; set; }

        public int LevelS { get; set; }

        public int TrophyCup { get; set; }
    }

    public static class GameSetting
    {
        public static bool Win { get; set; }

        public static bool Beelzebub { get; set; }

        public static int BeelzebubMealCount { get; set; }

        public static int BeelzebubFeelgoodCount { get; set; }

        /// <summary>
        /// Maps a string key to a count.
        /// </summary>
        public static Dictionary<string, int> BeelzebubInfoList = new Dictionary<string,int>();

        public static List<string> BeelzebubAppearList = new List<string>();
    }

    public static class GameTimer
    {
        /// <summary>
        /// Static GameObject slots that scene scripts assign and read.
        /// </summary>
        public static GameObject Value { get; set; }

        public static GameObject TimeisUp { get; set; }
    }

    public static class Background
    {
        public static GameObject Sky { get; set; }

        public static GameObject Cloud { get; set; }

        public static List<GameObject> Firework = new List<GameObject>();
    }
}
