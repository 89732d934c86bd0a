/*
 * Shows friend or recommended restaurants. InitFriendRestaurant loads the list for a category,
 * fills its InfiniteScroll and builds the first restaurant. CreateFriendRestaurantObj replaces the
 * displayed restaurant and remembers whose it is. LikeFriendRestaurant posts a like for that
 * remembered member, updates the cached entry and hands the like button to Item.MoveItem, and
 * SwitchInfoMenu moves the list panel open or closed. The category value doubles as the index into
 * ItemControllerLimitedArray, PanelObjArray, ScrollPanelObj, RestaurantPos and LikeBtn, so each
 * array needs an entry per category. Both categories read the same
 * PlayerData.FriendData.Data_Restaurant list.
 */
using Assets.Resource.Common;
using Assets.Resource.Common.Script.DataAccess.BearClient;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class FriendRestaurantController : MonoBehaviour
{
    /// <summary>
    /// 切換朋友或推薦餐廳的分類
    /// </summary>
    public enum SocialRestaurantCategory
    {
        /// <summary>
        /// FriendRestaurant is 0 and RecommendRestaurant is 1, and these numbers are used directly
        /// as array indexes.
        /// </summary>
        FriendRestaurant,
        RecommendRestaurant
    }

    [Header("[MyRestaurantController]")]
    private MyRestaurantController myRestaurantController;

    [Header("[ItemControllerLimited]")]
    public ItemControllerLimited[] ItemControllerLimitedArray;

    [Header("[主物件]")]
    public MainComponent Main;

    [System.Serializable]
    public struct MainComponent
    {
        public GameObject[] ScrollPanelObj;
        public GameObject RestaurantObj;
        public GameObject[] RestaurantPos;
        public Button[] LikeBtn;

        /// <summary>
        /// 如果沒有顯示朋友or推薦餐廳就顯示這個字樣
        /// </summary>
        public Image NoFriendsImage;
    }

    [Header("[PanelObj]")]
    public GameObject[] PanelObjArray;
    [Header("[Image_Blur]")]
    public GameObject BlurImageObj;

    /// <summary>
    /// 當前拜訪的朋友餐廳Key(DB的MemberID)
    /// </summary>
    private System.Guid CurrentFriendMemberID;
    /// <summary>
    /// 當前讀取的餐廳類別
    /// </summary>
    private int currentRestaurantType;
    /// <summary>
    /// 當前社交餐廳類別
    /// </summary>
    private SocialRestaurantCategory currentSocialRestaurant;

    /// <summary>
    /// Open and closed world positions of the scroll panel; the closed one is 3 units lower.
    /// </summary>
    private Vector3 infoMenuPosO = new Vector3(0, 0, 90);
    private Vector3 infoMenuPosC = new Vector3(0, -3, 90);

    private void Awake()
    {
        // The main camera must carry MyRestaurantController, because CreateFriendRestaurantObj
        // builds restaurants through it.
        myRestaurantController = Camera.main.GetComponent<MyRestaurantController>();
    }

    public void InitFriendRestaurant(int type)
    {
        currentRestaurantType = type;
        // The int is cast straight to the enum. A value other than 0 or 1 matches no switch case,
        // so no data is requested and every panel stays hidden.
        currentSocialRestaurant = (SocialRestaurantCategory)type;

        // All panels are hidden before the asynchronous load. If the list comes back empty, only
        // NoFriendsImage is shown.
        foreach (GameObject obj in PanelObjArray)
        {
            obj.SetActive(false);
        }

        System.Action onDataLoaded = () =>
        {
            if (UnitySingleton<PlayerData>.Instance.FriendData.Data_Restaurant == null || UnitySingleton<PlayerData>.Instance.FriendData.Data_Restaurant.Count == 0)
            {
                Main.NoFriendsImage.gameObject.SetActive(true);
                return;
            }

            Main.NoFriendsImage.gameObject.SetActive(false);
            ToolFunction.LoadingPaw_Open();

            // Max is set to the list length before OnReset, so the reset scroll is sized to the
            // loaded restaurants.
            ItemControllerLimitedArray[type].Max = UnitySingleton<PlayerData>.Instance.FriendData.Data_Restaurant.Count;
            ItemControllerLimitedArray[type].OnReset();

            FriendRestaurantData data = UnitySingleton<PlayerData>.Instance.FriendData.Data_Restaurant[0];

            PanelObjArray[type].SetActive(true);
            Main.ScrollPanelObj[type].SetActive(true);
            ///查看內容裡面的餐廳物件有沒有給InfiniteScroll obj物件佔用掉
            if (ItemControllerLimitedArray[type].gameObject.transform.childCount > 0)
            {
                // Going through the first scroll item also runs that item's OnClickBtn selection
                // callback. When the scroll has no items yet, the first list entry is built
                // directly.
                ItemControllerLimitedArray[type].gameObject.transform.GetChild(0).GetComponent<Assets.Resource.MyRestaurant.FriendRestaurantItem>().ShowPlayerRestaurant();
            }
            else
            {
                CreateFriendRestaurantObj(data);
            }

            ItemControllerLimitedArray[type].GetComponent<Assets.Resource.Common.InfiniteScroll>().RefreshItem();
            ToolFunction.LoadingPaw_Close();
        };

        switch (type)
        {
            case (int)SocialRestaurantCategory.FriendRestaurant:
                UnitySingleton<PlayerData>.Instance.GetFriendsActiveRestaurantDataAsync(onDataLoaded);
                break;
            case (int)SocialRestaurantCategory.RecommendRestaurant:
                UnitySingleton<PlayerData>.Instance.GetRecommendRestaurantDataAsync(onDataLoaded);
                break;
        }
    }

    public void SwitchFriendRestaurantData()
    {
    }

    public void CreateFriendRestaurantObj(FriendRestaurantData data)
    {
        // A restaurant that is not in use shows an alert and returns, leaving the current
        // restaurant and CurrentFriendMemberID unchanged.
        if (!data.IsUsing)
        {
            HintFrame.InstantiateFrame(HintFrameType.Normal
                    , "TM_Alert", "TM_CheckNoResults", "TM_OK", null);
            return;
        }

        Destroy(Main.RestaurantObj);

        CurrentFriendMemberID = data.FriendMemberID;
        // The restaurant is built at the current category's anchor, in Layout state and with the
        // friend's nickname.
        Main.RestaurantObj = myRestaurantController.InstantiateRestaurant(data.Nickname, data
            , Main.RestaurantPos[currentRestaurantType], RestaurantState.Layout);
        Main.RestaurantObj.transform.SetSiblingIndex(0);
        // The like button is shown only if this restaurant has not been liked today.
        Main.LikeBtn[currentRestaurantType].gameObject.SetActive(!data.IsLikeToday);
    }

    public void LikeFriendRestaurant()
    {
        // The like targets the cached entry for the member whose restaurant was last built. If no
        // entry matches, nothing is sent.
        var data = UnitySingleton<PlayerData>.Instance.FriendData.Data_Restaurant
            .Where(A => A.FriendMemberID.Equals(CurrentFriendMemberID)).FirstOrDefault();

        if (data == null) { return; }

        LikeFriendRestaurantRequest request = new LikeFriendRestaurantRequest();
        request.LikeMemberID = CurrentFriendMemberID;

        // POST returns the response directly. A null or unsuccessful response leaves everything
        // unchanged.
        LikeFriendRestaurantResponse response = BearClient.POST<LikeFriendRestaurantRequest, LikeFriendRestaurantResponse>(request);

        if (response != null && response.IsSuccess)
        {
            // The cached entry is updated locally, so the refreshed rows show the new count
            // without a refetch; for example, 7 likes become 8.
            data.IsLikeToday = true;
            data.LikeCount += 1;
            // Disabling the Button stops further clicks from posting again while Item.MoveItem
            // runs.
            Main.LikeBtn[currentRestaurantType].enabled = false;

            // The original position and scale are saved so postAction can restore them. The hidden
            // button is then ready when CreateFriendRestaurantObj shows it for another restaurant.
            Vector3 oPosition = Main.LikeBtn[currentRestaurantType].gameObject.transform.position;
            Vector3 oScale = Main.LikeBtn[currentRestaurantType].gameObject.transform.localScale;

            System.Action postAction = new System.Action(() =>
            {
                Main.LikeBtn[currentRestaurantType].gameObject.SetActive(false);
                Main.LikeBtn[currentRestaurantType].gameObject.transform.position = oPosition;
                Main.LikeBtn[currentRestaurantType].gameObject.transform.localScale = oScale;
                Main.LikeBtn[currentRestaurantType].enabled = true;

                // The scroll is refreshed only while it is active and enabled.
                if (ItemControllerLimitedArray[currentRestaurantType].isActiveAndEnabled)
                {
                    /// 使讚數文字更新
                    ItemControllerLimitedArray[currentRestaurantType].GetComponent<Assets.Resource.Common.InfiniteScroll>().RefreshItem();
                }

                // A reward icon appears only in the friend category. Its text comes from
                // GameTextList and stays empty if the key is missing.
                if (currentSocialRestaurant == SocialRestaurantCategory.FriendRestaurant)
                {
                    /// 獎勵圖示生成
                    string rewardIconPath = "Common/Prefab/UI/RewardIcon";
                    string rewardSpritePath = "Common/Sprite/ItemIcon/Bonus";
                    GameObject newRewardObj = Instantiate(Resources.Load<GameObject>(rewardIconPath), new Vector3(0, 0, 0), Quaternion.identity);
                    newRewardObj.transform.position = this.gameObject.transform.position;
                    string temp = string.Empty;
                    if (GameData.GameTextList.ContainsKey("TM_BonusParameter5"))
                    {
                        temp = GameData.GameTextList["TM_BonusParameter5"].Text;
                    }
                    newRewardObj.GetComponent<RewardIcon>().ShowRewardResult(rewardSpritePath, temp, "BonusLikeFriend");
                }
            });

            // Passes the button, a zero position, a scale of 3, the values 0.3 and 0.5, and
            // postAction to Item.MoveItem.
            Item.MoveItem(this, Main.LikeBtn[currentRestaurantType].gameObject, new Vector3(0, 0, 0), new Vector3(3, 3, 3), 0.3f, 0.5f, postAction);
        }
    }

    public void SwitchInfoMenu(bool open)
    {
        // The blur and the panel are activated and the list refreshed before the easing starts, so
        // the panel is visible while it moves.
        BlurImageObj.SetActive(true);

        Main.ScrollPanelObj[currentRestaurantType].SetActive(true);
        ItemControllerLimitedArray[currentRestaurantType].GetComponent<Assets.Resource.Common.InfiniteScroll>().RefreshItem();

        StartCoroutine(WaitEasingFunc(open));
    }

    private IEnumerator WaitEasingFunc(bool open, float waitTime = 1)
    {
        if (open)
        {
            Main.ScrollPanelObj[currentRestaurantType].GetComponent<EasingFunc>().Init(infoMenuPosO, waitTime, EasingOption.Bounce);
            Main.ScrollPanelObj[currentRestaurantType].GetComponent<EasingFunc>().DoUpAction();
        }
        else
        {
            Main.ScrollPanelObj[currentRestaurantType].GetComponent<EasingFunc>().Init(infoMenuPosC, waitTime, EasingOption.Bounce);
            Main.ScrollPanelObj[currentRestaurantType].GetComponent<EasingFunc>().DoUpAction();
        }
        yield return new WaitForSeconds(waitTime);
        // After waitTime (1 second by default), the panel is placed exactly on its target and
        // hidden when closing, and then the blur is removed.
        Main.ScrollPanelObj[currentRestaurantType].transform.position = !open ? infoMenuPosC : infoMenuPosO;
        Main.ScrollPanelObj[currentRestaurantType].SetActive(open);
        BlurImageObj.SetActive(false);
    }
}
