/*
 * Fills one friend-list row from a FriendData record and sends friend requests about that record
 * to the server. UpdateItem takes the record by index from the player's friend list, while
 * SetFriendItemStatus is handed one directly; both store it in friendData, which JoinFriend and
 * DeleteFriend later read for the member ID. Those two methods put the request in a callback, open
 * a Yes/No hint frame with it, and on a successful reply update the stored friend count and ask
 * the parent FriendSystemController to reload one tab.
 */
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using Assets.Resource.Common.Script.DataAccess.BearClient;
using UnityEngine;

namespace Assets.Resource.Common
{
    public class FriendItem : UIBehaviour, IUpdateItem
    {
        #region [InspectorField]
        [Header("[主物件]")]
        public MainComponent Main;

        /// <summary>
        /// Scene references for the row. LocalMapSpriteList is indexed by the integer value of
        /// CountryCategory, so its order must follow that enum's order.
        /// </summary>
        [Serializable]
        public struct MainComponent
        {
            public Image FriendPhotoImage;
            public Image LocalMapImage;
            public List<Sprite> LocalMapSpriteList;
            public TextMeshProUGUI LocalMapText;
            public TextMeshProUGUI StageLVText;
            public TextMeshProUGUI FriendNicknameText;
            public TextMeshProUGUI LastLoginTimeText;
            public TextMeshProUGUI LastLoginTimeUnitText;
            public Button JoinBtn;
        }
        #endregion

        #region [PublicField]

        public delegate void FriendDelegate(FriendData data, int itemType);
        public FriendDelegate OnConfirm;
        #endregion

        #region [PublicMethod]
        public Sprite DefaultHeadshot;

        /// <summary>
        /// Draws the row for the friend at index |count| in the player's friend list; a negative
        /// count maps to the same entry as its positive value.
        /// </summary>
        public void UpdateItem(int count)
        {
            // An index past the end of the list leaves the row and friendData untouched.
            if (UnitySingleton<PlayerData>.Instance.FriendData.Data_Friend.Count > Mathf.Abs(count))
            {
                FriendData data = UnitySingleton<PlayerData>.Instance.FriendData.Data_Friend[Mathf.Abs(count)];
                // Kept so the join and delete callbacks send this friend's member ID.
                friendData = data;

                if (!string.IsNullOrEmpty(data.Headshot))
                {
                    StartCoroutine(ResourcesLoadingManager.Instance().LoadImageFromURL(Main.FriendPhotoImage, data.Headshot));
                }
                else
                {
                    Main.FriendPhotoImage.sprite = DefaultHeadshot;
                }

                if (!string.IsNullOrEmpty(data.Region))
                {
                    Main.LocalMapText.text = GameData.GameTextList["TM_LocalMap"].Text;
                    // Enum.Parse throws if Region is not the name of a CountryCategory member.
                    CountryCategory countryCategory = (CountryCategory)Enum.Parse(typeof(CountryCategory), data.Region);

                    Main.LocalMapImage.color = new Color(1, 1, 1, 1);
                    // The parsed enum value is used directly as the list index, e.g. the member
                    // with value 2 shows the third sprite.
                    Main.LocalMapImage.sprite = Main.LocalMapSpriteList[(int)countryCategory];

                    Main.StageLVText.text = "" + data.Stage;
                }
                else
                {
                    Main.LocalMapText.text = string.Empty;
                    // Zero alpha hides the map image without disabling it, so a row reused for a
                    // friend with a region only needs its alpha set back to 1.
                    Main.LocalMapImage.color = new Color(1, 1, 1, 0);
                    Main.StageLVText.text = string.Empty;
                }

                Main.FriendNicknameText.text = data.Nickname + "#" + data.HashTag;

                // With no recorded login, the span below is measured from the device clock to the
                // stored TimeNow.
                DateTime lastLogin = data.LastLogin != null ? (DateTime)data.LastLogin : DateTime.Now;
                DateTime localLogin = UnitySingleton<PlayerData>.Instance.FriendData.TimeNow;

                // Only the largest unit is shown: 3 days 5 hours gives "3" with TM_Day, 0 days 2
                // hours gives "2" with TM_HourAgo, and 14 days is capped at "10" with TM_DayAgo.
                var time = localLogin - lastLogin;

                if (time.Days >= 10)
                {
                    Main.LastLoginTimeText.text = "10";
                    Main.LastLoginTimeUnitText.text = GameData.GameTextList["TM_DayAgo"].Text;
                }
                else if (time.Days > 0)
                {
                    Main.LastLoginTimeText.text = time.Days.ToString();
                    Main.LastLoginTimeUnitText.text = GameData.GameTextList["TM_Day"].Text;
                }
                else if (time.Hours > 0)
                {
                    Main.LastLoginTimeText.text = time.Hours.ToString();
                    Main.LastLoginTimeUnitText.text = GameData.GameTextList["TM_HourAgo"].Text;
                }
                else
                {
                    Main.LastLoginTimeText.text = time.Minutes.ToString();
                    Main.LastLoginTimeUnitText.text = GameData.GameTextList["TM_MinuteAgo"].Text;
                }
            }
        }

        public void JoinFriend(string joinType)
        {
            // Starts as a no-op so the dialog can still open when no request is built, as for an
            // unknown joinType or a full friend list.
            Action action = () => { };

            switch (joinType)
            {
                case "Confirming"://確認加入

                    // Below 100 friends a confirm request is prepared; otherwise only a log line
                    // is written and the Yes button does nothing.
                    if (UnitySingleton<PlayerData>.Instance.FriendData.FriendCount < 100)
                    {
                        action = () =>
                        {
                            ConfirmFriendInvitationRequest request = new ConfirmFriendInvitationRequest();
                            request.ConfirmMemberID = friendData.FriendMemberID;

                            // The POST runs only when the player presses Yes in the hint frame
                            // opened at the end of this method.
                            ConfirmFriendInvitationResponse response = BearClient.POST<ConfirmFriendInvitationRequest, ConfirmFriendInvitationResponse>(request);
                            if (response != null && response.IsSuccess)
                            {
                                // The server's count replaces the local one, which keeps the
                                // 100-friend check above current.
                                UnitySingleton<PlayerData>.Instance.FriendData.FriendCount = (int)response.FriendCount;

                                FriendSystemController friendSystemController = GetComponentInParent<FriendSystemController>();
                                // Reloads tab 1, the tab that DeleteFriend also reloads for
                                // "Confirming".
                                friendSystemController.RefreshFriendSystemData(1);
                            }
                            else
                            {
                                Debug.Log("加入失敗!!");
                            }
                        };
                    }
                    else
                    {
                        Debug.Log("好友數量已達上限");
                    }
                    break;
                case "Search"://邀請好友

                    action = () =>
                    {
                        SendFriendInvitationRequest request = new SendFriendInvitationRequest();
                        request.InviteMemberID = friendData.FriendMemberID;

                        SendFriendInvitationResponse response = BearClient.POST<SendFriendInvitationRequest, SendFriendInvitationResponse>(request);
                        if (response != null && response.IsSuccess)
                        {
                            FriendSystemController friendSystemController = GetComponentInParent<FriendSystemController>();
                            // A sent invitation reloads tab 2.
                            friendSystemController.RefreshFriendSystemData(2);
                        }
                        else
                        {
                            Debug.Log("傳送邀請失敗!!");
                        }
                    };
                    break;
            }

            // The same confirmation text is shown for both join types; the chosen callback decides
            // what Yes does.
            HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Hint", "TM_ConfirmChooseAssist", "TM_Yes", "TM_No", action);
        }

        /// <summary>
        /// Removes the stored friend after confirmation; deleteType only picks which tab is
        /// reloaded afterwards.
        /// </summary>
        public void DeleteFriend(string deleteType)//刪除好友
        {
            Action action = () =>
            {
                DeleteFriendRequest request = new DeleteFriendRequest();
                request.DeleteMemberID = friendData.FriendMemberID;

                DeleteFriendResponse response = BearClient.POST<DeleteFriendRequest, DeleteFriendResponse>(request);
                if (response != null && response.IsSuccess)
                {
                    UnitySingleton<PlayerData>.Instance.FriendData.FriendCount = (int)response.FriendCount;

                    FriendSystemController friendSystemController = GetComponentInParent<FriendSystemController>();

                    int index = 0;

                    // Any value other than "Confirming", including "Friend", reloads tab 0.
                    switch (deleteType)
                    {
                        case "Friend":
                            index = 0;
                            break;
                        case "Confirming":
                            index = 1;
                            break;
                    }

                    friendSystemController.RefreshFriendSystemData(index);
                }
                else
                {
                    Debug.Log("刪除失敗!!");
                }
            };

            HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Hint", "TM_ConfirmChooseAssist", "TM_Yes", "TM_No", action);
        }

        /// <summary>
        /// Draws a row from a record passed in rather than looked up by index. Unlike UpdateItem, a
        /// missing headshot or region leaves the previous image and texts in place.
        /// </summary>
        public void SetFriendItemStatus(FriendData data, bool isFriend = true)
        {
            friendData = data;

            if (!string.IsNullOrEmpty(data.Headshot))
            {
                StartCoroutine(ResourcesLoadingManager.Instance().LoadImageFromURL(Main.FriendPhotoImage, data.Headshot));
            }

            if (!string.IsNullOrEmpty(data.Region))
            {
                CountryCategory countryCategory = (CountryCategory)Enum.Parse(typeof(CountryCategory), data.Region);

                Main.LocalMapImage.sprite = Main.LocalMapSpriteList[(int)countryCategory];

                Main.StageLVText.text = "" + data.Stage;
            }

            Main.FriendNicknameText.text = data.Nickname + "#" + data.HashTag;

            DateTime lastLogin = data.LastLogin != null ? (DateTime)data.LastLogin : DateTime.Now;
            DateTime localLogin = UnitySingleton<PlayerData>.Instance.FriendData.TimeNow;

            var time = localLogin - lastLogin;

            if (time.Days >= 10)
            {
                Main.LastLoginTimeText.text = "10";
                Main.LastLoginTimeUnitText.text = GameData.GameTextList["TM_DayAgo"].Text;
            }
            else if (time.Days > 0)
            {
                Main.LastLoginTimeText.text = time.Days.ToString();
                Main.LastLoginTimeUnitText.text = GameData.GameTextList["TM_Day"].Text;
            }
            else if (time.Hours > 0)
            {
                Main.LastLoginTimeText.text = time.Hours.ToString();
                Main.LastLoginTimeUnitText.text = GameData.GameTextList["TM_HourAgo"].Text;
            }
            else
            {
                Main.LastLoginTimeText.text = time.Minutes.ToString();
                Main.LastLoginTimeUnitText.text = GameData.GameTextList["TM_MinuteAgo"].Text;
            }

            // The join button is only switched on here, never off, so a reused row keeps it
            // visible.
            if (!isFriend)
            {
                Main.JoinBtn.gameObject.SetActive(true);
            }
        }
        #endregion

        #region [PrivateField]
        /// <summary>
        /// Set by both drawing methods; the join and delete callbacks read it when Yes is pressed.
        /// </summary>
        private FriendData friendData;
        private Guid friendMemberID;

        #endregion

        #region [PrivateMethod]

        #endregion
    }
}
