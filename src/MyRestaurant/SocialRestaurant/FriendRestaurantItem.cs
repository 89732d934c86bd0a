/*
 * One row of the friend or recommended restaurant InfiniteScroll. UpdateItem binds the row to an
 * entry of PlayerData.FriendData.Data_Restaurant and caches that entry. ShowPlayerRestaurant asks
 * FriendRestaurantController to build the cached restaurant and passes the row's selection image
 * through OnClickBtn. SendFriendInvitation posts a friend request for the cached member.
 * UpdateItem must run before the other two, since both read the cached entry.
 */
using Assets.Resource.Common;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Resource.MyRestaurant
{
    public class FriendRestaurantItem : UIBehaviour, Common.IUpdateItem
    {
        [Header("[主物件]")]
        public MainComponent Main;

        [System.Serializable]
        public struct MainComponent
        {
            public Image FriendPhotoImage;
            public TextMeshProUGUI FriendNicknameText;
            public TextMeshProUGUI PrestigeLvText;
            public TextMeshProUGUI LikeCountText;
            public TextMeshProUGUI MakeFoodCountText;
            public Image SelectImage;
            public Button SendInvitationBtn;
        }

        private Common.Script.DataAccess.BearClient.FriendRestaurantData friendRestaurantData;
        private System.Guid friendMemberID;

        public Sprite DefaultHeadshot;

        public ClickBtnDelegate OnClickBtn;

        public delegate void ClickBtnDelegate(Image img);

        public void UpdateItem(int count)
        {
            // The sign of count is dropped, so -3 reads index 3. An index at or past the list
            // length leaves the row untouched; with 2 entries, count 2 changes nothing.
            if (UnitySingleton<PlayerData>.Instance.FriendData.Data_Restaurant.Count <= Mathf.Abs(count))
            {

            }
            else
            {
                var data = UnitySingleton<PlayerData>.Instance.FriendData.Data_Restaurant[Mathf.Abs(count)];
                friendRestaurantData = data;

                if (!string.IsNullOrEmpty(data.Headshot))
                {
                    // An empty or null Headshot falls back to DefaultHeadshot. Otherwise the image
                    // loads from the URL in a coroutine on this row.
                    StartCoroutine(ResourcesLoadingManager.Instance().LoadImageFromURL(Main.FriendPhotoImage, data.Headshot));
                }
                else
                {
                    Main.FriendPhotoImage.sprite = DefaultHeadshot;
                }

                // Shows the nickname and hashtag joined by "#", and the level as "Lv " followed by
                // PrestigeLV.
                Main.FriendNicknameText.text = data.Nickname + "#" + data.HashTag;
                Main.PrestigeLvText.text = "Lv " + data.PrestigeLV.ToString();
                Main.LikeCountText.text = data.LikeCount.ToString();
                Main.MakeFoodCountText.text = data.MakeFoodCount.ToString();

                // The invite button appears only for entries flagged IsAddFriend.
                Main.SendInvitationBtn.gameObject.SetActive(data.IsAddFriend);
            }
        }

        /// <summary>
        /// Infinite Scroll的使用原則
        /// </summary>
        public void UnselectItem()
        {
            Main.SelectImage.enabled = false;
        }

        public void ShowPlayerRestaurant()
        {
            // The controller is reached through the main camera's MyRestaurantController.
            FriendRestaurantController go = Camera.main.GetComponent<MyRestaurantController>().FriendRestaurantController;
            go.CreateFriendRestaurantObj(friendRestaurantData);

            // OnClickBtn is optional, and its subscriber receives this row's selection image.
            if (OnClickBtn != null)
            {
                OnClickBtn(Main.SelectImage);
            }
        }

        public void SendFriendInvitation()
        {
            Common.Script.DataAccess.BearClient.SendFriendInvitationRequest request = new Common.Script.DataAccess.BearClient.SendFriendInvitationRequest();
            request.InviteMemberID = friendRestaurantData.FriendMemberID;

            Common.Script.DataAccess.BearClient.SendFriendInvitationResponse response = Common.Script.DataAccess.BearClient.BearClient.POST<Common.Script.DataAccess.BearClient.SendFriendInvitationRequest, Common.Script.DataAccess.BearClient.SendFriendInvitationResponse>(request);

            if (response != null && response.IsSuccess)
            {
                // 取得更改好友狀態餐廳的資料
                var data = UnitySingleton<PlayerData>.Instance.FriendData.Data_Restaurant
                        .Where(A => A.FriendMemberID.Equals(friendRestaurantData.FriendMemberID)).FirstOrDefault();

                // 如果成功修改狀態則把顯示好友發送鈕的狀態改掉
                if (data != null)
                {
                    // The shared cached entry is changed too, so the button stays hidden when the
                    // scroll binds this row again through UpdateItem.
                    data.IsAddFriend = false;
                }

                Main.SendInvitationBtn.gameObject.SetActive(false);
                // 讓玩家彈出傳送框框
                HintFrame.InstantiateFrame(HintFrameType.Normal
                    , "TM_Hint", "TM_IsAlreadySendInvitation", "TM_OK");
            }
            else
            {
                // Covers both a null response and one whose IsSuccess is false.
                HintFrame.InstantiateFrame(HintFrameType.Normal
                    , "TM_Hint", "TM_FailInvitation", "TM_OK");
                Debug.Log("傳送邀請失敗!!");
            }

        }
    }
}
