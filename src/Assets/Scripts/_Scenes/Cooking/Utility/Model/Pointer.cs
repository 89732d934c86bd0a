/*
 * Shared static state for the cooking scene's reward counters, customer queue layout, and door and
 * window frames. Reward keeps money and reputation totals, a second Read value for each, and
 * queues of pending amounts. RoleQueue holds the waiting customer objects in first-in, first-out
 * order, together with fixed anchor points and per-side lists of queue slots.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Resource.Cooking
{
    public static class Reward
    {
        public static GameObject MoneyObj { get; set; }

        public static int Money { get; set; }

        public static int ReadMoney { get; set; }

        /// <summary>
        /// A Queue hands pending money amounts back out in the order they were added.
        /// </summary>
        public static Queue<int> MoneyQueue = new Queue<int>();

        public static GameObject ReputationObj { get; set; }

        public static int Reputation { get; set; }

        public static int ReadReputation { get; set; }

        /// <summary>
        /// Pending reputation amounts, kept in the same first-in, first-out order as money.
        /// </summary>
        public static Queue<int> ReputationQueue = new Queue<int>();
}

    public static class FoodMoney
    {
        public static List<GameObject> Value = new List<GameObject>();
    }

    public static class RoleQueue
    {
        /// <summary>
        /// 列隊
        /// </summary>
        public static Queue<GameObject> Value = new Queue<GameObject>();

        public static Vector3 TopStartAnchor;

        public static Vector3 LeftStartAnchor;

        public static Vector3 RightStartAnchor;

        public static Vector3 LeftDoorAnchor;

        public static Vector3 RightDoorAnchor;

        public static Vector3 LeftLeaveAnchor;

        public static Vector3 RightLeaveAnchor;

        /// <summary>
        /// Slot lists for the left and right queues. Each Anchor carries its own order number,
        /// status flag and position.
        /// </summary>
        public static List<Anchor> LeftQueueAnchor = new List<Anchor>();

        public static List<Anchor> RightQueueAnchor = new List<Anchor>();

        /// <summary>
        /// Each entry pairs a global direction value with a Count.
        /// </summary>
        public static List<Direction> direction = new List<Direction>();

    }

    public class Bear
    {
        /// <summary>
        /// Pairs a GameObject with the time its record was created.
        /// </summary>
        public DateTime CreateTime { get; set; }

        public GameObject Value { get; set; }
    }

    public class Anchor
    {
        public int QueueOrder { get; set; }

        public bool QueueStatus { get; set; }

        public Vector3 Position { get; set; }
    }

    public class Direction
    {
        public global::direction Value { get; set; }

        public int Count { get; set; }
    }

    /// <summary>
    /// Static references to the left and right door frames and window frames, unset until assigned.
    /// </summary>
    public static class Doorframe
    {
        public static GameObject Left;

        public static GameObject Right;

    }

    public static class Windowframe
    {
        public static GameObject Left;

        public static GameObject Right;
    }

}
