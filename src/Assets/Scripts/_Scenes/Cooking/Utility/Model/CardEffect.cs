/*
 * Static holders for card effect objects: a flat GameObject list, and named Effect entries that
 * each group several GameObjects.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Resource.Cooking
{
    public static class CardEffectList
    {
        /// <summary>
        /// 卡片特效列表
        /// </summary>
        public static List<GameObject> Value = new List<GameObject>();
    }

    public static class EffectList
    {
        public static List<Effect> Value = new List<Effect>();
    }

    public class Effect
    {
        /// <summary>
        /// 效果名稱
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Has no initializer, so it stays null until assigned.
        /// </summary>
        public List<GameObject> ObjList { get; set; }
    }
}
