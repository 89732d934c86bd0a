/*
 * Fetches a restaurant ranking from the server, rebuilds the list of ranking rows from it and lets
 * the player claim a ranking reward. OnEnable starts the fetch coroutine, and a successful
 * response sets the claim button state, the activity ID, the gift list and the settle time. Update
 * shows that settle time as a countdown refreshed each second. Claiming reuses the activity ID and
 * gift list stored by the last successful fetch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.Resource.Common;
using Assets.Resource.Common.Script.DataAccess;
using Assets.Resource.Common.Script.DataAccess.BearClient;
using System;
using UnityEngine.UI;
using TMPro;

public class MyRestaurantRanking : MonoBehaviour
{
    public GameObject Scoreitem;
    public GameObject ItemCollecion;
    public TextMeshProUGUI DownCountTime;
    public Button GetButton;

    //接收活動用
    public int RankRewardActivityID;

    /// <summary>
    /// Seconds accumulated since the countdown text was last refreshed; reset to zero on enable and
    /// after each refresh.
    /// </summary>
    private float Timer;
    private DateTime FinishDate;

    public List<RestaurantRankData> RankingData = new List<RestaurantRankData>();
    private List<RewardData> GiftList = new List<RewardData>();
    private List<GameObject> RankItemObjects = new List<GameObject>();

    public void OnEnable()
    {
        Timer = 0;
        GetRestaurantRankAsync(null);
    }
    public void Update()
    {
        Timer += Time.deltaTime;
        if (Timer >= 1)
        {
            // Compares the current UTC time shifted by eight hours with the settle time stored by
            // the last fetch.
            DownCountTime.text = DateDiff(DateTime.UtcNow.AddHours(8), FinishDate);
            Timer = 0;
        }
    }

    public void GetRestaurantRankAsync(Action act)
    {
        StartCoroutine(GetRestaurantRankIE(act));
    }
    public IEnumerator GetRestaurantRankIE(Action act)
    {
        GetRestaurantRankRequest request = new GetRestaurantRankRequest();
        var ie = BearClient.POSTAsync<GetRestaurantRankRequest, GetRestaurantRankResponse>(request);
        ToolFunction.LoadingPaw_Open();
        // Yielding the request enumerator lets it run to completion, after which its Current holds
        // the response; the loading indicator stays open for that whole wait.
        yield return ie;
        ToolFunction.LoadingPaw_Close();
        var res = ie.Current;
        if (res.IsSuccess)
        {
            // Any status other than the three listed leaves the button as it was.
            switch (res.ReceiveStatus)
            {
                case RestaurantRankRewardStatus.WaitReceive:
                    GetButton.interactable = true;
                    break;
                case RestaurantRankRewardStatus.Received:
                    GetButton.interactable = false;
                    break;
                case RestaurantRankRewardStatus.NoReward:
                    GetButton.interactable = false;
                    break;
                default:
                    break;
            }
            RankRewardActivityID = res.RankRewardActivityID;

            GiftList = res.RankRewardList;

            FinishDate = res.SettleTime;

            // Rows from an earlier fetch are destroyed before rebuilding, so re-enabling does not
            // stack duplicates; entries already destroyed elsewhere are skipped.
            foreach (var oldObj in RankItemObjects)
            {
                if (oldObj != null)
                    Destroy(oldObj);
            }
            RankItemObjects.Clear();

            foreach (var item in res.RestaurantRankDataList)
            {
                var obj = Instantiate(Scoreitem, Vector2.zero, Quaternion.identity);
                RankItemObjects.Add(obj);
                obj.transform.SetParent(ItemCollecion.transform, false);
                // The row whose rank equals the player's own rank is passed true, every other row
                // false.
                if( item.Rank ==  res.MemberRank)
                    obj.GetComponent<RankingItem>().SetInfomation(item.Headshot, item.Nickname, item.Rank, item.LikeCount,item.MakeFoodCount,item.Score, true);
                else
                    obj.GetComponent<RankingItem>().SetInfomation(item.Headshot, item.Nickname, item.Rank, item.LikeCount, item.MakeFoodCount, item.Score, false);
            }

            // The callback runs only after a successful fetch, once the rows are built.
            if (act != null)
                act();
        }
        else
        {
            Debug.Log("排行榜顯示失敗");
        }

    }
    public void GetGiftAsync()
    {
        StartCoroutine(GetGiftIE());
    }
    public IEnumerator GetGiftIE()
    {
        ReceiveRestaurantRankRewardRequest request = new ReceiveRestaurantRankRewardRequest();
        // Sends whatever activity ID the last successful ranking fetch stored, so the fetch must
        // complete before claiming.
        request.ActivityID = RankRewardActivityID;
        var ie = BearClient.POSTAsync<ReceiveRestaurantRankRewardRequest, ReceiveRestaurantRankRewardResponse>(request);
        ToolFunction.LoadingPaw_Open();
        yield return ie;
        ToolFunction.LoadingPaw_Close();
        var res = ie.Current;
        if (res.IsSuccess)
        {
            // On success the reward panel prefab is loaded from Resources and filled with the gift
            // list from the ranking fetch; on failure nothing changes.
            var panel = Instantiate(Resources.Load("Common/Prefab/UI/Canvas_RewardPanel"), Vector2.zero, Quaternion.identity) as GameObject;
            panel.GetComponent<RewardInfo>().SetRewardDataList(GiftList);
            GetButton.interactable = false;
        }
    }


    public string DateDiff(DateTime time1, DateTime time2)
    {
        string dateDiff = null;
        TimeSpan ts1 = new TimeSpan(time1.Ticks);
        TimeSpan ts2 = new TimeSpan(time2.Ticks);
        // Duration makes the gap absolute, so argument order does not matter; parts are not
        // zero-padded, so 1 day 2 h 5 min 9 s gives "1:2:5:9".
        TimeSpan ts = ts1.Subtract(ts2).Duration();
        dateDiff = ts.Days.ToString() + ":" + ts.Hours + ":" + ts.Minutes + ":" + ts.Seconds;
        return dateDiff;
    }
}
