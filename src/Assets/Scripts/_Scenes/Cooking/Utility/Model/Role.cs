/*
 * Static registry of the day's characters and host graphics for the cooking scene. Role holds the
 * current host's name, readiness flag and background. It also holds lists of walking, action and
 * mood animations, customer head sprites and per-host head sets. BeelzebubHead groups one host's
 * head variants by situation, and the small classes pair a type, name or mood value with its
 * object or sprites.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Resource.Cooking
{
    public static class Role
    {
        /// <summary>
        /// 貝爾雅素現正主持人的名稱
        /// </summary>
        public static string CurrentBeelzebubName { get; set; }

        /// <summary>
        /// 貝爾雅素現正主持畫面背景
        /// </summary>
        public static GameObject BeelzebubBackground { get; set; }

        /// <summary>
        /// 現在主持人是否可以有動作
        /// </summary>
        public static bool BeelzebubReadyStatus { get; set; }

        /// <summary>
        /// 今日客人走路動畫列表
        /// </summary>
        public static List<RoleWalk> Value = new List<RoleWalk>();

        /// <summary>
        /// 今日客人行為動畫列表
        /// </summary>
        public static List<RoleAction> Action = new List<RoleAction>();

        /// <summary>
        /// 今日客人反應動畫列表
        /// </summary>
        public static List<RoleMood> Mood = new List<RoleMood>();

        /// <summary>
        /// 前排客人的頭像列表
        /// </summary>
        public static List<RoleHead> HeadSprite = new List<RoleHead>();

        /// <summary>
        /// 貝爾雅素上班模式初始圖案
        /// </summary>
        public static List<GameObject> BeelzebubInit = new List<GameObject>();

        /// <summary>
        /// 貝爾雅素頭像列表
        /// </summary>
        public static List<BeelzebubHead> BeelzebubHeadList = new List<BeelzebubHead>();

        /// <summary>
        /// 貝爾雅素簡介圖片
        /// </summary>
        public static GameObject BeelzebubSpeak { get; set; }
    }

    /// <summary>
    /// The lists start empty per instance, so heads can be added directly. Introduction stays null
    /// until set.
    /// </summary>
    public class BeelzebubHead
    {
        /// <summary>
        /// 貝爾雅素名稱
        /// </summary>
        public string BeelzebubName;

        /// <summary>
        /// 開場話、中場話
        /// </summary>
        public List<GameObject> OpeningHead = new List<GameObject>();

        /// <summary>
        /// 一般頭像
        /// </summary>
        public List<GameObject> NormalHead = new List<GameObject>();

        /// <summary>
        /// 口味不錯頭像
        /// </summary>
        public List<GameObject> DeliciousHead = new List<GameObject>();

        /// <summary>
        /// 口味不好頭像
        /// </summary>
        public List<GameObject> UnpalatableHead = new List<GameObject>();

        /// <summary>
        /// 貝爾雅素簡介圖片
        /// </summary>
        public GameObject Introduction;
    }

    public class RoleHead
    {
        /// <summary>
        /// Keys a sprite list by RoleName. SpriteList has no initializer, so it is null until
        /// assigned.
        /// </summary>
        public RoleName roleName { get; set; }

        public List<Sprite> SpriteList { get; set; }
    }

    public class RoleWalk
    {
        /// <summary>
        /// RoleWalk and RoleAction have the same shape and differ only in which Role list holds
        /// them.
        /// </summary>
        public RoleType roleType { get; set; }

        public GameObject Role { get; set; }
    }

    public class RoleAction
    {
        public RoleType roleType { get; set; }

        public GameObject Role { get; set; }
    }

    public class RoleMood
    {
        public GameObject Value { get; set; }

        /// <summary>
        /// Pairs a mood animation object with the global roleMood value.
        /// </summary>
        public roleMood Mood { get; set; }
    }
}
