/*
 * Builds the end-of-stage result screen for a cooking level and reports the result to the server.
 * When the component is enabled, OnEnable reads the bills held in CookingManager and turns them
 * into per-dish panel data. It then scores 1 to 5 stars, posts the stage result through BearClient
 * and spawns one ScoreSingleDishPanel per dish. Scoring and display share totalStarCount,
 * totalMoney, scoreInfo, GetRecipe, id and name, and the delayed coroutines read these later. It
 * calls back into ShowBill on the main camera to show the buttons and the recipe gift.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Linq;
using Assets.Resource.Common.Script.DataAccess.BearClient;
using UnityEngine.UI;

public class CookingScoreManager : MonoBehaviour
{
    public static CookingScoreManager instance;

    public Text guestCountText;
    public Text scoreText;
    public Text expText;
    private int totalMoney;
    /// <summary>
    /// Reset to 1 on each enable and raised by one per condition met, up to 5.
    /// </summary>
    public ObscuredInt totalStarCount = 0;
    public GameObject[] stars;

    [Tooltip("接收關卡資訊用的空殼")]
    public ScoreInfomation scoreInfo;
    public GameObject GiftObj;

    public GameObject payObj;

    [Tooltip("每個DishScorePanel的預製物")]
    public GameObject dishScorePrefab;

    public GameObject dishScoreCollection;
    public GameObject scorePassObj;
    public GameObject scoreFailObj;
    public GameObject guestPassObj;
    public GameObject guestFailObj;
    public GameObject DisqualifiedObj;
    public Stage currentStage;
    /// <summary>
    /// Copy of the final star count, set at the end of SetScoreInfomation.
    /// </summary>
    public int tempStartCount=0;
    public SingleScoreDishPanel[] dishScorePanels;
    public StateCondition stateCondition;

    public string name;
    public string id;
    public bool GetRecipe;
    /// <summary>
    /// Static copy of AssistantExp from the latest non-null stage update response, shared by every
    /// instance.
    /// </summary>
    public static int AssistantTempEXP;

    public void Awake()
    {
        GetRecipe = false;
    }

    /// <summary>
    /// Order matters: panel data and scoring must exist before ShowImformation reads
    /// scoreInfo.guestCount and before AddDishes spawns panels. The scroll height is set last, once
    /// every panel is a child. Each enable reruns scoring and posts the result again.
    /// </summary>
    public void OnEnable()
    {
        // Base star that every finished stage gets.
        totalStarCount = 1;
        currentStage = GameData.StagesDictionary[(int)LevelManager.PlayerSelectLevel];
        GetDishesFromCookingManager();
        SetScoreInfomation();
        ShowImformation();
        AddDishes();
        dishScoreCollection.GetComponent<AdjustScrollPanel>().SetPanelHeight();
    }

    public void SetScoreInfomation()
    {
        // Customers served is the sum of Num over every bill entry; an empty bill list gives 0 and
        // no second star.
        int _customerNum = 0;
        foreach (Bill_Info b in CookingManager.BillInfo)
        {
            _customerNum = _customerNum + (int)b.Num;
        }
        scoreInfo.guestCount = _customerNum;

        if (_customerNum >= 1)
        {
            totalStarCount++;
        }

        int _finishFoodType = 0;

        foreach (Bill_Info billInfo in CookingManager.BillInfo)
        {
            // A dish counts as finished when its made count reaches the stage's demand for it;
            // First throws if a bill name is not on the stage menu.
            if ((int)billInfo.Num >= currentStage.StageFoodMenuItemList.First(s => (ObscuredString)s.FoodMenuItemID == billInfo.Name).Count.Value)
            {
                _finishFoodType++;
            }
        }

        totalMoney = (int)CookingManager.BillScore;

        // Third star only if every bill entry met its demand, e.g. 2 of 3 dishes finished keeps
        // the count at 2.
        if (_finishFoodType >= CookingManager.BillInfo.Length)
        {
            totalStarCount++;
        }

        // A count of 3 here means both the served and the finished checks passed; otherwise the
        // player is disqualified and the guest and money checks are skipped.
        if (totalStarCount >= 3)
        {
            if (scoreInfo.guestCount >= GameData.StagesDictionary[(int)LevelManager.PlayerSelectLevel].PersonCount)
            {
                totalStarCount++;
                // Results appear staggered after the dish panels. With 2 menu items the guest
                // result shows at 0.7 × 3 = 2.1 s and the money result at 0.7 × 4 = 2.8 s, the
                // moment ShowScore starts.
                StartCoroutine(SetGameObjectOn(guestPassObj, 0.7f * (GameData.StagesDictionary[(int)LevelManager.PlayerSelectLevel].StageFoodMenuItemList.Count + 1)));
            }
            else
            {
                StartCoroutine(SetGameObjectOn(guestFailObj, 0.7f * (GameData.StagesDictionary[(int)LevelManager.PlayerSelectLevel].StageFoodMenuItemList.Count + 1)));
            }

            // Fifth star for reaching the stage's AdvancedMoney.
            if (totalMoney >= GameData.StagesDictionary[(int)LevelManager.PlayerSelectLevel].AdvancedMoney)
            {
                totalStarCount++;
                StartCoroutine(SetGameObjectOn(scorePassObj, 0.7f * (GameData.StagesDictionary[(int)LevelManager.PlayerSelectLevel].StageFoodMenuItemList.Count + 2)));
            }
            else
            {
                StartCoroutine(SetGameObjectOn(scoreFailObj, 0.7f * (GameData.StagesDictionary[(int)LevelManager.PlayerSelectLevel].StageFoodMenuItemList.Count + 2)));
            }

            // Only when this is the next uncleared stage: collect the distinct kitchenware types
            // used by the following stage's menu and request their data. With no following stage
            // the list is sent empty.
            if (LevelManager.PlayerSelectLevel == LevelManager.PlayerLatestLevel + 1)
            {
                List<string> newKitchenwareTypeList = new List<string>();

                if (GameData.StagesDictionary.ContainsKey(LevelManager.PlayerSelectLevel + 1))
                {
                    foreach (var stageFoodMenuItem in GameData.StagesDictionary[LevelManager.PlayerSelectLevel + 1].StageFoodMenuItemList)
                    {
                        var kitchenwareTypeList = GameData.MenuIngredientDictionary[stageFoodMenuItem.FoodMenuItemID].KitchenwareTypeList;
                        if (kitchenwareTypeList != null)
                        {
                            foreach (var kitchenwareType in kitchenwareTypeList)
                            {
                                if (!newKitchenwareTypeList.Contains(kitchenwareType.Type))
                                {
                                    newKitchenwareTypeList.Add(kitchenwareType.Type);
                                }
                            }
                        }
                    }
                }

                var kitchenwareRequest = new GetKitchenwareDataRequest() { TypeList = newKitchenwareTypeList };
                var kitchenwareResponse = BearClient.POST<GetKitchenwareDataRequest, GetKitchenwareDataResponse>(kitchenwareRequest);
            }
        }
        else
        {
            DisqualifiedObj.SetActive(true);
        }

        // 輔助遊戲計分相關
        var request = new UpdatePlayerStageDataRequest()
        {
            Region = currentStage.Area,
            Stage = currentStage.LV,
            Star = totalStarCount,
            Income = (int)(totalMoney + CardControl.BonusScore * totalMoney),
            CardEffect = (int)CookingManager.CardEffect,
            IsLostCustomer = CookingManager.AC_IsLostCustomer,
            ServeTeaCount = CookingManager.AC_ServeTeaCount,
            GetTipCount = CookingManager.AC_GetTipCount,
            ServeCustomerIn30Sec = CookingManager.AC_ServeCustomer_30,
            ServeCustomerIn45Sec = CookingManager.AC_ServeCustomer_45,
            ServeCustomerIn55Sec = CookingManager.AC_ServeCustomer_55,
            RecipeIDList = new List<string>(),
            MakeFoodCountList = new List<int>()
        };

        // RecipeIDList and MakeFoodCountList are filled in step, so index i of each refers to the
        // same bill. The Income above adds the card bonus, e.g. a BonusScore of 0.5 on 1000 money
        // gives 1500. The star count is sent even when disqualified.
        foreach (var bill in CookingManager.BillInfo)
        {
            request.RecipeIDList.Add(bill.Name_EN);
            request.MakeFoodCountList.Add(bill.Num);
        }

        // The call returns the response directly; a null response leaves expText and
        // AssistantTempEXP unchanged and skips the achievements.
        var response = BearClient.POST<UpdatePlayerStageDataRequest, UpdatePlayerStageDataResponse>(request);
        if (response != null)
        {
            expText.text = response.AssistantExp.ToString();
            AssistantTempEXP = response.AssistantExp;
        }
        

        if (response != null && response.IsSuccess)
        {
            // Achievement counters advance only on a successful update; total dishes made is the
            // sum of Num over the bills.
            ObscuredInt fooCount = 0;

            for (int ii = 0; ii < CookingManager.BillInfo.Length; ++ii)
            {
                fooCount += CookingManager.BillInfo[ii].Num;
            }

            PlayerData.Instance.PlayerAchievementData.MakeFoodCount += fooCount;
            PlayerData.Instance.GetAchievementFinish(PlayerData.Instance.PlayerAchievementData, "MakeFoodCount");
            PlayerData.Instance.PlayerAchievementData.MakeFoodCountRepeat += fooCount;
            PlayerData.Instance.GetAchievementFinish(PlayerData.Instance.PlayerAchievementData, "MakeFoodCountRepeat", true);
            // Streak of clean clears: adds 1 when no customer was lost, otherwise resets to 0.
            PlayerData.Instance.PlayerAchievementData.PassWithoutLostCustomerTimes = CookingManager.AC_LostCustomer == 0 ? PlayerData.Instance.PlayerAchievementData.PassWithoutLostCustomerTimes + 1 : 0;
            PlayerData.Instance.GetAchievementFinish(PlayerData.Instance.PlayerAchievementData, "PassWithoutLostCustomerTimes");
            PlayerData.Instance.PlayerAchievementData.ServeTeaTimes += CookingManager.AC_ServeTeaCount;
            PlayerData.Instance.GetAchievementFinish(PlayerData.Instance.PlayerAchievementData, "ServeTeaTimes");
            PlayerData.Instance.PlayerAchievementData.ServeTeaTimesRepeat += CookingManager.AC_ServeTeaCount;
            PlayerData.Instance.GetAchievementFinish(PlayerData.Instance.PlayerAchievementData, "ServeTeaTimesRepeat", true);
            // The served-within-time counters are overwritten with this stage's values, not added
            // up.
            PlayerData.Instance.PlayerAchievementData.ServeCustomerIn30Sec = CookingManager.AC_ServeCustomer_30;
            PlayerData.Instance.GetAchievementFinish(PlayerData.Instance.PlayerAchievementData, "ServeCustomerIn30Sec");
            PlayerData.Instance.PlayerAchievementData.ServeCustomerIn45Sec = CookingManager.AC_ServeCustomer_45;
            PlayerData.Instance.GetAchievementFinish(PlayerData.Instance.PlayerAchievementData, "ServeCustomerIn45Sec");
            PlayerData.Instance.PlayerAchievementData.ServeCustomerIn55Sec = CookingManager.AC_ServeCustomer_55;
            PlayerData.Instance.GetAchievementFinish(PlayerData.Instance.PlayerAchievementData, "ServeCustomerIn55Sec");

            // 取得 食譜
            if (response.NewRecipeID != null)
            {
                // Recipe id and name are kept for ShowScore, which shows the gift after the score
                // roll.
                GetRecipe = true;
                name = response.NewRecipeName;
                id = response.NewRecipeID;
                PlayerData.Instance.PlayerAchievementData.RecipeCollect += 1;
                PlayerData.Instance.GetAchievementFinish(PlayerData.Instance.PlayerAchievementData, "RecipeCollect");
            }
            else
            {
                GetRecipe = false;
            }
        }


        Debug.Log("總共取得" + totalStarCount + "顆星");
        // The ShowBill buttons appear as soon as scoring is done, without waiting for the
        // animations.
        Camera.main.GetComponent<ShowBill>().ShowButton();
        tempStartCount = totalStarCount;
        // ShowStar reads this after its 2.3 s wait, so it already holds the final count.
        scoreInfo.starCount = totalStarCount;
    }

    public void GetDishesFromCookingManager()
    {
        // One panel entry per bill entry, in bill order. Price is unit price times count made,
        // e.g. 50 × 3 = 150, and demand is the stage menu's required Count.
        dishScorePanels = new SingleScoreDishPanel[CookingManager.BillInfo.Length];
        for (int i = 0; i < CookingManager.BillInfo.Length; i++)
        {
            dishScorePanels[i].dishSprite = ResourcesLoadingManager.Instance().LoadingDynaGameObject<Sprite>(GameConfig.FoofSpriteResource, CookingManager.BillInfo[i].Name_EN);
            dishScorePanels[i].name = GameData.MenuIngredientDictionary[CookingManager.BillInfo[i].Name].FoodMenuItemName;
            dishScorePanels[i].price = currentStage.StageFoodMenuItemList.First(s => (ObscuredString)s.FoodMenuItemID == CookingManager.BillInfo[i].Name).Price.Value * CookingManager.BillInfo[i].Num;
            dishScorePanels[i].finishCount = CookingManager.BillInfo[i].Num;
            dishScorePanels[i].demand = currentStage.StageFoodMenuItemList.First(s => (ObscuredString)s.FoodMenuItemID == CookingManager.BillInfo[i].Name).Count.Value;
        }
    }

    public void AddDishes()
    {
        for (int i = 0; i < dishScorePanels.Length; i++)
        {
            SetDishDisplay(dishScorePanels[i]);
        }
    }

    /// <summary>
    /// Delayed activation, used for the pass and fail marks.
    /// </summary>
    public IEnumerator SetGameObjectOn(GameObject obj, float delay)
    {
        yield return new WaitForSeconds(delay);
        obj.SetActive(true);
    }

    /// <summary>
    /// 將每道菜生成在app面板上
    /// </summary>
    public void SetDishDisplay(SingleScoreDishPanel dish)
    {
        // The panel only stores the data here; ScoreSingleDishPanel draws it in its own Start.
        GameObject go = Instantiate(dishScorePrefab, new Vector2(0, 0), Quaternion.identity);
        go.transform.SetParent(dishScoreCollection.transform, false);
        go.GetComponent<ScoreSingleDishPanel>().SetDishScoreInfo(dish);
    }

    public void ShowImformation()
    {
        // Shows served over required guests, e.g. 8/10.
        guestCountText.text = scoreInfo.guestCount + "/" + GameData.StagesDictionary[(int)LevelManager.PlayerSelectLevel].PersonCount;
        StartCoroutine(ShowStar());
        StartCoroutine(ShowScore());
    }

    public IEnumerator ShowStar()
    {
        yield return new WaitForSeconds(2.3f);
        // One star every 0.3 s after an initial 2.3 s wait; stars needs at least as many entries
        // as the star count, up to 5.
        for (int i = 0; i < scoreInfo.starCount; i++)
        {
            yield return new WaitForSeconds(.3f);
            stars[i].SetActive(true);
        }
    }

    public IEnumerator ShowScore()
    {
        // Starts together with the money pass or fail mark; 124 quick random number pairs play as
        // a rolling effect before the real total.
        yield return new WaitForSeconds(0.7f * (GameData.StagesDictionary[(int)LevelManager.PlayerSelectLevel].StageFoodMenuItemList.Count + 2));
        scoreText.gameObject.GetComponent<Animator>().enabled = true;
        for (int i = 0; i < 124; i++)
        {
            yield return new WaitForSeconds(0.00029296876f);
            scoreText.text = UnityEngine.Random.Range(100, 999) + "/" + UnityEngine.Random.Range(1000, 9999);
        }
        if (GetRecipe)
        {
            // The recipe gift appears only when the server returned a new recipe.
            Camera.main.GetComponent<ShowBill>().SetGift(id, name);
        }
        scoreText.gameObject.GetComponent<Animator>().SetTrigger("Finish");

        Debug.Log(totalMoney);

        // Final text is money over AdvancedMoney, e.g. 1200/1000, using the money before the card
        // bonus that was added to Income.
        scoreText.text = totalMoney + "/" + GameData.StagesDictionary[(int)LevelManager.PlayerSelectLevel].AdvancedMoney;
    }
}
