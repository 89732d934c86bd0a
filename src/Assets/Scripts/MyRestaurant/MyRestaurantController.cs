/*
 * Runs the player's own restaurant screen. On start it starts the sky and transport controllers
 * and calls InitMyRestaurant, which waits for the data loader singleton to refresh. It then picks
 * the restaurant to show, wires the inside and switch buttons and builds that restaurant's object
 * under the show-mode container. SwitchRestaurant steps through the loader's restaurant list and
 * keeps each built object in a pool, so a restaurant seen before is shown again rather than
 * rebuilt. Making a restaurant active needs a confirmation, then a server request in a coroutine.
 * The UI_ methods swap panels between show and decoration modes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;
using TMPro;
using Newtonsoft.Json;
using Facebook.Unity;
using Assets.Resource.MainMenu;
using Assets.Resource.Common.Script.DataAccess.BearClient;

public class MyRestaurantController : MonoBehaviour
{
    #region 子物件控制器

    [Header("[天空Controller]")]
    public SkyController SkyController;
    [Header("[交通工具Controller]")]
    public TransportationController TransportationController;
    [Header("[好友餐聽Controller]")]
    public FriendRestaurantController FriendRestaurantController;

    #endregion 子物件控制器

    [Header("[主物件]")]
    public MainComponent Main;
    [Header("餐廳雜項物件")]
    [SerializeField]
    public RestaurantItem RestaurantItems;
    /// <summary>
    /// Position used to step through MyRestaurantList and to key RestaurantObjectPool. When
    /// InitMyRestaurant runs with usingActive false, it is taken from the decoration scroll's
    /// restaurant Index field instead.
    /// </summary>
    int CurrentRestaurantIndex;
    public RestaurantData CurrentRestaurant;
    /// <summary>
    /// Every restaurant object created with isMine true. RefreshRestaurantAfterBuy destroys all of
    /// them.
    /// </summary>
    public List<GameObject> RestaurantObjList;

    /// <summary>
    /// Restaurant objects already built, keyed by CurrentRestaurantIndex, so switching back to a
    /// restaurant reactivates its object.
    /// </summary>
    Dictionary<int, GameObject> RestaurantObjectPool = new Dictionary<int, GameObject>();
    #region StartUp

    /// <summary>
    /// Open and closed targets for SwitchInfoMenu. Only the Y value differs, 3.932292 against 15.
    /// </summary>
    Vector3 infoMenuPosO = new Vector3(-2.369792f, 3.932292f, 90);
    Vector3 infoMenuPosC = new Vector3(-2.369792f, 15f, 90);
    Coroutine canvasMove;



    void Awake()
    {
    }
    // Start is called before the first frame update
    void Start()
    {
        SkyController.StartSkyController();
        TransportationController.StartTransportationController();
 
        TransportationController.SetCheckPosFrequency(2f);
        TransportationController.HotAirBalloonController.SetBoundSpawnPos(false);
        Main.MountainAni.SetTrigger("TriggerStart");
        // true selects the restaurant whose IsUsing flag is set.
        InitMyRestaurant(true);
    }

    /// <summary>
    /// The whole body is wrapped in an action that SortData runs only after the loader has
    /// refreshed from PlayerData, so RecipeCount and MyRestaurantList are current when it reads
    /// them.
    /// </summary>
    public void InitMyRestaurant(bool usingActive)
    {
        Action action = () =>
            {
                // Clearing first keeps repeated calls, such as the one after a purchase, from
                // stacking handlers on the same button.
                RestaurantItems.BTN_Inside.onClick.RemoveAllListeners();
                // With zero recipes the button shows an alert instead of changing scene.
                if (UnitySingleton<MyRestaurantDataLoader>.Instance.RecipeCount == 0)
                {
                    RestaurantItems.BTN_Inside.onClick.AddListener(delegate () {

                        HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Alert", "TM_DontHaveRecipe");

                    });
                }
                else
                {
                    RestaurantItems.BTN_Inside.onClick.AddListener(delegate ()
                    {
                        // The target scene has to be set on ChangeScene before OnMouseUp triggers
                        // the change.
                        RestaurantItems.BTN_Inside.gameObject.GetComponent<ChangeScene>().SceneName = "MyRestaurant Inner";
                        RestaurantItems.BTN_Inside.gameObject.GetComponent<ChangeScene>().OnMouseUp();
                    });
                }


                // Switching is offered only when there are at least two restaurants to cycle
                // through.
                if (UnitySingleton<MyRestaurantDataLoader>.Instance.MyRestaurantList.Count > 1)
                {
                    RestaurantItems.SwitchButton.SetActive(true);
                }
                else
                {
                    RestaurantItems.SwitchButton.SetActive(false);
                }

                

                if (usingActive)
                {
                    // If more than one restaurant is flagged IsUsing, the last one in the list
                    // wins. If none is flagged, CurrentRestaurant and the index keep whatever they
                    // held before.
                    var list = UnitySingleton<MyRestaurantDataLoader>.Instance.MyRestaurantList.Where(c => c.IsUsing == true);
                    foreach (var restaurant in list)
                    {
                        CurrentRestaurant = restaurant;
                        CurrentRestaurantIndex = UnitySingleton<MyRestaurantDataLoader>.Instance.MyRestaurantList.IndexOf(restaurant);
                    }
                }
                else
                {
                    // Here the restaurant is chosen by its Index field through the decoration
                    // scroll's CloneCallerRestaurant, not by its list position.
                    CurrentRestaurantIndex = RestaurantItems.DecorationScroll.CloneCallerRestaurant.Index;
                    var list = UnitySingleton<MyRestaurantDataLoader>.Instance.MyRestaurantList.Where(c => c.Index == CurrentRestaurantIndex);

                    foreach (var restaurant in list)
                    {
                        CurrentRestaurant = restaurant;
                    }


                }

                // For the active restaurant the marker is shown and the activate button is
                // disabled, since it is already active.
                if (CurrentRestaurant.IsUsing)
                {
                    RestaurantItems.IsActiveObj.SetActive(true);
                    RestaurantItems.ButtonActive.interactable = false;
                }
                else
                {
                    RestaurantItems.IsActiveObj.SetActive(false);
                    RestaurantItems.ButtonActive.interactable = true;
                }

                RestaurantItems.RestaurantObj = InstantiateRestaurant(CurrentRestaurant,RestaurantItems.Collection_ShowMode, RestaurantState.Show,true);
                RestaurantItems.RestaurantObj.GetComponent<Restaurant>().AssignRestaurant(CurrentRestaurant);
                // Reloads the decoration scroll from the freshly sorted loader data, then sets its
                // button materials and its floor.
                RestaurantItems.DecorationScroll.CloneDataFromLoader();
                RestaurantItems.DecorationScroll.SetButtonMateria(CurrentRestaurant);
                RestaurantItems.DecorationScroll.SetFloor(UnitySingleton<MyRestaurantDataLoader>.Instance.FloorMaterial.DecorationID);
            };
        UnitySingleton<MyRestaurantDataLoader>.Instance.SortData(action);

    }

    /// <summary>
    /// value is the step taken through the list. Example with 3 restaurants: from index 2 with
    /// value 1, Index becomes 3, which is at least the count, so it wraps to 0. From 0 with value
    /// -1 it becomes -1 and wraps to 2. Any result past the end goes to 0 and any negative result
    /// goes to the last index.
    /// </summary>
    public void SwitchRestaurant(int value)
    {
      
        // The object built by InitMyRestaurant is not pooled yet, so it is added the first time
        // the player switches away from it.
        if(!RestaurantObjectPool.ContainsKey(CurrentRestaurantIndex))
        {
            RestaurantObjectPool.Add(CurrentRestaurantIndex, RestaurantItems.RestaurantObj);
        }
        RestaurantObjectPool[CurrentRestaurantIndex].SetActive(false);

        int Index = CurrentRestaurantIndex + value;

        if(Index >= UnitySingleton<MyRestaurantDataLoader>.Instance.MyRestaurantList.Count)
        {
            Index = 0;
        }else if(Index < 0)
        {
            Index = UnitySingleton<MyRestaurantDataLoader>.Instance.MyRestaurantList.Count - 1;
        }

        CurrentRestaurantIndex = Index;  

        // A pooled object is reused and reactivated, so a restaurant is never built twice while it
        // is in the pool.
        if (RestaurantObjectPool.ContainsKey(CurrentRestaurantIndex))
        {      
            CurrentRestaurant = UnitySingleton<MyRestaurantDataLoader>.Instance.MyRestaurantList[CurrentRestaurantIndex];
            RestaurantObjectPool[CurrentRestaurantIndex].SetActive(true);
            RestaurantItems.RestaurantObj = RestaurantObjectPool[CurrentRestaurantIndex];

        }
        else
        {
            CurrentRestaurant = UnitySingleton<MyRestaurantDataLoader>.Instance.MyRestaurantList[CurrentRestaurantIndex];
            GameObject RestaurantClone =  InstantiateRestaurant(CurrentRestaurant, RestaurantItems.Collection_ShowMode, RestaurantState.Show, true);
            RestaurantObjectPool.Add(CurrentRestaurantIndex, RestaurantClone);
            RestaurantItems.RestaurantObj = RestaurantClone;
        }

        // Points the decoration scroll at the newly shown restaurant so decoration actions apply
        // to it.
        RestaurantItems.DecorationScroll.CloneCallerRestaurant = CurrentRestaurant;
        RestaurantItems.DecorationScroll.CurrentRestaurantIndex = CurrentRestaurant.Index;

        // Updates the active marker and the activate button for the newly shown restaurant.
        if (CurrentRestaurant.IsUsing)
        {
            RestaurantItems.IsActiveObj.SetActive(true);
            RestaurantItems.ButtonActive.interactable = false;
        }
        else
        {
            RestaurantItems.IsActiveObj.SetActive(false);
            RestaurantItems.ButtonActive.interactable = true;
        }
        RestaurantItems.DecorationScroll.SetButtonMateria(CurrentRestaurant);
    }



    /// <summary>
    /// Loads the prefab whose path ends in "Restaurant_" plus the RestaurantType, so a type of 2
    /// loads "MyRestaurant/Prefab/Restaurant/Restaurant_2". It is placed at (0,185), and because
    /// SetParent passes false, that becomes its local position under parent.
    /// </summary>
    public GameObject InstantiateRestaurant(RestaurantData restaurant,GameObject parent,RestaurantState state,bool isMine)
   {
        GameObject RestaurantPrefab = Resources.Load<GameObject>("MyRestaurant/Prefab/Restaurant/Restaurant_" + restaurant.RestaurantType);
        GameObject RestaurantObj = Instantiate(RestaurantPrefab, new Vector2(0, 185), Quaternion.identity);
        //儲存全部餐廳物件
        if (isMine)
        {
            // Only objects marked as mine are tracked, so RefreshRestaurantAfterBuy destroys only
            // these.
            RestaurantObjList.Add(RestaurantObj);
        }
        RestaurantObj.transform.SetParent(parent.transform, false);
        RestaurantObj.GetComponent<Restaurant>().AssignRestaurant(restaurant);
        RestaurantObj.GetComponent<Restaurant>().State = state;

        return RestaurantObj;
    }

    /// <summary>
    /// Same as the overload above but also sets the name label. isMine defaults to false, so these
    /// objects are not tracked for destruction unless the caller asks.
    /// </summary>
    public GameObject InstantiateRestaurant(string name, RestaurantData restaurant, GameObject parent, RestaurantState state, bool isMine = false)
    {
        GameObject restaurantObj = InstantiateRestaurant(restaurant, parent, state, isMine);
   
        restaurantObj.GetComponent<Restaurant>().InitRestaurantNameText(name);

        return restaurantObj;
    }

    /// <summary>
    /// Destroys every tracked object and empties the pool so that no pooled entry refers to a
    /// destroyed object. It then rebuilds from fresh data around the active restaurant.
    /// </summary>
    public void RefreshRestaurantAfterBuy()
    {     
        foreach(var restaurantObj in RestaurantObjList)
        {
            Destroy(restaurantObj);
        }
        RestaurantObjectPool.Clear();
        InitMyRestaurant(true);
    }

    /// <summary>
    /// The coroutine starts only if the player confirms the hint frame. CurrentRestaurant.Index is
    /// read when the confirmation runs, not when the frame opens.
    /// </summary>
    public void SetRestaurantActiveAsync()
    {
        Action action = delegate () {
            StartCoroutine(SetRestaurantActiveAsyncIE(CurrentRestaurant.Index));
        };
        HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Hint", "TM_CheckSetRestaurant", "TM_Yes", "TM_No", action);
    }
    /// <summary>
    /// Shows the loading indicator while the POST is pending. On failure nothing local changes
    /// apart from closing the indicator.
    /// </summary>
    public IEnumerator SetRestaurantActiveAsyncIE(int index)
    {
        SetRestaurantActiveRequest setRestaurantActiveRequest = new SetRestaurantActiveRequest();
        setRestaurantActiveRequest.RestaurantIndex = index;

        var setRestaurantActiveResponse = Assets.Resource.Common.Script.DataAccess.BearClient.BearClient.POSTAsync<SetRestaurantActiveRequest, SetRestaurantActiveResponse>(setRestaurantActiveRequest);
        ToolFunction.LoadingPaw_Open();
        yield return setRestaurantActiveResponse;
        ToolFunction.LoadingPaw_Close();
        if (setRestaurantActiveResponse.Current.IsSuccess)
        {
            // Clearing every flag before setting the current one leaves exactly one restaurant
            // marked as using in the local list.
            foreach (var restaurant in UnitySingleton<MyRestaurantDataLoader>.Instance.MyRestaurantList)
            {
                restaurant.IsUsing = false;
            }
            CurrentRestaurant.IsUsing = true;
            RestaurantItems.IsActiveObj.SetActive(true);
            RestaurantItems.ButtonActive.interactable = false;
            Action action = delegate () {
                RestaurantItems.DecorationScroll.CloneDataFromLoader();
            };
            // Re-sorting pulls fresh data from PlayerData, and the decoration scroll is reloaded
            // only after that refresh finishes.
            UnitySingleton<MyRestaurantDataLoader>.Instance.SortData(action);
            Debug.Log("設定成功");
        }
    }

    public RestaurantData GetCurrentRestaurantData()
    {
        return CurrentRestaurant;
    }

    /// <summary>
    /// Reads the Restaurant component of the currently displayed object, not the data record.
    /// </summary>
    public Restaurant GetCurrentRestaurant()
    {
        return RestaurantItems.RestaurantObj.GetComponent<Restaurant>();
    }

    public void RefreshRestaurant(RestaurantData data)
    {
        // Applies data to the displayed restaurant object through its Recover method.
        RestaurantItems.RestaurantObj.GetComponent<Restaurant>().Recover(data);
    }

    public void BannerPrepare()
    {
        HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Hint", "TM_BannerPrepare");
    }

    #endregion

    #region UI_Action

    /// <summary>
    /// Puts the displayed restaurant into Decorate state, hides the switch, activate and inside
    /// controls, and stops the transport controller while decorating.
    /// </summary>
    public void UI_DecorationMode()
    {
        RestaurantItems.RestaurantObj.GetComponent<Restaurant>().State = RestaurantState.Decorate;
        RestaurantItems.SwitchButton.SetActive(false);
        RestaurantItems.Collection_DecUI.SetActive(true);
        RestaurantItems.Collection_MyRestaurantUI.SetActive(false);
        RestaurantItems.ButtonActive.gameObject.SetActive(false);
        RestaurantItems.ButtonInSideObj.SetActive(false);
        Main.BlurImageObj.SetActive(false);
        TransportationController.StopTransportationController();
    }

    /// <summary>
    /// Both branches restore the same show-mode UI and restart transport. Only the Decorate branch
    /// also sets the restaurant state back to Show.
    /// </summary>
    public void UI_ReturnShowMode()
    {

            if (RestaurantItems.RestaurantObj.GetComponent<Restaurant>().State == RestaurantState.Decorate)
            {
                if (UnitySingleton<MyRestaurantDataLoader>.Instance.MyRestaurantList.Count > 1)
                {
                    RestaurantItems.SwitchButton.SetActive(true);
                }
                else
                {
                    RestaurantItems.SwitchButton.SetActive(false);
                }
                RestaurantItems.RestaurantObj.GetComponent<Restaurant>().State = RestaurantState.Show;
                RestaurantItems.Collection_MyRestaurantUI.SetActive(true);
                RestaurantItems.Collection_DecUI.SetActive(false);
                RestaurantItems.ButtonActive.gameObject.SetActive(true);
                RestaurantItems.ButtonInSideObj.SetActive(true);
                TransportationController.StartTransportationController();
                RestaurantItems.DecorationScroll.ClearPanel();
                RestaurantItems.CloseButton.SetActive(false);
                RestaurantItems.DecorationPanel.SetActive(false);
            }
            else
            {
                if (UnitySingleton<MyRestaurantDataLoader>.Instance.MyRestaurantList.Count > 1)
                {
                    RestaurantItems.SwitchButton.SetActive(true);
                }
                else
                {
                    RestaurantItems.SwitchButton.SetActive(false);
                }
                RestaurantItems.Collection_MyRestaurantUI.SetActive(true);
                RestaurantItems.Collection_DecUI.SetActive(false);
                RestaurantItems.ButtonActive.gameObject.SetActive(true);
                RestaurantItems.ButtonInSideObj.SetActive(true);
                TransportationController.StartTransportationController();
                RestaurantItems.DecorationScroll.ClearPanel();
                RestaurantItems.CloseButton.SetActive(false);
                RestaurantItems.DecorationPanel.SetActive(false);
            }

        

    }

    public void CloseToggle()
    {
        RestaurantItems.RestaurantObj.GetComponent<Restaurant>().State = RestaurantState.Show;
    }

    /// <summary>
    /// Shows the blur while the canvas moves to Y = pos and hides it in the completion callback.
    /// StopAllCoroutines halts every coroutine this component is running, including a pending
    /// SetRestaurantActiveAsyncIE, before the move starts.
    /// </summary>
    public void ChangeCanvasPos(int pos)
    {
        Main.BlurImageObj.SetActive(true);
        Vector3 MoveToPos = new Vector3(0, pos, 0);
        Action CompletAction = delegate {
            Main.BlurImageObj.SetActive(false);
        };
        StopAllCoroutines();
        Item.MoveItem(this, Main.Canvas, MoveToPos, 0.5f, CompletAction);
    }

    /// <summary>
    /// Eases the info menu to the open or closed position with a duration argument of 1 and a
    /// bounce curve.
    /// </summary>
    public void SwitchInfoMenu(bool open)
    {
        if (open)
        {
            Main.InfoMenuObj.GetComponent<EasingFunc>().Init(infoMenuPosO, 1f, EasingOption.Bounce);
            Main.InfoMenuObj.GetComponent<EasingFunc>().DoUpAction();
        }
        else
        {
            Main.InfoMenuObj.GetComponent<EasingFunc>().Init(infoMenuPosC, 1f, EasingOption.Bounce);
            Main.InfoMenuObj.GetComponent<EasingFunc>().DoUpAction();
        }
    }



    #endregion UI_Action

    #region Structure

    /// <summary>
    /// Inspector references for scene-wide objects.
    /// </summary>
    [Serializable]
     public struct MainComponent
     {
        public GameObject Canvas;
        public GameObject InfoMenuObj;
        public GameObject BlurImageObj;
        public Animator MountainAni;

     }

    /// <summary>
    /// Inspector references for the restaurant view. RestaurantObj is reassigned at run time to
    /// whichever restaurant object is shown.
    /// </summary>
    [Serializable]
    public struct RestaurantItem
    {
        public GameObject SwitchButton;
        public GameObject RestaurantObj;
        public GameObject Collection_DecUI;
        public GameObject Collection_ShowMode;
        public GameObject Collection_MyRestaurantUI;
        public GameObject CloseButton;
        public GameObject IsActiveObj;
        public GameObject ButtonInSideObj;
        public GameObject DecorationPanel;
        public MyRestaurantShopList DecorationScroll;
        public Button BTN_Inside,ButtonActive, ButtonMateria;
    }

    #endregion Structure
}
