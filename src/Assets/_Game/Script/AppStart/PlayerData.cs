/*
 * Caches the player's server-side state (currency, energy, recipes, kitchenware, ingredients,
 * achievements, friends, VIP meal, tea, mini game play times) in one persistent singleton and
 * refreshes it through BearClient requests. Many property getters fetch before returning: they
 * start a coroutine, or call a method, that issues a blocking POST, so the field is filled before
 * the getter returns. The coroutines ending in Async instead yield on POSTAsync and show the
 * loading paw while they wait. Each one raises TransportingMissionCount before the wait and lowers
 * it afterwards. Callbacks they receive are queued on DelegateSpace and run only when the count
 * falls back to zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Application = UnityEngine.Application;
using Assets.Resource.Common.Script.DataAccess.BearClient;
using Assets.Resource.Common.Script.DataAccess.LocalBearClient;
using Assets.Resource.Common.Script.DataAccess.LocalBearClientDataModel;

/// <summary>
/// Nested data structs reach the running object through UnitySingleton&lt;PlayerData&gt;.Instance
/// rather than through a reference to their owner, so their setters assume the singleton exists.
/// </summary>
public class PlayerData : UnitySingleton<PlayerData>
{
    public string MemberID { get; set; }
    public string Nickname { get; set; }
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt HashTag { get; set; }
    /// <summary>
    /// Both stay null until GetPlayerInfo succeeds or an upgrade or purchase response writes back
    /// the server's balances.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredLong? Player_Diamond { get; set; }
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredLong? Player_Money { get; set; }
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt player_Energy;
    /// <summary>
    /// Read-only; the value is only written by the energy refresh coroutine.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Player_Energy
    {
        // UpdatePlayerEnergy starts a coroutine whose blocking POST runs before its first yield,
        // so player_Energy is already updated when this returns; each read costs one server round
        // trip.
        get { UpdatePlayerEnergy(); return player_Energy; }
    }
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt player_MiniGameEnergy;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Player_MiniGameEnergy
    {
        // Each read issues a blocking GetPlayerMiniGamePlayTimes request; that method writes
        // through the setter, not this getter, so there is no recursion.
        get { GetPlayerMiniGamePlayTimes(); return player_MiniGameEnergy; }
        set { player_MiniGameEnergy = value; }
    }

    private DateTime? player_MiniGameEnergyRecoverTime;

    public DateTime? Player_MiniGameEnergyRecoverTime
    {
        // Reads the same request as Player_MiniGameEnergy, so reading both properties sends two
        // requests.
        get { GetPlayerMiniGamePlayTimes(); return player_MiniGameEnergyRecoverTime; }
        set { player_MiniGameEnergyRecoverTime = value; }
    }

    /// <summary>
    /// Overwritten by every successful mini game play-times response (get, add by vitamin B, add by
    /// ad, subtract).
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt RemainWatchADTimes;
    
    TimeSpan player_EnergyRecoverTime;
    public TimeSpan Player_EnergyRecoverTime
    {
        // Triggers the same energy refresh as Player_Energy, so the span is recomputed against the
        // current clock on every read.
        get { UpdatePlayerEnergy(); return player_EnergyRecoverTime; }
    }

    public List<IngredientData> data_Ingredient = new List<IngredientData>();
    public List<IngredientData> Data_Ingredient
    {
        // Refreshes through a coroutine whose blocking POST runs before its first yield, so the
        // returned list is the freshly fetched one.
        get { RefreshIngredientData(); return data_Ingredient; }
        set { data_Ingredient = value; }
    }
    public Dictionary<string, IngredientData> dic_Ingredient = new Dictionary<string, IngredientData>();
    /// <summary>
    /// Unlike Data_Ingredient, this getter sends no request; it returns whatever the last
    /// ingredient refresh stored.
    /// </summary>
    public Dictionary<string, IngredientData> Dic_Ingredient
    {
        get
        {
            return dic_Ingredient;
        }

        set
        {
            dic_Ingredient = value;
        }
    }
  
    

    public List<IngredientPriceData> data_IngredientPrice = new List<IngredientPriceData>();
    public List<IngredientPriceData> Data_IngredientPrice
    {
        get { RefreshIngredientPriceData(); return data_IngredientPrice; }
        set { data_IngredientPrice = value; }
    }
    public Dictionary<string, IngredientPriceData> dic_IngredientPrice = new Dictionary<string, IngredientPriceData>();
    public Dictionary<string, IngredientPriceData> Dic_IngredientPrice
    {
        get
        {
            // Refreshes before returning; the refresh writes through Data_IngredientPrice's
            // setter, which does not fetch again.
            RefreshIngredientPriceData();
            return dic_IngredientPrice;
        }

        set
        {
            dic_IngredientPrice = value;
        }
    }

    DataStruct_Assistant data_Assistant;
    /// <summary>
    /// DataStruct_Assistant is a struct, so callers get a copy; changing the copy's fields does not
    /// change the cached data.
    /// </summary>
    public DataStruct_Assistant Data_Assistant
    {
        get
        {
            RefreshAssistantData();
            return data_Assistant;
        }
    }

    public List<RecipeData> data_Recipe = new List<RecipeData>();
    public List<RecipeData> Data_Recipe
    {
        get {
            // Every read sends a blocking request and rebuilds dic_Recipe.
            GetRecipeData();
            return data_Recipe; }
        set { data_Recipe = value; }
    }
    public Dictionary<string, RecipeData> dic_Recipe = new Dictionary<string, RecipeData>();
    public Dictionary<string, RecipeData> Dic_Recipe
    {
        get
        {
            // Same blocking refresh as Data_Recipe, which also replaces data_Recipe.
            GetRecipeData();
            return dic_Recipe;
        }

        set
        {
            dic_Recipe = value;
        }
    }
    
    public List<KitchenwareData> data_Kitchenware = new List<KitchenwareData>();
    /// <summary>
    /// Reads refetch the whole kitchenware list, since the request is sent with an empty TypeList.
    /// </summary>
    public List<KitchenwareData> Data_Kitchenware
    {
        get
        {
            GetKitchenwareData();
            return data_Kitchenware;
        }

        set
        {
            data_Kitchenware = value;
        }
    }
    public Dictionary<string, KitchenwareData> dic_Kitchenware = new Dictionary<string, KitchenwareData>();
    /// <summary>
    /// Keys are the string form of each entry's Type, not an ID field.
    /// </summary>
    public Dictionary<string, KitchenwareData> Dic_Kitchenware
    {
        get
        {
            GetKitchenwareData();
            return dic_Kitchenware;
        }

        set
        {
            dic_Kitchenware = value;
        }
    }

    /// <summary>
    /// Assigned straight from the async response, so it is null if the request produced no
    /// response.
    /// </summary>
    public GetMyRestaurantDataResponse MyRestaurantData;
    public GetAllDecorationDataResponse AllDecorationData;
    /// <summary>
    /// Set only by CheckOverflowIE when a response arrives; otherwise it keeps its last value.
    /// </summary>
    public bool IngredientOverflow;
    
    List<string> miniGameRecipeIDs;
    public List<string> MiniGameRecipeIDs
    {
        // Fetches first; if the response is null or unsuccessful the previous list (initially
        // null) is returned.
        get { GetMiniGameRecipeData(); return miniGameRecipeIDs; }
        set { miniGameRecipeIDs = value; }
    }
    string restaurantRecipeID;
    public string RestaurantRecipeID
    {
        // Fetches first and keeps the previous value when the request fails.
        get { GetRestaurantRecipeData(); return restaurantRecipeID; }
        set { restaurantRecipeID = value; }
    }
    List<RestaurantTableFoodData> restaurantTableFoodDataList;
    public List<RestaurantTableFoodData> RestaurantTableFoodDataList
    {
        // Fetches first and keeps the previous list when the request fails.
        get { GetRestaurantTableFood(); return restaurantTableFoodDataList; }
        set { restaurantTableFoodDataList = value; }
    }

    WeeklyActivityRewardData dailyPrize;
    /// <summary>
    /// Plain store, filled only by CheckDailyPrizeAsync on success; it does not fetch on read.
    /// </summary>
    public WeeklyActivityRewardData DailyPrize
    {
        get { return dailyPrize; }
        set { dailyPrize = value; }
    }
    
    List<WeeklyActivityRewardData> hotAirBalloonPrizeList;
    /// <summary>
    /// Plain store, filled only by CheckHotAirBalloonPrizeAsync on success.
    /// </summary>
    public List<WeeklyActivityRewardData> HotAirBalloonPrizeList
    {
        get { return hotAirBalloonPrizeList; }
        set { hotAirBalloonPrizeList = value; }
    }

    /// <summary>
    /// Counters whose property names are looked up by string in GetAchievementFinish, so renaming a
    /// property breaks those lookups.
    /// </summary>
    public AchievementConditionData PlayerAchievementData = new AchievementConditionData();
    /// <summary>
    /// Server IDs already recorded; hasNewAchievementServerID also adds to it locally, and
    /// successful achievement responses replace it with the server's list.
    /// </summary>
    public List<int> AchievedServerIDList = new List<int>();

    bool hasNotReceiveReward;
    /// <summary>
    /// Overwritten by every successful achievement condition, list, record or reward response.
    /// </summary>
    public bool HasNotReceiveReward
    {
        get { return hasNotReceiveReward; }
        set { hasNotReceiveReward = value; }
    }

    public List<AchievementData> PlayerAchievementList = new List<AchievementData>();

    /// <summary>
    /// Replaced by the star count returned from list and reward responses.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt PlayerAchievementStarCount;
    
    [Header("[玩家資訊區]")]
    public VIPDataModel VIPData;
    public TeaDataModel TeaData;
    public FriendDataModel FriendData;
    public VitaminDataModel VitaminData;

    event EventHandler vipDataModel_OnPropertyChange;
    /// <summary>
    /// Raised by the VIPDataModel setters for VIP_LV and VIP_Amount only; other VIP fields change
    /// silently.
    /// </summary>
    public event EventHandler OnVIPMealDataChange
    {
        add
        {
            vipDataModel_OnPropertyChange += value;
        }
        remove
        {
            vipDataModel_OnPropertyChange -= value;
        }
    }

    event EventHandler teaDataModel_OnPropertyChange;
    /// <summary>
    /// Raised only when TeaDataModel.TeaLV is assigned.
    /// </summary>
    public event EventHandler OnTeaDataChange
    {
        add
        {
            teaDataModel_OnPropertyChange += value;
        }
        remove
        {
            teaDataModel_OnPropertyChange -= value;
        }
    }

    /// <summary>
    /// Queue of callbacks from async requests, run all at once when TransportingMissionCount
    /// reaches zero.
    /// </summary>
    public Action DelegateSpace;

    int transportingMissionCount;
    /// <summary>
    /// Number of async requests in flight; each async coroutine adds one before yielding and
    /// removes one at the end.
    /// </summary>
    public int TransportingMissionCount
    {
        get
        {
            return transportingMissionCount;
        }
        set
        {
            transportingMissionCount = value;
            // Runs and clears the queued callbacks when the count reaches zero. Example: requests
            // A and B start (count 2); A ends, queues actA, count 1, nothing runs; B ends, queues
            // actB, count 0, actA then actB run and DelegateSpace is cleared.
            if(transportingMissionCount == 0 && DelegateSpace != null)
            {
                DelegateSpace();
                // Cleared after invoking so the same callbacks are not run again on the next zero.
                DelegateSpace = null;
            }
        }
    }

    // ===================================
    // 區域計數
    // ===================================
    public static int Player_Lockers_Num { get; set; }
    
    static int player_Assistant_Number;
    /// <summary>
    /// Static, so it is shared by every PlayerData instance and survives independently of the
    /// singleton.
    /// </summary>
    public static int Player_Assistant_Number
    {
        get
        {
            return player_Assistant_Number;
        }

        set
        {
            player_Assistant_Number = value;

            // Assigning a count always allocates a fresh array, dropping any status already
            // stored; a negative count makes the array allocation throw OverflowException.
            Player_Assistant_Status = new Assistant_Status[player_Assistant_Number];

            Debug.Log(">>> 完成Player_Assistant_Status初始化");
        }
    }
    
    /// <summary>
    /// Length follows the last value assigned to Player_Assistant_Number; it is null until that
    /// setter runs.
    /// </summary>
    public static Assistant_Status[] Player_Assistant_Status;

    public override void Awake()
    {
        // Keeps this object alive across scene loads so the cached data persists.
        DontDestroyOnLoad(gameObject);
        gameObject.name = "PlayerData";

        // Player info is fetched only when a MemberID is already set at this point.
        if (!string.IsNullOrEmpty(MemberID))
        {
            GetPlayerInfo();
        }

        // Runs on every Awake, whether or not player info was fetched.
        InitPlayerPrefs();
    }

    // ===================================
    // 共用函數
    // ===================================
    public void UpdatePlayerEnergy()
    {
        // StartCoroutine runs the coroutine up to its first yield immediately, so the blocking
        // POST and field updates finish before this returns.
        StartCoroutine(RefreshPlayerEnergy());
    }

    IEnumerator RefreshPlayerEnergy()
    {
        UpdatePlayerEnergyRequest request = new UpdatePlayerEnergyRequest();
        // Blocking request; the fields below are set from its response before the coroutine's only
        // yield.
        UpdatePlayerEnergyResponse response = BearClient.POST<UpdatePlayerEnergyRequest, UpdatePlayerEnergyResponse>(request);
        player_Energy = (int)response.Energy;
        DateTime t1 = (DateTime)response.UpdateEnergyTime;
        // UTC shifted by eight hours, then compared with the server's UpdateEnergyTime. Example:
        // UpdateEnergyTime 10:00 and UTC 02:30 give t2 10:30 and a span of 30 minutes.
        DateTime t2 = DateTime.UtcNow.AddHours(8);

        // Span since the server's last energy update; it is negative if UpdateEnergyTime is later
        // than the shifted clock.
        TimeSpan ts = t2 - t1;
        player_EnergyRecoverTime = ts;
        yield return null;
    }

    public void SetPlayerEnergy(int num)
    {
        // The refresh runs first, so the cached energy is the value before the subtraction; read
        // Player_Energy again to see the result.
        StartCoroutine(RefreshPlayerEnergy());
        StartCoroutine(AdjustPlayerEnergy(num));
    }

    /// <summary>
    /// Sends the amount to subtract and only logs whether the server accepted it; no cached value
    /// changes here.
    /// </summary>
    IEnumerator AdjustPlayerEnergy(int num)
    {
        SubPlayerEnergyRequest request = new SubPlayerEnergyRequest();
        request.SubEnergy = num;
        SubPlayerEnergyResponse response = BearClient.POST<SubPlayerEnergyRequest, SubPlayerEnergyResponse>(request);

        Debug.Log("是否扣除成功" + response.IsSuccess);

        yield return null;
    }

    // 玩家資訊
    public void GetPlayerInfo()
    {
        // Blocking request used by Awake and available to callers.
        GetPlayerDataRequest request = new GetPlayerDataRequest();
        GetPlayerDataResponse response = BearClient.POST<GetPlayerDataRequest, GetPlayerDataResponse>(request);

        // On failure the cached diamonds and money are left unchanged and a warning is logged.
        if (response.IsSuccess)
        {
            Player_Diamond = response.Diamond;
            Player_Money = response.Money;
        }
        else
        {
            Debug.LogWarning("GetPlayerInfo存取失敗: " + response.ErrorMessage);
        }
    }

    public void CheckOverflow(Action act)
    {
        // Fire-and-forget wrapper; act is queued on DelegateSpace rather than called directly.
        StartCoroutine(CheckOverflowIE(act));
    }

    public IEnumerator CheckOverflowIE(Action act)
    {
        CheckIfFridgeOverflowRequest request = new CheckIfFridgeOverflowRequest();
        // POSTAsync returns an enumerator; yielding it lets Unity run it as a nested coroutine,
        // and its Current then holds the response.
        var temp = BearClient.POSTAsync<CheckIfFridgeOverflowRequest, CheckIfFridgeOverflowResponse>(request);
        ToolFunction.LoadingPaw_Open();
        // Counted before the wait so DelegateSpace cannot fire while this request is in flight.
        TransportingMissionCount += 1;
        yield return temp;
        // The loading paw is closed as soon as the response arrives, before the result is applied.
        ToolFunction.LoadingPaw_Close();
        // A null Current leaves IngredientOverflow at its previous value.
        if (temp.Current != null)
        {
            IngredientOverflow = temp.Current.IsOverflow;
        }
        // Queued before the decrement, so if this is the last request in flight the callback runs
        // during the decrement below.
        if (act != null)
        {
            DelegateSpace += act;
        }
        // Decrementing runs the TransportingMissionCount setter, which fires the queued callbacks
        // when the count hits zero.
        TransportingMissionCount -= 1;
    }

    // 食譜
    public void GetRecipeData()
    {
        // Blocking refresh called by both recipe getters; there is no null or success check on the
        // response.
        GetRecipeDataRequest request = new GetRecipeDataRequest();
        GetRecipeDataResponse response = BearClient.POST<GetRecipeDataRequest, GetRecipeDataResponse>(request);

        data_Recipe = response.RecipeList;
        // Cleared and rebuilt so recipes removed on the server disappear from the dictionary.
        dic_Recipe.Clear();

        foreach (RecipeData data in response.RecipeList)
        {
            // Dictionary.Add throws on a duplicate RecipeID, which would leave the dictionary
            // partly rebuilt.
            dic_Recipe.Add(data.RecipeID, data);
        }
    }

    public void RefreshRecipeDataAsync(Action act)
    {
        StartCoroutine(RefreshRecipeAsync(act));
    }

    /// <summary>
    /// Async recipe refresh following the same counter and callback pattern as CheckOverflowIE.
    /// </summary>
    public IEnumerator RefreshRecipeAsync(Action act)
    {
        GetRecipeDataRequest request = new GetRecipeDataRequest();
        var temp = BearClient.POSTAsync<GetRecipeDataRequest, GetRecipeDataResponse>(request);
        ToolFunction.LoadingPaw_Open();
        TransportingMissionCount += 1;
        yield return temp;

        // With no response or a null list the cached recipes stay as they were, but the callback
        // is still queued.
        if (temp.Current != null && temp.Current.RecipeList != null)
        {
            data_Recipe = temp.Current.RecipeList;
            dic_Recipe.Clear();

            foreach (RecipeData data in temp.Current.RecipeList)
            {
                dic_Recipe.Add(data.RecipeID, data);
            }
        }

        ToolFunction.LoadingPaw_Close();
        if (act != null)
        {
            DelegateSpace += act;
        }
        TransportingMissionCount -= 1;
    }

    public void GetKitchenwareData()
    {
        GetKitchenwareDataRequest request = new GetKitchenwareDataRequest();
        request.TypeList = new List<string>();
        GetKitchenwareDataResponse response = BearClient.POST<GetKitchenwareDataRequest, GetKitchenwareDataResponse>(request);

        // Writes through the Data_Kitchenware setter, which only assigns and does not trigger
        // another fetch.
        Data_Kitchenware = response.KitchenwareDataList;
        dic_Kitchenware.Clear();

        foreach (KitchenwareData data in response.KitchenwareDataList)
        {
            // A duplicate Type throws from Dictionary.Add.
            dic_Kitchenware.Add(data.Type.ToString(), data);
        }
    }

    public void GetKitchenwareDataAsync(Action act)
    {
        StartCoroutine(GetKitchenwareAsync(act));
    }

    /// <summary>
    /// Async form of GetKitchenwareData; it writes the backing field directly and keeps the old
    /// data when the response or list is null.
    /// </summary>
    public IEnumerator GetKitchenwareAsync(Action act)
    {
        GetKitchenwareDataRequest request = new GetKitchenwareDataRequest();
        request.TypeList = new List<string>();
        var temp = BearClient.POSTAsync<GetKitchenwareDataRequest, GetKitchenwareDataResponse>(request);
        ToolFunction.LoadingPaw_Open();
        TransportingMissionCount += 1;
        yield return temp;

        if (temp.Current != null && temp.Current.KitchenwareDataList != null)
        {
            data_Kitchenware = temp.Current.KitchenwareDataList;
            dic_Kitchenware.Clear();

            foreach (KitchenwareData data in temp.Current.KitchenwareDataList)
            {
                dic_Kitchenware.Add(data.Type.ToString(), data);
            }
        }

        ToolFunction.LoadingPaw_Close();
        if (act != null)
        {
            DelegateSpace += act;
        }
        TransportingMissionCount -= 1;
    }
    
    // 小遊戲食譜
    public void GetMiniGameRecipeData()
    {
        // Blocking request; the cached IDs change only on a successful response.
        GetMiniGameRecipeRequest request = new GetMiniGameRecipeRequest();
        GetMiniGameRecipeResponse response = BearClient.POST<GetMiniGameRecipeRequest, GetMiniGameRecipeResponse>(request);

        if (response != null && response.IsSuccess)
        {
            MiniGameRecipeIDs = response.RecipeIDs;
        }
    }

    // 餐廳食譜
    public void GetRestaurantRecipeData()
    {
        GetRestaurantRecipeRequest request = new GetRestaurantRecipeRequest();
        GetRestaurantRecipeResponse response = BearClient.POST<GetRestaurantRecipeRequest, GetRestaurantRecipeResponse>(request);

        if (response != null && response.IsSuccess)
        {
            RestaurantRecipeID = response.RestaurantRecipeID;
        }
    }

    // 餐廳菜色
    public void GetRestaurantTableFood()
    {
        GetRestaurantTableFoodRequest request = new GetRestaurantTableFoodRequest();
        GetRestaurantTableFoodResponse response = BearClient.POST<GetRestaurantTableFoodRequest, GetRestaurantTableFoodResponse>(request);

        if (response != null && response.IsSuccess)
        {
            RestaurantTableFoodDataList = response.RestaurantTableFoodList;
        }
    }
    // 成就
    public void GetPlayerAchievementConditionDataAsync(Action act = null)
    {
        // act defaults to null, in which case only the data refresh happens.
        StartCoroutine(GetPlayerAchievementConditionAsync(act));
    }

    /// <summary>
    /// Refreshes the achievement counters, the unclaimed-reward flag and the achieved ID list in
    /// one step.
    /// </summary>
    IEnumerator GetPlayerAchievementConditionAsync(Action act)
    {
        GetPlayerAchievementConditionDataRequest request = new GetPlayerAchievementConditionDataRequest();

        var temp = BearClient.POSTAsync<GetPlayerAchievementConditionDataRequest, GetPlayerAchievementConditionDataResponse>(request);
        ToolFunction.LoadingPaw_Open();
        TransportingMissionCount += 1;
        yield return temp;

        // All three fields are replaced together only on success; on failure the old values stay.
        GetPlayerAchievementConditionDataResponse response = temp.Current;

        if (response != null && response.IsSuccess)
        {
            PlayerAchievementData = response.ConditionData;
            HasNotReceiveReward = response.HasNotReceiveReward;
            AchievedServerIDList = response.AchievedServerIDList;
        }


        ToolFunction.LoadingPaw_Close();
        if (act != null)
        {
            DelegateSpace += act;
        }
        TransportingMissionCount -= 1;
    }

    /// <summary>
    /// Fetches the full achievement list plus star count; act is queued like the other async calls.
    /// </summary>
    public void GetPlayerAchievementListDataAsync(Action act = null)
    {
        StartCoroutine(GetPlayerAchievementListAsync(act));
    }

    IEnumerator GetPlayerAchievementListAsync(Action act)
    {
        GetPlayerAchievementListRequest request = new GetPlayerAchievementListRequest();
        var temp = BearClient.POSTAsync<GetPlayerAchievementListRequest, GetPlayerAchievementListResponse>(request);
        ToolFunction.LoadingPaw_Open();
        TransportingMissionCount += 1;
        yield return temp;

        GetPlayerAchievementListResponse response = temp.Current;

        if (response != null && response.IsSuccess)
        {
            PlayerAchievementList = response.AchievementList;
            HasNotReceiveReward = response.HasNotReceiveReward;
            AchievedServerIDList = response.AchievedServerIDList;
            // The star count is taken from the list response, not recomputed locally.
            PlayerAchievementStarCount = response.StarCount;
        }

        ToolFunction.LoadingPaw_Close();
        if (act != null)
        {
            DelegateSpace += act;
        }
        TransportingMissionCount -= 1;
    }

    /// <summary>
    /// Called by the achievement checks with the server IDs to record; the list is sent as given.
    /// </summary>
    public void AddPlayerAchievementRecordDataAsync(List<int> achievementIDList, Action act = null)
    {
        StartCoroutine(AddPlayerAchievementRecordAsync(achievementIDList, act));
    }

    IEnumerator AddPlayerAchievementRecordAsync(List<int> achievementIDList, Action act)
    {
        AddPlayerAchievementRecordRequest request = new AddPlayerAchievementRecordRequest();
        // The response replaces the local counters, which also overwrites any local subtraction
        // done by GetAchievementFinish's repeat branch.
        request.AchievementIDList = achievementIDList;
        var temp = BearClient.POSTAsync<AddPlayerAchievementRecordRequest, AddPlayerAchievementRecordResponse>(request);
        ToolFunction.LoadingPaw_Open();
        TransportingMissionCount += 1;
        yield return temp;

        AddPlayerAchievementRecordResponse response = temp.Current;

        if (response != null && response.IsSuccess)
        {
            PlayerAchievementData = response.ConditionData;
            HasNotReceiveReward = response.HasNotReceiveReward;
            AchievedServerIDList = response.AchievedServerIDList;
        }

        ToolFunction.LoadingPaw_Close();
        if (act != null)
        {
            DelegateSpace += act;
        }
        TransportingMissionCount -= 1;
    }

    public void ReceiveAchievementRewardDataAsync(int achievementID, Action act = null)
    {
        StartCoroutine(ReceiveAchievementRewardAsync(achievementID, act));
    }

    /// <summary>
    /// Claims one achievement's reward; on success it updates only the flag and star count, not the
    /// counters or ID list.
    /// </summary>
    IEnumerator ReceiveAchievementRewardAsync(int achievementID, Action act)
    {
        ReceiveAchievementRewardRequest request = new ReceiveAchievementRewardRequest();
        request.AchievementID = achievementID;
        var temp = BearClient.POSTAsync<ReceiveAchievementRewardRequest, ReceiveAchievementRewardResponse>(request);
        ToolFunction.LoadingPaw_Open();
        TransportingMissionCount += 1;
        yield return temp;

        ReceiveAchievementRewardResponse response = temp.Current;

        if (response != null && response.IsSuccess)
        {
            HasNotReceiveReward = response.HasNotReceiveReward;
            PlayerAchievementStarCount = response.StarCount;
            Debug.Log($"成功領取成就獎勵");
        }

        ToolFunction.LoadingPaw_Close();

        if (act != null)
        {
            DelegateSpace += act;
        }
        TransportingMissionCount -= 1;
    }

    /// <summary>
    /// Compares one counter, named by CondType, with every GameData condition of that name and
    /// records those whose CondNum it meets. Example: FriendCount 6 with conditions at 1, 5 and 10
    /// matches the first two. With isRepeat the matched thresholds are sent and subtracted from the
    /// counter so it can count up again; otherwise only IDs not yet achieved are sent.
    /// </summary>
    public void GetAchievementFinish(AchievementConditionData achievementConditionData, string CondType, bool isRepeat = false)
    {
        //拿到條件的值
        object target = achievementConditionData.GetType().GetProperty(CondType).GetValue(achievementConditionData, null);
        // The reflected property must exist and hold an int; otherwise GetProperty returns null or
        // the unboxing cast throws.
        int value = (int)target;

        //取得已完成的成就列表
        var temp = GameData.AchievementCondList.Where(q => q.CondName.Equals(CondType) && value >= q.CondNum);

        // temp is a deferred LINQ query, re-evaluated on each enumeration; it uses the captured
        // local value, so later changes to the property do not change which conditions match.
        List<int> resultServerIDList = new List<int>();

        //遍歷已完成的成就，並加入receive list
        foreach (AchievementCond achievement in temp)
        {
            resultServerIDList.Add(achievement.ServerID);
        }

        // ToList re-runs the query only to count matches; zero matches skips both branches' work
        // in the repeat case.
        if (isRepeat == true && temp.ToList().Count > 0)
        {
            //====================================
            // 達成共好成就可以數值重來
            // ex. 廣告次數
            //====================================
            AddPlayerAchievementRecordDataAsync(resultServerIDList);

            // Every matched condition is subtracted in turn from the singleton's counter, not from
            // the achievementConditionData argument. Example: ADWatchedTimesRepeat 7 with one
            // matched CondNum of 5 leaves 2.
            foreach (AchievementCond achievement in temp)
            {
                // Re-read each iteration so successive subtractions build on the previous result.
                int? tmpTargetValue = (int)UnitySingleton<PlayerData>.Instance.PlayerAchievementData.GetType().GetProperty(CondType).GetValue(UnitySingleton<PlayerData>.Instance.PlayerAchievementData, null);

                if (tmpTargetValue != null)
                {
                    int tmpLeftValue = (int)tmpTargetValue - achievement.CondNum;

                    // Written back by reflection under the same property name that was read.
                    UnitySingleton<PlayerData>.Instance.PlayerAchievementData.GetType().GetProperty(CondType).SetValue(UnitySingleton<PlayerData>.Instance.PlayerAchievementData, tmpLeftValue, null);
                }
            }
        }
        else
        {
            //====================================
            // 不可以數值重來
            // ex. 目標達成度
            //====================================

            /*
             * 一開始肯定相關成就還沒新增記錄，因為一開始玩家不會符合條件
             * 後來相關成就漸漸增開如：第一筆、第五筆、第十筆...
             * 所以就直接目標數值比對，符合的會加到已完成 list 中新增記錄，讓玩家領取獎勵
            */
            try
            {
                // Any exception thrown while comparing or starting the record request is caught
                // and ignored, so the caller carries on.
                bool hasNewAchievement = hasNewAchievementServerID(resultServerIDList);
            }
            catch { }
        }
    }

    /// <summary>
    /// Returns true and starts a record request only when at least one server ID is new.
    /// </summary>
    bool hasNewAchievementServerID(List<int> resultServerIDList)
    {
        // Except yields IDs not already achieved, with duplicates removed. Example: results [11,
        // 12, 13] against achieved [11] gives [12, 13].
        List<int> temp = resultServerIDList.Except(AchievedServerIDList).ToList();
        if (temp != null && temp.Count > 0)
        {
            // Marked locally before the server answers, so a repeated check does not resend the
            // same IDs; a later successful response replaces the list with the server's.
            AchievedServerIDList = AchievedServerIDList.Union(temp).ToList();
            // Only the new IDs are sent, not the full result list.
            AddPlayerAchievementRecordDataAsync(temp);
            return true;
        }

        return false;
    }

    // 好友
    public void GetFriendData()
    {
        // Blocking friend refresh; FriendData is a struct field, so these assignments change it in
        // place.
        GetFriendDataRequest request = new GetFriendDataRequest();
        GetFriendDataResponse response = BearClient.POST<GetFriendDataRequest, GetFriendDataResponse>(request);

        if (response != null && response.IsSuccess)
        {
            FriendData.Data_Friend = response.FriendDataList;
            // The FriendCount setter also updates the achievement counter and runs the FriendCount
            // achievement check.
            FriendData.FriendCount = response.FriendCount;
            FriendData.TimeNow = response.TimeNow;
        }
    }

    public void GetFriendDataAsync(Action act = null)
    {
        StartCoroutine(GetFriendAsync(act));
    }

    /// <summary>
    /// Async form of GetFriendData with the usual loading paw, counter and callback handling.
    /// </summary>
    IEnumerator GetFriendAsync(Action act)
    {
        GetFriendDataRequest request = new GetFriendDataRequest();
        var temp = BearClient.POSTAsync<GetFriendDataRequest, GetFriendDataResponse>(request);
        ToolFunction.LoadingPaw_Open();
        TransportingMissionCount += 1;
        yield return temp;

        GetFriendDataResponse response = temp.Current;

        if(response != null && response.IsSuccess)
        {
            FriendData.Data_Friend = response.FriendDataList;
            FriendData.FriendCount = response.FriendCount;
            FriendData.TimeNow = response.TimeNow;
        }

        ToolFunction.LoadingPaw_Close();
        if (act != null)
        {
            DelegateSpace += act;
        }
        TransportingMissionCount -= 1;
    }

    public void GetFriendInvitationDataAsync(Action act = null)
    {
        StartCoroutine(GetFriendInvitationAsync(act));
    }

    public IEnumerator GetFriendInvitationAsync(Action act)
    {
        GetFriendInvitationRequest request = new GetFriendInvitationRequest();
        var temp = BearClient.POSTAsync<GetFriendInvitationRequest, GetFriendInvitationResponse>(request);
        ToolFunction.LoadingPaw_Open();
        TransportingMissionCount += 1;
        yield return temp;

        GetFriendInvitationResponse response = temp.Current;

        if (response != null && response.IsSuccess)
        {
            // Invitations are stored in Data_Friend, replacing the friend list until the next
            // friend fetch.
            FriendData.Data_Friend = response.InvitationList;
        }

        ToolFunction.LoadingPaw_Close();
        if (act != null)
        {
            DelegateSpace += act;
        }
        TransportingMissionCount -= 1;
    }

    public void SearchFriendByNicknameDataAsync(string searchName, int? hashTag = null, Action act = null)
    {
        StartCoroutine(SearchFriendByNicknameAsync(searchName, hashTag, act));
    }

    public IEnumerator SearchFriendByNicknameAsync(string searchName, int? hashTag, Action act)
    {
        SearchFriendByNicknameRequest request = new SearchFriendByNicknameRequest();
        request.SearchName = searchName;
        // A null hashTag is sent as null, leaving the search to match by name.
        request.HashTag = hashTag;
        var temp = BearClient.POSTAsync<SearchFriendByNicknameRequest, SearchFriendByNicknameResponse>(request);
        ToolFunction.LoadingPaw_Open();
        TransportingMissionCount += 1;
        yield return temp;

        SearchFriendByNicknameResponse response = temp.Current;

        if (response != null && response.IsSuccess)
        {
            // Search results also replace Data_Friend.
            FriendData.Data_Friend = response.FriendDataList;
        }

        ToolFunction.LoadingPaw_Close();
        if (act != null)
        {
            DelegateSpace += act;
        }
        TransportingMissionCount -= 1;
    }

    public void GetFriendsActiveRestaurantDataAsync(Action act = null)
    {
        StartCoroutine(GetFriendsActiveRestaurantAsync(act));
    }

    IEnumerator GetFriendsActiveRestaurantAsync(Action act)
    {
        GetFriendsActiveRestaurantRequest request = new GetFriendsActiveRestaurantRequest();
        var temp = BearClient.POSTAsync<GetFriendsActiveRestaurantRequest, GetFriendsActiveRestaurantResponse>(request);
        ToolFunction.LoadingPaw_Open();
        TransportingMissionCount += 1;
        yield return temp;

        GetFriendsActiveRestaurantResponse response = temp.Current;

        if (response != null && response.IsSuccess)
        {
            // Active friend restaurants and recommended restaurants share Data_Restaurant, so the
            // most recent of the two requests wins.
            FriendData.Data_Restaurant = response.FriendRestaurantList;
        }

        ToolFunction.LoadingPaw_Close();
        if (act != null)
        {
            DelegateSpace += act;
        }
        TransportingMissionCount -= 1;
    }

    public void GetRecommendRestaurantDataAsync(Action act = null)
    {
        StartCoroutine(GetRecommendRestaurantAsync(act));
    }

    IEnumerator GetRecommendRestaurantAsync(Action act)
    {
        GetRecommendRestaurantRequest request = new GetRecommendRestaurantRequest();
        var temp = BearClient.POSTAsync<GetRecommendRestaurantRequest, GetRecommendRestaurantResponse>(request);
        ToolFunction.LoadingPaw_Open();
        TransportingMissionCount += 1;
        yield return temp;

        GetRecommendRestaurantResponse response = temp.Current;

        if (response != null && response.IsSuccess)
        {
            FriendData.Data_Restaurant = response.FriendRestaurantList;
        }

        ToolFunction.LoadingPaw_Close();
        if (act != null)
        {
            DelegateSpace += act;
        }
        TransportingMissionCount -= 1;
    }

    // VIP餐點
    public void GetVIPMealFun()
    {
        // Blocking VIP meal refresh; assigning VIP_LV and VIP_Amount raises OnVIPMealDataChange
        // once each.
        GetVIPMealRequest request = new GetVIPMealRequest();
        GetVIPMealResponse response = BearClient.POST<GetVIPMealRequest, GetVIPMealResponse>(request);

        if (response != null && response.IsSuccess)
        {
            VIPData.VIP_LV = response.VIPMealLV;
            VIPData.VIP_Amount = response.VIPMealAmount;
            VIPData.VIP_Effect = response.Effect;
            VIPData.VIP_NextLvEffect = response.NextLVEffect;
            VIPData.VIP_DiamondUpgradePrice = response.NextLVCostD;
            VIPData.VIP_MoneyUpgradePrice = response.NextLVCostM;
            VIPData.VIP_DiamondBuyPrice = response.BuyCostD;
            VIPData.VIP_MoneyBuyPrice = response.BuyCostM;
            VIPData.VIP_isUpgradeMax = response.IsHasNextLV;
        }
        else
        {
            // response may be null here, so the message uses a null-conditional read.
            Debug.LogWarning("VIPMeal存取失敗: 取得VIP餐點狀態" + response?.ErrorMessage);
        }
    }

    /// <summary>
    /// payType is forwarded to the server unchanged; on success both the VIP data and the currency
    /// balances are replaced by the response.
    /// </summary>
    public void UpgradeVIPMealFun(int payType)
    {
        UpgradeVIPMealRequest request = new UpgradeVIPMealRequest();
        request.UpgradePayType = payType;
        UpgradeVIPMealResponse response = BearClient.POST<UpgradeVIPMealRequest, UpgradeVIPMealResponse>(request);

        if (response != null && response.IsSuccess)
        {
            VIPData.VIP_LV = response.VIPMealLV;
            VIPData.VIP_Amount = response.VIPMealAmount;
            VIPData.VIP_Effect = response.Effect;
            VIPData.VIP_NextLvEffect = response.NextLVEffect;
            VIPData.VIP_DiamondUpgradePrice = response.NextLVCostD;
            VIPData.VIP_MoneyUpgradePrice = response.NextLVCostM;
            VIPData.VIP_DiamondBuyPrice = response.BuyCostD;
            VIPData.VIP_MoneyBuyPrice = response.BuyCostM;
            VIPData.VIP_isUpgradeMax = response.IsHasNextLV;

            Player_Diamond = response.Diamond;
            Player_Money = response.Money;

            //玩家升級VIPMeal
            UnitySingleton<PlayerData>.Instance.PlayerAchievementData.VIPMealLVUpTimes += 1;
            // Checks VIPMealLVUpTimes achievements without the repeat option, so only new server
            // IDs are recorded.
            UnitySingleton<PlayerData>.Instance.GetAchievementFinish(UnitySingleton<PlayerData>.Instance.PlayerAchievementData, "VIPMealLVUpTimes");
        }
        else
        {
            Debug.LogWarning("VIPMeal存取失敗: 強化VIP餐點" + response?.ErrorMessage);
        }
    }

    /// <summary>
    /// Same write-back as the upgrade except for the next-level effect, and no achievement counter
    /// is touched.
    /// </summary>
    public void BuyVIPMealFun(int payType)
    {
        BuyVIPMealRequest request = new BuyVIPMealRequest();
        request.VIPMealPayType = payType;
        BuyVIPMealResponse response = BearClient.POST<BuyVIPMealRequest, BuyVIPMealResponse>(request);

        if (response != null && response.IsSuccess)
        {
            VIPData.VIP_LV = response.VIPMealLV;
            VIPData.VIP_Amount = response.VIPMealAmount;
            VIPData.VIP_Effect = response.Effect;
            VIPData.VIP_DiamondUpgradePrice = response.NextLVCostD;
            VIPData.VIP_MoneyUpgradePrice = response.NextLVCostM;
            VIPData.VIP_DiamondBuyPrice = response.BuyCostD;
            VIPData.VIP_MoneyBuyPrice = response.BuyCostM;
            VIPData.VIP_isUpgradeMax = response.IsHasNextLV;

            Player_Diamond = response.Diamond;
            Player_Money = response.Money;
        }
        else
        {
            Debug.LogWarning("VIPMeal存取失敗: 購買VIP餐點" + response?.ErrorMessage);
        }
    }

    // VIP餐點-扣除
    public void SubPlayerVIPMealFunAsync(Action act = null)
    {
        StartCoroutine(SubPlayerVIPMealAsync(act));
    }

    /// <summary>
    /// Async use of one VIP meal.
    /// </summary>
    public IEnumerator SubPlayerVIPMealAsync(Action act)
    {
        // The local amount drops and the change event fires before the request is sent; a
        // successful response then overwrites it with the server's amount, and on failure the
        // local decrement stays.
        VIPData.VIP_Amount--;
        var request = new SubPlayerVIPMealRequest();
        var temp = BearClient.POSTAsync<SubPlayerVIPMealRequest, SubPlayerVIPMealResponse>(request);
        ToolFunction.LoadingPaw_Open();
        TransportingMissionCount += 1;
        yield return temp;

        SubPlayerVIPMealResponse response = temp.Current;

        if (response != null && response.IsSuccess)
        {
            VIPData.VIP_LV = response.VIPMealLV;
            // The server's level and amount replace the locally adjusted values.
            VIPData.VIP_Amount = response.VIPMealAmount;
        }
        else
        {
            Debug.LogWarning("VIPMeal存取失敗: 扣除VIP餐點" + response?.ErrorMessage);
        }

        ToolFunction.LoadingPaw_Close();
        if (act != null)
        {
            DelegateSpace += act;
        }
        TransportingMissionCount -= 1;
    }

    /// <summary>
    /// Blocking tea refresh; only TeaLV raises OnTeaDataChange.
    /// </summary>
    public void GetTeaFun()
    {
        GetTeaRequest request = new GetTeaRequest();
        GetTeaResponse response = BearClient.POST<GetTeaRequest, GetTeaResponse>(request);

        if (response != null && response.IsSuccess)
        {
            TeaData.TeaLV = response.TeaLV;
            TeaData.TeaEffect = response.Effect;
            TeaData.TeaDiamondUpgradePrice = response.NextLVCostD;
            TeaData.TeaMoneyUpgradePrice = response.NextLVCostM;
            TeaData.TeaisUpgradeMax = response.IsHasNextLV;
            TeaData.TeaName = response.Name;
        }
    }

    /// <summary>
    /// On success the tea data and balances are replaced and the TeaLVUpTimes counter is raised by
    /// one and checked.
    /// </summary>
    public void UpgradeTeaFun(int payType)
    {
        UpgradeTeaRequest request = new UpgradeTeaRequest();
        request.UpgradePayType = payType;
        UpgradeTeaResponse response = BearClient.POST<UpgradeTeaRequest, UpgradeTeaResponse>(request);

        if (response != null && response.IsSuccess)
        {
            TeaData.TeaLV = response.TeaLV;
            TeaData.TeaEffect = response.Effect;
            TeaData.TeaDiamondUpgradePrice = response.NextLVCostD;
            TeaData.TeaMoneyUpgradePrice = response.NextLVCostM;
            TeaData.TeaisUpgradeMax = response.IsHasNextLV;
            TeaData.TeaName = response.Name;
            Player_Diamond = response.Diamond;
            Player_Money = response.Money;

            //玩家升級Tea
            UnitySingleton<PlayerData>.Instance.PlayerAchievementData.TeaLVUpTimes += 1;
            UnitySingleton<PlayerData>.Instance.GetAchievementFinish(UnitySingleton<PlayerData>.Instance.PlayerAchievementData, "TeaLVUpTimes");
        }
    }

    // 小遊戲次數
    public void GetPlayerMiniGamePlayTimes()
    {
        // Shared by the mini game getters; it writes through the setters, so no further request is
        // triggered.
        GetPlayerMiniGamePlayTimesRequest request = new GetPlayerMiniGamePlayTimesRequest();
        GetPlayerMiniGamePlayTimesResponse response = BearClient.POST<GetPlayerMiniGamePlayTimesRequest, GetPlayerMiniGamePlayTimesResponse>(request);

        if (response != null && response.IsSuccess)
        {
            Player_MiniGameEnergy = response.MiniGameEnergy;
            Player_MiniGameEnergyRecoverTime = response.EnergyRecoverTime;
            // VitaminData is a struct field, so this updates the stored copy in place.
            VitaminData.VitaminBQty = response.VitaminBQty;
            RemainWatchADTimes = response.RemainWatchADTimes;
        }
    }

    /// <summary>
    /// Stores the vitamin B diamond and money prices on success only.
    /// </summary>
    public void GetVitaminBPrice()
    {
        GetVitaminBPriceRequest request = new GetVitaminBPriceRequest();
        GetVitaminBPriceResponse response = BearClient.POST<GetVitaminBPriceRequest, GetVitaminBPriceResponse>(request);

        if (response != null && response.IsSuccess)
        {
            VitaminData.PriceD = response.PriceD;
            VitaminData.PriceM = response.PriceM;
        }
    }

    /// <summary>
    /// Spends vitamin B on the server for more plays; the response's play times, vitamin count and
    /// ad count replace the cached ones.
    /// </summary>
    public void AddMiniGamePlayTimesByVitaminB()
    {
        AddMiniGamePlayTimesByVitaminBRequest request = new AddMiniGamePlayTimesByVitaminBRequest();
        AddMiniGamePlayTimesByVitaminBResponse response = BearClient.POST<AddMiniGamePlayTimesByVitaminBRequest, AddMiniGamePlayTimesByVitaminBResponse>(request);

        if (response != null && response.IsSuccess)
        {
            Player_MiniGameEnergy = response.MiniGameEnergy;
            Player_MiniGameEnergyRecoverTime = response.EnergyRecoverTime;
            VitaminData.VitaminBQty = response.VitaminBQty;
            RemainWatchADTimes = response.RemainWatchADTimes;
        }
    }

    /// <summary>
    /// On success, counts one watched ad and runs the repeat achievement check, which subtracts
    /// matched thresholds from the counter.
    /// </summary>
    public void AddMiniGamePlayTimesByWatchAD()
    {
        AddMiniGamePlayTimesByWatchADRequest request = new AddMiniGamePlayTimesByWatchADRequest();
        AddMiniGamePlayTimesByWatchADResponse response = BearClient.POST<AddMiniGamePlayTimesByWatchADRequest, AddMiniGamePlayTimesByWatchADResponse>(request);

        if (response != null && response.IsSuccess)
        {
            Player_MiniGameEnergy = response.MiniGameEnergy;
            Player_MiniGameEnergyRecoverTime = response.EnergyRecoverTime;
            VitaminData.VitaminBQty = response.VitaminBQty;
            RemainWatchADTimes = response.RemainWatchADTimes;

            //玩家有觀看VK影片
            UnitySingleton<PlayerData>.Instance.PlayerAchievementData.ADWatchedTimesRepeat += 1;
            // isRepeat is true, so reaching a threshold resets the ad counter by that threshold.
            UnitySingleton<PlayerData>.Instance.GetAchievementFinish(UnitySingleton<PlayerData>.Instance.PlayerAchievementData, "ADWatchedTimesRepeat", true);
        }
    }

    /// <summary>
    /// Returns whether the server accepted spending one play for this mini game; the caches change
    /// only when it returns true.
    /// </summary>
    public bool SubPlayerMiniGamePlayTimes(MiniGameCategory miniGameCategory)
    {
        var request = new SubPlayerMiniGamePlayTimesRequest();
        // The enum member's name is sent as the game ID, so renaming a MiniGameCategory value
        // changes what the server receives.
        request.MiniGameID = miniGameCategory.ToString();
        var response = BearClient.POST<SubPlayerMiniGamePlayTimesRequest, SubPlayerMiniGamePlayTimesResponse>(request);

        if (response != null && response.IsSuccess)
        {
            Player_MiniGameEnergy = response.MiniGameEnergy;
            Player_MiniGameEnergyRecoverTime = response.EnergyRecoverTime;
            VitaminData.VitaminBQty = response.VitaminBQty;
            RemainWatchADTimes = response.RemainWatchADTimes;
            return true;
        }

        return false;
    }

    public void BuyVitaminB()
    {
        BuyVitaminBRequest request = new BuyVitaminBRequest();
        BuyVitaminBResponse response = BearClient.POST<BuyVitaminBRequest, BuyVitaminBResponse>(request);

        if (response != null && response.IsSuccess)
        {
            VitaminData.VitaminBQty = response.VitaminBQty;
        }
    }

    // 活動獎勵
    public void ReceiveActivityRewardDataAsync(int activityID, bool? hasWatchedAD = null, Action act = null)
    {
        StartCoroutine(ReceiveActivityRewardAsync(activityID, hasWatchedAD, act));
    }

    /// <summary>
    /// Claims an activity reward; hasWatchedAD is forwarded as given, including null.
    /// </summary>
    IEnumerator ReceiveActivityRewardAsync(int activityID, bool? hasWatchedAD, Action act)
    {
        ReceiveActivityRewardRequest request = new ReceiveActivityRewardRequest();
        request.ActivityID = activityID;
        request.HasWatchedAD = hasWatchedAD;

        var temp = BearClient.POSTAsync<ReceiveActivityRewardRequest, ReceiveActivityRewardResponse>(request);
        ToolFunction.LoadingPaw_Open();
        TransportingMissionCount += 1;
        yield return temp;

        ReceiveActivityRewardResponse response = temp.Current;

        if (response != null && response.IsSuccess)
        {
            //玩家有觀看VK影片
            if (hasWatchedAD == true)
            {
                // Only an explicit true counts an ad view; null and false both skip the
                // achievement update.
                UnitySingleton<PlayerData>.Instance.PlayerAchievementData.ADWatchedTimesRepeat += 1;
                UnitySingleton<PlayerData>.Instance.GetAchievementFinish(UnitySingleton<PlayerData>.Instance.PlayerAchievementData, "ADWatchedTimesRepeat", true);
            }
        }

        ToolFunction.LoadingPaw_Close();
        if (act != null)
        {
            DelegateSpace += act;
        }
        TransportingMissionCount -= 1;
    }

    public void CheckDailyPrizeDataAsync(Action act = null)
    {
        StartCoroutine(CheckDailyPrizeAsync(act));
    }

    /// <summary>
    /// Stores the daily prize from a successful response; the cached value is otherwise left alone.
    /// </summary>
    IEnumerator CheckDailyPrizeAsync(Action act)
    {
        CheckDailyPrizeRequest request = new CheckDailyPrizeRequest();
        var temp = BearClient.POSTAsync<CheckDailyPrizeRequest, CheckDailyPrizeResponse>(request);
        ToolFunction.LoadingPaw_Open();
        TransportingMissionCount += 1;
        yield return temp;

        CheckDailyPrizeResponse response = temp.Current;

        if (response != null && response.IsSuccess)
        {
            DailyPrize = response.ActivityReward;
        }

        ToolFunction.LoadingPaw_Close();
        if (act != null)
        {
            DelegateSpace += act;
        }
        TransportingMissionCount -= 1;
    }

    public void CheckHotAirBalloonPrizeDataAsync(Action act = null)
    {
        StartCoroutine(CheckHotAirBalloonPrizeAsync(act));
    }

    /// <summary>
    /// Replaces the hot air balloon prize list on success only.
    /// </summary>
    IEnumerator CheckHotAirBalloonPrizeAsync(Action act)
    {
        CheckHotAirBalloonPrizeRequest request = new CheckHotAirBalloonPrizeRequest();
        var temp = BearClient.POSTAsync<CheckHotAirBalloonPrizeRequest, CheckHotAirBalloonPrizeResponse>(request);
        ToolFunction.LoadingPaw_Open();
        TransportingMissionCount += 1;
        yield return temp;

        CheckHotAirBalloonPrizeResponse response = temp.Current;

        if (response != null && response.IsSuccess)
        {
            HotAirBalloonPrizeList = response.ActivityRewardList;
        }

        ToolFunction.LoadingPaw_Close();
        if (act != null)
        {
            DelegateSpace += act;
        }
        TransportingMissionCount -= 1;
    }

    // ===================================
    // 呼叫函數
    // ===================================

    //食材列表
    public void RefreshIngredientData()
    {
        // Used by the Data_Ingredient getter; the coroutine's blocking POST finishes before
        // StartCoroutine returns.
        StartCoroutine(RefreshIngredienIEnumerator());
    }

    public void RefreshIngredientDataAsync(Action act = null)
    {
        StartCoroutine(RefreshIngredentAsync(act));
    }

    /// <summary>
    /// There is no null or success check on the response before its list is read.
    /// </summary>
    IEnumerator RefreshIngredienIEnumerator()
    {
        GetIngredientDataRequest request = new GetIngredientDataRequest();
        GetIngredientDataResponse response = BearClient.POST<GetIngredientDataRequest, GetIngredientDataResponse>(request);

        // Writes through the setter, which only assigns; the Dic_Ingredient getter used next does
        // not fetch either.
        Data_Ingredient = response.IngredientList;
        Dic_Ingredient.Clear();
        foreach (IngredientData data in response.IngredientList)
        {
            // A duplicate IngredientID throws from Dictionary.Add.
            Dic_Ingredient.Add(data.IngredientID, data);
        }

        yield return null;
    }

    /// <summary>
    /// Async ingredient refresh; it keeps the old data when the response or list is null.
    /// </summary>
    IEnumerator RefreshIngredentAsync(Action act)
    {
        GetIngredientDataRequest request = new GetIngredientDataRequest();
        var temp = BearClient.POSTAsync<GetIngredientDataRequest, GetIngredientDataResponse>(request);
        ToolFunction.LoadingPaw_Open();
        TransportingMissionCount += 1;
        yield return temp;
        // Closed right after the wait, before the data is applied.
        ToolFunction.LoadingPaw_Close();

        if (temp.Current != null && temp.Current.IngredientList != null)
        {
            Data_Ingredient = temp.Current.IngredientList;
            Dic_Ingredient.Clear();

            foreach (IngredientData data in temp.Current.IngredientList)
            {
                Dic_Ingredient.Add(data.IngredientID, data);
            }
        }

        if (act != null)
        {
            DelegateSpace += act;
        }
        TransportingMissionCount -= 1;
    }

    //我的餐廳
    public void RefreshMyRestaurantDataAsync(Action act)
    {
        StartCoroutine(RefreshMyRestaurantAsync(act));
    }

    /// <summary>
    /// Async restaurant fetch using the same counter and callback pattern.
    /// </summary>
    public IEnumerator RefreshMyRestaurantAsync(Action act)
    {
        GetMyRestaurantDataRequest request = new GetMyRestaurantDataRequest();
        var temp = BearClient.POSTAsync<GetMyRestaurantDataRequest, GetMyRestaurantDataResponse>(request);
        ToolFunction.LoadingPaw_Open();
        TransportingMissionCount += 1;
        yield return temp;
        ToolFunction.LoadingPaw_Close();


        // Stored as returned, including null, with no success check.
        MyRestaurantData = temp.Current;
        if (act != null)
        {
            DelegateSpace += act;
        }
        TransportingMissionCount -= 1;
    }

    //裝飾列表
    public void RefreshAllDecorationDataAsync(Action act)
    {
        StartCoroutine(RefreshAllDecorationAsync(act));
    }

    /// <summary>
    /// Like RefreshMyRestaurantAsync, it stores the decoration response as returned, even when that
    /// is null.
    /// </summary>
    public IEnumerator RefreshAllDecorationAsync(Action act)
    {
        GetAllDecorationDataRequest request = new GetAllDecorationDataRequest();
        var temp = BearClient.POSTAsync<GetAllDecorationDataRequest, GetAllDecorationDataResponse>(request);
        ToolFunction.LoadingPaw_Open();
        TransportingMissionCount += 1;
        yield return temp;
        ToolFunction.LoadingPaw_Close();

        AllDecorationData = temp.Current;
        if (act != null)
        {
            DelegateSpace += act;
        }
        TransportingMissionCount -= 1;
    }

    //食材價格列表
    private void RefreshIngredientPriceData()
    {
        // Private: price data is refreshed on demand by the two price getters, or explicitly
        // through RefreshIngredientPriceDataAsync.
        StartCoroutine(RefreshIngredientPriceIEnumerator());
    }

    public void RefreshIngredientPriceDataAsync(Action act)
    {
        StartCoroutine(RefreshIngredientPriceAsync(act));
    }

    /// <summary>
    /// Blocking price refresh run before the coroutine's first yield.
    /// </summary>
    IEnumerator RefreshIngredientPriceIEnumerator()
    {
        GetIngredientPriceRequest request = new GetIngredientPriceRequest();
        GetIngredientPriceResponse response = BearClient.POST<GetIngredientPriceRequest, GetIngredientPriceResponse>(request);

        Data_IngredientPrice = response.IngredientList;
        dic_IngredientPrice.Clear();
        foreach (IngredientPriceData data in response.IngredientList)
        {
            // Duplicate IngredientIDs are tolerated: the first entry is kept and later ones are
            // skipped, unlike the ingredient and recipe dictionaries.
            if (!dic_IngredientPrice.ContainsKey(data.IngredientID))
            {
                dic_IngredientPrice.Add(data.IngredientID, data);
            }
        }

        yield return null;
    }

    /// <summary>
    /// Async form of the price refresh with the same first-entry-wins rule and null handling.
    /// </summary>
    IEnumerator RefreshIngredientPriceAsync(Action act)
    {
        GetIngredientPriceRequest request = new GetIngredientPriceRequest();
        var temp = BearClient.POSTAsync<GetIngredientPriceRequest, GetIngredientPriceResponse>(request);
        ToolFunction.LoadingPaw_Open();
        TransportingMissionCount += 1;
        yield return temp;
        ToolFunction.LoadingPaw_Close();

        if (temp.Current != null && temp.Current.IngredientList != null)
        {
            Data_IngredientPrice = temp.Current.IngredientList;
            dic_IngredientPrice.Clear();

            foreach (IngredientPriceData data in temp.Current.IngredientList)
            {
                if (!dic_IngredientPrice.ContainsKey(data.IngredientID))
                {
                    dic_IngredientPrice.Add(data.IngredientID, data);
                }
            }
        }

        if (act != null)
        {
            DelegateSpace += act;
        }
        TransportingMissionCount -= 1;
    }

    //小幫手
    private void RefreshAssistantData()
    {
        // Private: only the Data_Assistant getter triggers this refresh.
        StartCoroutine(RefreshAssistantIEnumerator());
    }

    IEnumerator RefreshAssistantIEnumerator()
    {
        GetAssistantDataRequest request = new GetAssistantDataRequest();
        GetAssistantDataResponse response = BearClient.POST<GetAssistantDataRequest, GetAssistantDataResponse>(request);

        // data_Assistant is a struct field, so these assignments change the stored value directly.
        data_Assistant.AssistantDataList = response.AssistantList;
        data_Assistant.AssistantDictionary = new Dictionary<string, AssistantData>();

        foreach(AssistantData data in data_Assistant.AssistantDataList)
        {
            // The last entry with Active equal to 1 becomes ActiveAssistant; if none has it, the
            // previously stored ActiveAssistant is kept.
            if(data.Active == 1)
            {
                data_Assistant.ActiveAssistant = data;
            }
            // A duplicate AssistantID throws from Dictionary.Add.
            data_Assistant.AssistantDictionary.Add(data.AssistantID, data);
        }

        yield return null;
    }

    /// <summary>
    /// Drops every queued callback, so none of them runs when TransportingMissionCount next reaches
    /// zero.
    /// </summary>
    public void ClearDelegateSpace()
    {
        DelegateSpace = null;
    }

    // ===================================
    // 玩家本機存檔資料
    // ===================================
    private void InitPlayerPrefs()
    {
        // Reads the local save; when none is returned, a default record is created and written so
        // later reads find one.
        LocalBearClientPlayerPrefs localBearClientPlayerPrefs = LocalBearClient.Read(new LocalBearClientPlayerPrefs());

        if (localBearClientPlayerPrefs == null)
        {
            localBearClientPlayerPrefs = new LocalBearClientPlayerPrefs();
            LocalBearClient.Write(localBearClientPlayerPrefs);
        }
    }

    /// <summary>
    /// Setters of VIP_LV and VIP_Amount raise the singleton's private VIP event, which a nested
    /// type may access. Because this is a struct, the sender passed is a boxed copy of the value.
    /// </summary>
    public struct VIPDataModel
    {
        CodeStage.AntiCheat.ObscuredTypes.ObscuredInt vip_LV;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt VIP_LV
        {
            get => vip_LV;
            set
            {
                vip_LV = value;
                // Fires on every assignment, even when the value does not change.
                UnitySingleton<PlayerData>.Instance.vipDataModel_OnPropertyChange?.Invoke(this, EventArgs.Empty);
            }
        }
        CodeStage.AntiCheat.ObscuredTypes.ObscuredInt vip_Amount;
        
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt VIP_Amount
        {
            get => vip_Amount;
            set
            {
                // Also fires for the local decrement in SubPlayerVIPMealAsync, before the server
                // replies.
                vip_Amount = value;
                UnitySingleton<PlayerData>.Instance.vipDataModel_OnPropertyChange?.Invoke(this, EventArgs.Empty);
            }
        }
        
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt VIP_Effect;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt VIP_NextLvEffect;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt VIP_DiamondUpgradePrice;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt VIP_MoneyUpgradePrice;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt VIP_DiamondBuyPrice;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt VIP_MoneyBuyPrice;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool VIP_isUpgradeMax;
    }
    
    /// <summary>
    /// Only TeaLV has a notifying setter; the other tea fields are plain.
    /// </summary>
    public struct TeaDataModel
    {
        CodeStage.AntiCheat.ObscuredTypes.ObscuredInt teaLV;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt TeaLV
        {
            get => teaLV;
            set
            {
                teaLV = value;
                // The sender is a boxed copy of this struct, taken after the new level is stored.
                UnitySingleton<PlayerData>.Instance.teaDataModel_OnPropertyChange?.Invoke(this, EventArgs.Empty);
            }
        }
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt TeaEffect;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt TeaDiamondUpgradePrice;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt TeaMoneyUpgradePrice;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool TeaisUpgradeMax;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredString TeaName;        
    }

    /// <summary>
    /// Holds the friend list, which invitation and search results also overwrite, plus restaurant
    /// lists and the friend count.
    /// </summary>
    public struct FriendDataModel
    {
        public List<Assets.Resource.Common.Script.DataAccess.BearClient.FriendData> Data_Friend;
        public DateTime TimeNow;

        CodeStage.AntiCheat.ObscuredTypes.ObscuredInt friendCount;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt FriendCount
        {
            get => friendCount;
            set
            {
                // Each assignment also mirrors the count into the achievement counters and runs
                // the non-repeating FriendCount check.
                friendCount = value;
                // Sets the counter to the server count rather than incrementing it.
                UnitySingleton<PlayerData>.Instance.PlayerAchievementData.FriendCount = value;
                UnitySingleton<PlayerData>.Instance.GetAchievementFinish(UnitySingleton<PlayerData>.Instance.PlayerAchievementData, "FriendCount");
            }
        }
        public List<FriendRestaurantData> Data_Restaurant;

    }

    /// <summary>
    /// Filled by RefreshAssistantIEnumerator; AssistantDictionary is rebuilt as a new instance on
    /// every refresh.
    /// </summary>
    public struct DataStruct_Assistant
    {
        public List<AssistantData> AssistantDataList;
        public Dictionary<string, AssistantData> AssistantDictionary;
        public AssistantData ActiveAssistant;
    }
    
    /// <summary>
    /// Vitamin B quantity comes from the mini game and purchase responses; the prices come only
    /// from GetVitaminBPrice.
    /// </summary>
    public struct VitaminDataModel
    {
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt VitaminBQty;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt PriceD;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt PriceM;
    }
}
