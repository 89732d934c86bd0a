/*
 * Shows a reward icon, waits ShowTime seconds, then moves it toward the player-bar position for
 * the reward key. The icon is destroyed when the move's callback runs.
 */
using System.Collections;
using Assets.Resource.Common;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 獎勵圖示: 顯示獎勵的圖與文字, 停留一下後飛向玩家資訊列上該獎勵的位置, 然後消失
/// </summary>
public class RewardIcon : MonoBehaviour
{
    public Image RewardImage;
    public TextMeshProUGUI RewardText;
    [Header("停留秒數")]
    public float ShowTime = 1f;
    [Header("每幀移動距離")]
    public float MoveSpeed = 0.2f;

    /// <param name="spritePath">獎勵圖的Resources路徑</param>
    /// <param name="text">顯示的文字</param>
    /// <param name="key">獎勵種類(決定飛向的位置)</param>
    public void ShowRewardResult(string spritePath, string text, string key)
    {
        Sprite sprite = Resources.Load<Sprite>(spritePath);
        // A path with no sprite leaves the image's current sprite in place.
        if (RewardImage != null && sprite != null)
        {
            RewardImage.sprite = sprite;
        }
        if (RewardText != null)
        {
            RewardText.text = text;
        }

        // The target position is fetched now, before the wait starts.
        StartCoroutine(FlyToTarget(RewardItem._PlayerInfoRewardTargetPos(key)));
    }

    private IEnumerator FlyToTarget(Vector3 target)
    {
        yield return new WaitForSeconds(ShowTime);
        Item.RoleMove(this, gameObject, target, MoveSpeed, 0.1f, () => Destroy(gameObject));
    }
}
