/*
 * A hot-air balloon that CreateHotAirBalloon spawns from a prefab. Update flies it straight to its
 * status's TargetPos; on arrival it reports whatever reward it still holds through
 * OnHotAirBalloonFinish and destroys itself. OnHotAirBalloonChanged sets the bonus flag and
 * rescales the balloon for the camera lens. A click claims the prize only while one is held and
 * the balloon is in bonus or is a video balloon; claiming empties the field, so a claimed balloon
 * finishes with an empty reward.
 */
using Assets.Resource.Common.Script.DataAccess.BearClient;
using UnityEngine;

/// <summary>
/// 熱氣球: 從生成位置飛到目標位置後消失; 可帶一份每週獎品(HotAirBalloonRewardData, ActivityID 0 = 沒有獎品)。
/// 特寫(紅利)時, 或影片熱氣球在任何時候, 點一下領取獎品。
/// </summary>
public class HotAirBalloon : MonoBehaviour
{
    public delegate void HotAirBalloonDelegate(HotAirBalloon hotAirBalloon, WeeklyActivityRewardData rewardData);

    public HotAirBalloonDelegate OnHotAirBalloonFinish = null;

    public TransportationStatus HotAirBalloonAbilityValue;
    public WeeklyActivityRewardData HotAirBalloonRewardData;
    public bool IsVideo;
    /// <summary>
    /// 紅利中(特寫): 可以點擊領獎
    /// </summary>
    public bool IsReward;
    public bool CanMove;

    private Vector3 originScale;

    public static HotAirBalloon CreateHotAirBalloon(GameObject prefab, Vector3 spawnPos, TransportationStatus status, WeeklyActivityRewardData rewardData, bool isVideo)
    {
        GameObject obj = Instantiate(prefab, spawnPos, Quaternion.identity);
        HotAirBalloon hotAirBalloon = obj.GetComponent<HotAirBalloon>();
        // The prefab need not carry the component, so it is added when missing and Init still runs
        // on it.
        if (hotAirBalloon == null)
        {
            hotAirBalloon = obj.AddComponent<HotAirBalloon>();
        }
        hotAirBalloon.Init(status, rewardData, isVideo);
        return hotAirBalloon;
    }

    private void Init(TransportationStatus status, WeeklyActivityRewardData rewardData, bool isVideo)
    {
        HotAirBalloonAbilityValue = status;
        HotAirBalloonRewardData = rewardData;
        IsVideo = isVideo;
        // Taken once at spawn so that lens changes scale from the spawn size and don't compound.
        // For example, CloseUp then LongShot gives 0.7 of the original, not 1.5 × 0.7 = 1.05.
        originScale = transform.localScale;
        CanMove = true;
    }

    /// <summary>
    /// 有沒有還沒領的獎品
    /// </summary>
    public bool HasPrize
    {
        get { return HotAirBalloonRewardData != null && HotAirBalloonRewardData.ActivityID != 0; }
    }

    void Update()
    {
        if (!CanMove)
        {
            return;
        }
        // Exact equality is reached because MoveTowards returns the target itself once the
        // remaining distance fits within one step.
        if (transform.position != HotAirBalloonAbilityValue.TargetPos)
        {
            transform.position = Vector3.MoveTowards(transform.position, HotAirBalloonAbilityValue.TargetPos, Time.deltaTime * HotAirBalloonAbilityValue.MoveSpeed);
        }
        else
        {
            // Cleared before the callback so the arrival branch runs once, since Destroy only
            // takes effect at the end of the frame.
            CanMove = false;
            if (OnHotAirBalloonFinish != null)
            {
                OnHotAirBalloonFinish(this, HotAirBalloonRewardData);
            }
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// HotAirBalloonController 改變狀態: 紅利時特寫, 否則換成中景或遠景
    /// </summary>
    public void OnHotAirBalloonChanged(object sender, HotAirBalloonChangeEventArgs e)
    {
        IsReward = e.isBonus;
        float lensScale = 1f;
        // MediumShot, like any other value, leaves lensScale at 1, which restores the spawn size.
        switch (e.CameraLens)
        {
            case CameraLensCategory.CloseUp:
                lensScale = 1.5f;
                break;
            case CameraLensCategory.LongShot:
                lensScale = 0.7f;
                break;
        }
        transform.localScale = originScale * lensScale;
    }

    void OnMouseDown()
    {
        if (!HasPrize || !(IsReward || IsVideo))
        {
            return;
        }

        // 領過的獎品不再退回: 結束時回傳的是空的獎品
        WeeklyActivityRewardData prize = HotAirBalloonRewardData;
        HotAirBalloonRewardData = new WeeklyActivityRewardData();

        System.Action showReward = () =>
        {
            GameObject rewardInfoInstance = Instantiate(Resources.Load<GameObject>("Common/Prefab/UI/Canvas_RewardPanel"), Vector3.zero, Quaternion.identity);
            // The lambda uses the captured prize, not the field, so it still has the reward list
            // after the field has been emptied.
            Assets.Resource.Common.RewardInfo rewardInfo = rewardInfoInstance.GetComponent<Assets.Resource.Common.RewardInfo>();
            rewardInfo.SetRewardDataList(prize.RewardList);
        };
        // Video balloons pass true, and all others pass null. showReward is handed to the call
        // rather than run here.
        UnitySingleton<PlayerData>.Instance.ReceiveActivityRewardDataAsync(prize.ActivityID, IsVideo ? true : (bool?)null, showReward);
    }
}
