/*
 * Static configuration and shared state for props. It holds the horizontal span and height for
 * bombard positions, plus the card objects, sprites and effect objects for prop cards.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Resource.Cooking
{
    public static class BombardPosition
    {
        /// <summary>
        /// The span is 8 units wide, from -4 to 4, at a fixed height of 7. These are mutable
        /// statics, not constants.
        /// </summary>
        public static float StartX = -4;
        public static float EndX = 4;
        public static float Y = 7;

    }
    public static class PropsCardList
    {
        /// <summary>
        /// 卡片列表
        /// </summary>
        public static List<GameObject> CardList = new List<GameObject>();

        /// <summary>
        /// 道具圖片位置
        /// </summary>
        public static Vector3 Position;

        /// <summary>
        /// 道具圖片效果
        /// </summary>
        public static GameObject CardEffect;

        /// <summary>
        /// 道具特效停止語法
        /// </summary>
        public static bool CardEffectStatus;

        /// <summary>
        /// 道具卡片圖片的列表
        /// </summary>
        public static List<Sprite> PropsCardSprite = new List<Sprite>();

        /// <summary>
        /// 播放點選道具特效
        /// </summary>
        public static List<GameObject> InChairCardEffect = new List<GameObject>();
    }
}
