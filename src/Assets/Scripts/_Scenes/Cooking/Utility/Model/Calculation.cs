/*
 * Static registries that pair reward levels, of the global money and reputation types, with their
 * GameObjects, shared across the scene through RewardList.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Resource.Cooking
{
    public static class RewardList
    {
        public static List<Money> MoneyList = new List<Money>();

        public static List<Reputation> ReputationList = new List<Reputation>();
    }

    public class Reputation
    {
        public global::reputation Level { get; set; }

        public GameObject Obj { get; set; }
    }

    public class Money
    {
        public global::money Level { get; set; }

        public GameObject Obj { get; set; }
    }
}
