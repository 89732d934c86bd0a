/*
 * Holds static pools of speech-bubble positions and dialogue lines grouped by situation for the
 * cooking scene. SceneTextPosition uses LINQ over its shared Value list to pick either a random
 * unused position or one that matches an exact point. SceneTextString keeps the bubble graphic and
 * one string list per situation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Resource.Cooking
{
    public static class SceneTextPosition
    {
        public static List<SceneText> Value = new List<SceneText>();

        /// <summary>
        /// 亂數取得未使用文字座標
        /// </summary>
        /// <returns></returns>
        public static SceneText GetSceneText()
        {
            // Keeps entries whose Status is false and shuffles them by ordering on fresh Guids, so
            // the result is a random free slot or null when none remain. It does not set Status,
            // so the caller must mark the slot used.
            return Value.Where(A => A.Status.Equals(false)).OrderBy(B => System.Guid.NewGuid()).FirstOrDefault();
        }

        /// <summary>
        /// 取得文字實際座標
        /// </summary>
        /// <param name="V3"></param>
        /// <returns></returns>
        public static SceneText GetAbsoluteSceneText(Vector3 V3)
        {
            // Matches only entries whose SpecifiedPosition equals V3 exactly, at distance 0, and
            // picks at random among duplicates. Returns null if nothing matches.
            return Value.Where(A => Vector3.Distance(A.SpecifiedPosition, V3) == 0).OrderBy(B => Guid.NewGuid()).FirstOrDefault();
        }

    }

    public class ADText
    {
        public int Index { get; set; }

        public Vector3 OriginalPosition { get; set; }

        public Vector3 GeneratePosition { get; set; }

        public bool Status { get; set; }
    }

    public class SceneText
    {
        public Vector3 OriginalPosition { get; set; }

        public Vector3 SpecifiedPosition { get; set; }

        public bool Status { get; set; }
    }

    public static class SceneTextString
    {
        /// <summary>
        /// 氣泡底圖
        /// </summary>
        public static GameObject Obj { get; set; }

        /// <summary>
        /// 對話台詞列隊
        /// </summary>
        public static List<string> Queue = new List<string>();

        /// <summary>
        /// GamePanel場景裡的對話台詞等待
        /// </summary>
        public static List<string> Wait = new List<string>();

        /// <summary>
        /// 對話台詞離開
        /// </summary>
        public static List<string> Leave = new List<string>();

        /// <summary>
        /// 對話台詞飢餓
        /// </summary>
        public static List<string> Hungry = new List<string>();

        /// <summary>
        /// 對話台詞好吃
        /// </summary>
        public static List<string> Good = new List<string>();

        /// <summary>
        /// 對話台詞不好吃
        /// </summary>
        public static List<string> NotGood = new List<string>();
    }
}
