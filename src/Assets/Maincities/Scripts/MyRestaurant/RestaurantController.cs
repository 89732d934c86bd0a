/*
 * Drives one restaurant view. AssignRestaurant stores a RestaurantData, and InitRestaurant draws
 * the floor sprites, the wall material and each placed decoration from it. Recover destroys the
 * placed decorations and redraws from the given data. The State setter moves the view and, in
 * Decorate mode, shows only the decoration spaces up to the current floor; in any other state it
 * hides them all. Spaces are found in DecorationSpaceList by SpaceIndex or FloorLevel, and
 * CurrentData must be assigned before State is set.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Restaurant : MonoBehaviour
{
    /// <summary>
    /// Scene references grouped for the inspector; MaskSprites and OuterSprites are indexed by
    /// floor level minus one.
    /// </summary>
    [System.Serializable]
    public struct RestaurantItems
    {
        public Sprite[] MaskSprites;
        public Sprite[] OuterSprites;
        public GameObject WallSpriteObj;
        public GameObject MaskSpriteObj;
        public GameObject OuterSpriteObj;
        public ScrollText RestaurantName;
        public Image Banner;
        public Image Materia;
    }
    [Header("餐廳的編號")]
    public int RestaurantIndex;
    [Header("餐廳的種類")]
    public string RestaurantType;
    private RestaurantState state;
    [Header("餐廳的層數")]
    [Range(1, 3)]
    public int FloorLevel;
    /// <summary>
    /// Every decoration point across all floors; lookups match its entries by SpaceIndex or
    /// FloorLevel.
    /// </summary>
    public List<DecorationSpace> DecorationSpaceList = new List<DecorationSpace>();


    [SerializeField]
    public RestaurantItems Items;


    public string WallMaterial;


    public Assets.Resource.Common.Script.DataAccess.BearClient.RestaurantData CurrentData;


	public RestaurantState State {
		get
		{
			return state;
		}
		set{
			// The view is moved only on an actual change, to y 240 for Decorate and y 180 for
			// Show; the space visibility below runs on every assignment.
			if (state != value) {
				switch (value) {
				case RestaurantState.Decorate:
					this.gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 240);
					
					break;

				case RestaurantState.Show:
					this.gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 180);
					break;
				}

			}



                state = value;
                if (state == RestaurantState.Decorate)
                {
                    // All spaces get the current data and are hidden first, so only spaces on
                    // floors up to CurrentData.FloorLevel end up visible: for floor 2, spaces of
                    // floors 1 and 2 show.
                    foreach (DecorationSpace space in DecorationSpaceList)
                    {
                        space.CurrentRestaurant = CurrentData;
                        space.gameObject.SetActive(false);
                    }

                    foreach (DecorationSpace space in GetLevelDecoration(CurrentData.FloorLevel))
                    {
                        space.gameObject.SetActive(true);
                    }
                }
                else
                {
                    // Any state other than Decorate leaves every space hidden.
                    foreach (DecorationSpace space in DecorationSpaceList)
                    {
                        space.CurrentRestaurant = CurrentData;
                        space.gameObject.SetActive(false);
                    }
            }
		}
	}

    // Use this for initialization
    public void Start()
    {

    }

    /// <summary>
    /// 取得裝潢點
    /// </summary>
    /// <param name="spaceIndex">裝潢點編號</param>
    /// <returns></returns>
    public DecorationSpace GetDecorationSpace(int spaceIndex)
    {
        DecorationSpace target = null;
        // Only an index matched by exactly one space gives a result; no match or duplicates log a
        // warning and return null.
        IEnumerable<DecorationSpace> query = DecorationSpaceList.Where(c => c.SpaceIndex == spaceIndex);

        if (query.Count() == 1)
        {
            foreach (var space in query)
            {
                target = space;
            }
        }
        else if (query.Count() > 1)
        {
            Debug.LogWarning("發生錯誤，找到的裝潢點重複(裝潢點不該有重複)");
        }
        else
        {
            Debug.LogWarning("發生錯誤，餐廳內沒有符合的裝潢點");
        }
        return target;
    }
    public List<DecorationSpace> GetLevelDecoration(int floorLevel)
    {
        List<DecorationSpace> target = new List<DecorationSpace>();
        // Includes lower floors: floorLevel 3 returns spaces with FloorLevel 1, 2 or 3.
        IEnumerable<DecorationSpace> query = DecorationSpaceList.Where(c => c.FloorLevel <= floorLevel);
        foreach (var space in query)
        {
            target.Add(space);
        }
        return target;
    }
    public void DeleteObjOnTry(int spaceIndex)
    {
        IEnumerable<DecorationSpace> query = DecorationSpaceList.Where(c => c.SpaceIndex == spaceIndex);
        // Every space with this index drops its try-on object if it holds try-on data, and its
        // try-on data is cleared either way.
        foreach (var space in query)
        {
            if (space.DecorationDataOnTry != null)
            {
                space.RemoveDecorationObj();
            }
           space.DecorationDataOnTry = null;
        }
    }


    public void Recover(Assets.Resource.Common.Script.DataAccess.BearClient.RestaurantData data)
    {
        // Destroys the GameObject of each placed decoration before redrawing; CurrentData is left
        // as it was, unlike in AssignRestaurant.
        foreach (DecorationSpace space in DecorationSpaceList)
        {
            if (space.DecorationOnSpace != null)
            {
                Destroy(space.DecorationOnSpace.gameObject);
            }
        }
       
        InitRestaurant(data);
    }
    /// <summary>
    /// 指派Data 給 Restaurant 再呼叫InitRestaurant 將目前Restaurant初始化
    /// </summary>
    /// <param name="tempData"></param>
    public void AssignRestaurant(Assets.Resource.Common.Script.DataAccess.BearClient.RestaurantData tempData)
    {
        CurrentData = tempData;
        InitRestaurant(CurrentData);
    }

    /// <summary>
    /// 設定裝潢
    /// </summary>
    /// <param name="data">餐廳Data</param>
    public void InitRestaurant(Assets.Resource.Common.Script.DataAccess.BearClient.RestaurantData data)
    {
        // The name always shows the player's nickname from PlayerData, not a value from data.
        Items.RestaurantName.TextDetail = UnitySingleton<PlayerData>.Instance.Nickname;


        // data.FloorLevel starts at 1, so floor 1 picks element 0 of each sprite array.
        Items.MaskSpriteObj.GetComponent<Image>().sprite = Items.MaskSprites[data.FloorLevel - 1];
        Items.OuterSpriteObj.GetComponent<Image>().sprite = Items.OuterSprites[data.FloorLevel - 1];

        SetMateria(data.WallMaterial);

        //設定裝潢
        foreach (var item in data.Dic_PositionItem)
        {
            // Each key of Dic_PositionItem must match exactly one space's SpaceIndex, since
            // GetDecorationSpace returns null otherwise.
            DecorationSpace tempSpace = GetDecorationSpace(item.Key);
            tempSpace.SetDecoration(item.Value);
        }
    }

    /// <summary>
    /// 初始化餐廳名稱
    /// </summary>
    /// <param name="text"></param>
    public void InitRestaurantNameText(string text)
    {
        Items.RestaurantName.TextDetail = text;
    }
    public void SetMateria(Assets.Resource.Common.Script.DataAccess.BearClient.DecorationData data)
    {
        // The sprite is loaded from Resources by DecorationID; an ID with no matching sprite gives
        // a null sprite.
        Items.Materia.sprite = Resources.Load<Sprite>("MyRestaurant/Sprite/WallMateria/" + data.DecorationID);
    }
    public void SetBanner(Assets.Resource.Common.Script.DataAccess.BearClient.DecorationData data)
    {
        Items.Banner.sprite = Resources.Load<Sprite>("MyRestaurant/Sprite/Banner/" + data.DecorationID);
    }
}
