/*
 * A flat set of integer counts for the player, returned as ConditionData by the
 * achievement-condition response. It holds no logic, validation or relation between fields, so
 * each count is read on its own.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class AchievementConditionData
    {
        /// <summary>
        /// Each counter starts at 0 on a newly constructed instance.
        /// </summary>
        public int ADWatchedTimesRepeat { get; set; }
        public int AssistantLVUpTimes { get; set; }
        public int DecorationBuyTimes { get; set; }
        public int FriendCount { get; set; }
        public int KitchenwareLVUpTimes { get; set; }
        public int MakeFoodCount { get; set; }
        public int MakeFoodCountRepeat { get; set; }
        public int PassWithoutLostCustomerTimes { get; set; }
        public int PlayFishingTimes { get; set; }
        public int PlayFrisbeeTimes { get; set; }
        public int PlayHuntingTimes { get; set; }
        public int PlayPinballTimes { get; set; }
        public int PlayMiniGameByTellyTimes { get; set; }
        public int PlayMiniGameByLermeTimes { get; set; }
        public int PlayMiniGameByKwintieTimes { get; set; }
        public int PlayMiniGameByPuquaTimes { get; set; }
        public int RecipeCollect { get; set; }
        public int RecipeLVUpTimes { get; set; }
        /// <summary>
        /// Three independent counters named for 30, 45 and 55 seconds; nothing here relates one to
        /// another.
        /// </summary>
        public int ServeCustomerIn30Sec { get; set; }
        public int ServeCustomerIn45Sec { get; set; }
        public int ServeCustomerIn55Sec { get; set; }
        public int ServeTeaTimes { get; set; }
        public int ServeTeaTimesRepeat { get; set; }
        public int StarCollect { get; set; }
        public int TeaLVUpTimes { get; set; }
        public int VIPMealLVUpTimes { get; set; }
    }
}
