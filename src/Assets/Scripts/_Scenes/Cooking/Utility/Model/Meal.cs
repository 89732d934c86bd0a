/*
 * Static shared state for seating and serving. It holds a pool of seats with occupancy flags, the
 * list of servable meals, the meals customers are waiting for, and per-dish statistics with the
 * best combo. SeatPosition picks a random free seat by shuffling with Guids, and the other classes
 * are plain data.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Resource.Cooking
{
    public static class SeatPosition
    {
        public static List<Seat> Value = new List<Seat>();

        /// <summary>
        /// 找有無空椅子
        /// </summary>
        /// <returns></returns>
        public static bool HasSeat()
        {
            // True when at least one seat has SitStatus false. The random ordering has no effect
            // on the result.
            if (Value.Where(A=>A.SitStatus.Equals(false)).OrderBy(B=>System.Guid.NewGuid()).FirstOrDefault()!=null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 取得空椅子
        /// </summary>
        /// <returns></returns>
        public static Seat GetSeat()
        {
            // Returns a random free seat or null. SitStatus is left unchanged, so callers must
            // mark the seat taken or it can be handed out again.
            return Value.Where(A => A.SitStatus.Equals(false)).OrderBy(B => System.Guid.NewGuid()).FirstOrDefault();
        }
    }

    /// <summary>
    /// Derives from EventArgs, so a seat can be passed as an event argument.
    /// </summary>
    public class Seat : global::System.EventArgs
    {
        public GameObject Obj { get; set; }

        public bool SitStatus { get; set; }
    }

    public static class MealList
    {
        /// <summary>
        /// 供餐清單
        /// </summary>
        public static List<Meal> Value = new List<Meal>();

    }

    public class Meal
    {
        public GameObject Mealplate { get; set; }

        public GameObject Food { get; set; }

        /// <summary>
        /// 菜單編號
        /// </summary>
        public int MenuId { get; set; }

        public int Money { get; set; }

        public int Reputation { get; set; }

        public int Count { get; set; }

        /// <summary>
        /// 等待時間
        /// </summary>
        public int WantingTime { get; set; }
    }

    public static class RoleMealList
    {
        public static List<RoleMeal> Value = new List<RoleMeal>();
    }

    public class RoleMeal
    {
        public GameObject Mealplate { get; set; }

        public GameObject OriginalFood { get; set; }

        public GameObject Food { get; set; }

        public int Money { get; set; }

        public int Reputation { get; set; }

        /// <summary>
        /// Initialized per instance, so scores can be added without a null check.
        /// </summary>
        public List<float> FoodScoreList = new List<float>();

        public int WaitingTime { get; set; }

        public int OriginalCount { get; set; }

        /// <summary>
        /// 統計現在客人需要吃幾份菜
        /// </summary>
        public int Count { get; set; }

        public UnityEngine.UI.Text WaitingTimer { get; set; }

        public UnityEngine.UI.Text MealCount { get; set; }
    }

    /// <summary>
    /// Static, so details and MaxCombo persist until something resets them.
    /// </summary>
    public static class MealStatistics
    {
        /// <summary>
        /// 每次顧客判斷完會寄送的判斷回饋訊息
        /// </summary>
        public static List<MealStatisticsDetail> Detail = new List<MealStatisticsDetail>();

        /// <summary>
        /// 最大連擊數
        /// </summary>
        public static int MaxCombo = 0;
    }

    public class MealStatisticsDetail
    {
        public GameObject Food { get; set; }

        public int MenuId { get; set; }

        public int Money { get; set; }

        public int TotelMeal { get; set; }

        public int CompleteMeal { get; set; }

        public Dictionary<float, int> FoodScore = new Dictionary<float, int>();
    }
}
