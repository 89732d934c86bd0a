/*
 * Shows a single reward as an icon and a quantity, and maps reward categories and IDs to icon
 * folders and fly-to targets.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Assets.Resource.Common.Script.DataAccess.BearClient;

namespace Assets.Resource.Common
{
    public class RewardItem : MonoBehaviour
    {
        // 圖片素材
        public Image RewardImage;
        public TextMeshProUGUI RewardQty;

        /// <summary>
        /// 任務獎勵
        /// </summary>
        public void SetRewardItemStatus(RewardData data)
        {
            // 設置圖片路徑
            string rewardIDPath = _CategoryPath(data.RewardCategory);
            // The icon path is the category folder plus ItemID, e.g. category "Item" gives
            // "Common/Sprite/ItemIcon/" followed by the ID.
            string path = rewardIDPath + data.ItemID;

            // 指派素材
            Sprite patternSprite = Resources.Load(path, typeof(Sprite)) as Sprite;
            // If no sprite exists at that path, the prefab's image stays.
            if (patternSprite != null) RewardImage.sprite = patternSprite;

            // 顯示數量
            RewardQty.text = data.Qty.ToString();
        }

        // 素材路徑
        public static string _CategoryPath(string rewardCategory)
        {
            // PlayerData and Item share one folder; any other category, null included, uses the
            // ingredient folder.
            switch (rewardCategory)
            {
                case "PlayerData": return "Common/Sprite/ItemIcon/";
                case "Item": return "Common/Sprite/ItemIcon/";
                default: return "MiniGame/Ingredient/";
            }
        }

        // 顯示素材飛向目標
        public static Vector3 _PlayerInfoRewardTargetPos(string rewardID)
        {
            // Without a UIManager, every reward flies to the origin.
            if (UIManager.instance == null) return new Vector3(0f, 0f, 0f);
            switch (rewardID)
            {
                case "Diamond": return UIManager.instance.UiInfo.Gem.transform.position;
                case "Money": return UIManager.instance.UiInfo.Money.transform.position;
                case "Energy": return UIManager.instance.UiInfo.En.transform.position;
                // Both bonus IDs go to one fixed point, and unknown IDs go to the origin at depth
                // 90.
                case "Bonus": return new Vector3(2.45f, 4.00f, 90f);
                case "BonusLikeFriend": return new Vector3(2.45f, 4.00f, 90f);
                default: return new Vector3(0f, 0f, 90f);
            }
        }
    }
}
