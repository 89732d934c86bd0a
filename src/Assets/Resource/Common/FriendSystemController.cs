/*
 * Reloads one tab of the friend panel. RefreshFriendSystemData asks PlayerData for that tab's data
 * and passes a callback, and ShowTab runs only when that callback fires. ShowTab then switches the
 * visible panel and resets that tab's scroll list. A tab number outside 0 to 2 starts no request,
 * so nothing is shown.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Resource.Common
{
    /// <summary>
    /// 好友系統面板: 三個分頁(0 好友、1 待確認的邀請、2 搜尋結果), 每頁一個 FriendItem 捲動清單
    /// </summary>
    public class FriendSystemController : MonoBehaviour
    {
        [Header("[ItemControllerLimited] 依分頁排列")]
        public ItemControllerLimited[] ItemControllerLimitedArray;
        [Header("[PanelObj] 依分頁排列")]
        public GameObject[] PanelObjArray;
        [Tooltip("搜尋輸入: 暱稱, 或 暱稱#HashTag")]
        public InputField SearchInputField;

        /// <summary>
        /// 重新向伺服器讀取分頁的資料並刷新清單
        /// </summary>
        public void RefreshFriendSystemData(int tab)
        {
            // The lambda captures tab, so the callback shows the tab that was requested.
            Action onDataLoaded = () => ShowTab(tab);

            switch (tab)
            {
                case 0:
                    UnitySingleton<PlayerData>.Instance.GetFriendDataAsync(onDataLoaded);
                    break;
                case 1:
                    UnitySingleton<PlayerData>.Instance.GetFriendInvitationDataAsync(onDataLoaded);
                    break;
                case 2:
                    string searchName = SearchInputField != null ? SearchInputField.text : string.Empty;
                    int? hashTag = null;
                    // Splits at the last '#'; for example, "Bear#12" searches for the name "Bear"
                    // with tag 12.
                    int mark = searchName.LastIndexOf('#');
                    if (mark >= 0)
                    {
                        int tag;
                        // A non-numeric tag, as in "Bear#ab", leaves hashTag null, but the part
                        // from '#' onward is still cut from the name.
                        if (int.TryParse(searchName.Substring(mark + 1), out tag))
                        {
                            hashTag = tag;
                        }
                        searchName = searchName.Substring(0, mark);
                    }
                    UnitySingleton<PlayerData>.Instance.SearchFriendByNicknameDataAsync(searchName, hashTag, onDataLoaded);
                    break;
            }
        }

        private void ShowTab(int tab)
        {
            for (int i = 0; i < PanelObjArray.Length; i++)
            {
                // Only the panel at index tab stays active; every other panel is hidden.
                PanelObjArray[i].SetActive(i == tab);
            }

            var friends = UnitySingleton<PlayerData>.Instance.FriendData.Data_Friend;
            // A tab past the end of the controller array still switches panels but refreshes no
            // list.
            if (tab < ItemControllerLimitedArray.Length)
            {
                ItemControllerLimitedArray[tab].Max = friends != null ? friends.Count : 0;
                ItemControllerLimitedArray[tab].OnReset();
            }
        }
    }
}
