/*
 * Sets up one level button on the map. InitButton is called after the public fields are filled: it
 * moves the button to LevelPos, writes the level number, picks the sprite by type, and shows
 * earned stars.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Resource.Parameter
{
    /// <summary>
    /// 選關地圖上的關卡按鈕(LevelManager 依關卡資料生成)
    /// </summary>
    public class LevelControl : MonoBehaviour
    {
        [Serializable]
        public struct LevelComponent
        {
            [Tooltip("玩家頭像放置的位置")]
            public GameObject PhotoSort;
            public Image LevelImage;
            [Tooltip("依 Level_Type 排列的按鈕造型")]
            public Sprite[] LevelTypeSprites;
            public TextMeshProUGUI LevelText;
            public GameObject[] Stars;
        }

        [Header("[關卡物件]")]
        public LevelComponent LevelObj;

        public Level_Type LevelType;
        public bool LevelPass;
        public int LevelNum { get; set; }
        public Vector3 LevelPos;
        public int LevelStar;

        /// <summary>
        /// 依關卡資料擺放按鈕並顯示造型、關卡數與星數; 未開放的關卡顯示上鎖
        /// </summary>
        public void InitButton()
        {
            transform.localPosition = LevelPos;

            if (LevelObj.LevelText != null)
            {
                LevelObj.LevelText.text = LevelNum.ToString();
            }

            // A level not yet passed uses the 上鎖 sprite (index 5) whatever its LevelType, so
            // LevelTypeSprites needs six entries for the lock to appear; with fewer, the image
            // keeps its current sprite.
            int typeIndex = (int)(LevelPass ? LevelType : Level_Type.上鎖);
            if (LevelObj.LevelImage != null && LevelObj.LevelTypeSprites != null && typeIndex < LevelObj.LevelTypeSprites.Length)
            {
                LevelObj.LevelImage.sprite = LevelObj.LevelTypeSprites[typeIndex];
            }

            if (LevelObj.Stars != null)
            {
                for (int i = 0; i < LevelObj.Stars.Length; i++)
                {
                    // Star i shows only on a passed level when i is below LevelStar; for example,
                    // LevelStar 2 with three star objects lights the first two.
                    LevelObj.Stars[i].SetActive(LevelPass && i < LevelStar);
                }
            }
        }
    }
}
