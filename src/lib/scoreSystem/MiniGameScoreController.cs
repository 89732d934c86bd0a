/*
 * Settles a finished mini-game and shows its result screen. The caller stores the category, score
 * and combo in statics through SetMiniGameScoreStatus before this component wakes. Awake copies
 * them and builds a pool of candidate ingredient IDs from the player's recipes, filtered by the
 * classes the category allows. Start then works out combo level, scaled score, star level, rewards
 * and assistant sprite, and may set a bonus that doubles ingredient counts. It then rolls
 * ingredients, posts them to the backend, counts achievements and fills the UI. A coroutine spawns
 * one icon per roll, and a pointer press removes its delay; afterwards the bonus animation
 * broadcasts OnBonusEvent to every icon.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static GameDefinition;

/// <summary>
/// 小遊戲分數控制器
/// 
/// 主要功能 :
/// 1.判定玩家分數
/// 2.設定階段等級 食材 、 金錢 、 AI提供評語 、 獎勵的食材
/// 3.顯示以上至UI介面
/// </summary>

public class MiniGameScoreController : MonoBehaviour, IPointerDownHandler
{
    #region 靜態變數

    //職責 : 用來保存遊戲 、玩家遊戲的分數
    public static MiniGameCategory _MiniGameCategory;
    /// <summary>
    /// Static so the values set before the result scene loads are still there when Awake reads
    /// them; ObscuredInt comes from the anti-cheat library and keeps the value masked in memory.
    /// </summary>
    public static ObscuredInt _PlayerScore;
    public static ObscuredInt _ComboScore;

    #endregion

    #region 公開變數

    [Header("[遊戲物件]")]
    public MainComponent Main;

    [Header("[食材物件]", order = 1)]
    [Tooltip("食材預製物")]public GameObject IngredientPrefab;

    [Header("[數字物件]", order = 2)]
    public NumberComponent Number;

    public GameObject BonusGiftObj;
    public GameObject BonusBgObj;

    [Header("[玩家資料]",order =4)]
    public PlayerScoreDataModel PlayerScoreData;

    #endregion

    #region 食譜資料

    List<string> RecipeList = new List<string>();                                             //資料 : 玩家遊戲使用的食譜列表

    #endregion

    #region 私有變數

    [Header("[遊戲資料_食材]", order = 1)]
    List<string> IngredientTypeList = new List<string>();                                            //資料 : 遊戲可獲的食材 類型 列表
    /// <summary>
    /// Candidate pool with each ID once; CalculateIngredientResult picks from it uniformly.
    /// </summary>
    List<string> RewardIngredientList = new List<string>();                                          //資料 : 遊戲總共可獲的食材列表 (不分種類)
    /// <summary>
    /// Per-ID totals sent to the backend; each roll adds ingredientMultiple, so counts can be twice
    /// the number of rolls.
    /// </summary>
    Dictionary<string, int> RewardIngredientDictionary = new Dictionary<string, int>();              //資料 : 遊戲總共獲得的食材字典 (包含ID及數量)
    /// <summary>
    /// One entry per roll, duplicates kept, with no multiplier; CreateIngredient spawns one icon
    /// per entry.
    /// </summary>
    List<string> ScorePanelIngredientList = new List<string>();                                       //資料 : 遊戲總共獲得的食材列表 (不分種類 但數量要全部獲得)
    Dictionary<string, List<GameObject>> rewardIngredientObjDictionary = new Dictionary<string, List<GameObject>>();    //資料 : 每個獲得食材的物件集合 key:食材ID + value : 食材物件
    /// <summary>
    /// 1 normally, 2 once the bonus card is drawn in Start.
    /// </summary>
    ObscuredInt ingredientMultiple = 1;                                                             //資料 : 食材倍率                                     


    ObscuredBool isBonus = false;                                                                  //資料 : 觸發金卡
    /// <summary>
    /// Every spawned ingredient icon subscribes here in CreateIngredient.
    /// </summary>
    public event EventHandler OnBonusEvent;                                                            //事件 : 當金卡出現時，每個獲得食材的彩蛋功能都要啟動 ( 走迴圈去傳送事件 )
    #endregion

    #region Unity內建事件

    /// <summary>
    /// Must run before Start, because Start reads PlayerScoreData, Main.MiniGameCategory and
    /// RewardIngredientList filled here.
    /// </summary>
    private void Awake()
    {
        InitMiniGameScore();
    }
    private void Start()
    {
        //階段等及連擊等級
        SetComboScoreLV(PlayerScoreData.ComboScore);
        // Combo level must be set first because its magnification scales the score; for example,
        // FinalScore 500 with ComboMagnification 1.2 gives 600, which decides stars and is the
        // score shown.
        ObscuredFloat comoboedFinalScore = PlayerScoreData.FinalScore * Main.ComboMagnification;

        //階段評語 、 食材數量 、 金卡 、 金錢
        SetScoreLV(comoboedFinalScore);
        SetRewardLV();
        SetCommentsLV();

        // The bonus is never drawn for FrisbeeGame. It must be settled before
        // CalculateIngredientResult, which uses both the multiplier and isBonus in the request.
        if (Item.Dice(15f) && _MiniGameCategory != MiniGameCategory.FrisbeeGame)
        {
            isBonus = true;                                                                      //金卡計算
            ingredientMultiple = 2;                                                              //食材倍率 v
        }

        //計算食材獲得
        CalculateIngredientResult();

        //顯示我們的分數結算介面(結算介面有2區 : 食材區 、 資訊區)
        ShowScorePanel();
        ShowUIInfo(comoboedFinalScore);
    }

    #endregion

    #region 靜態函數

    /// <summary>
    /// A negative score is stored as 0; the combo is stored as given.
    /// </summary>
    public static void SetMiniGameScoreStatus(MiniGameCategory gameCategory, int playerScore, int comboScore = 0)
    {
        if (playerScore < 0) playerScore = 0;

        _MiniGameCategory = gameCategory;
        _PlayerScore = playerScore;
        _ComboScore = comboScore;
    }

    #endregion

    #region 私有函數

    private void InitMiniGameScore()
    {
        Main.MiniGameCategory = _MiniGameCategory;
        PlayerScoreData.FinalScore = _PlayerScore;
        PlayerScoreData.ComboScore = _ComboScore;
        //獲取玩家設定的食譜列表
        RecipeList = PlayerData.Instance.MiniGameRecipeIDs;

        //設定出現的食材種類
        switch (_MiniGameCategory)
        {
            // Any other category leaves the type list empty, so the pool stays empty and no
            // ingredients are rolled, posted or counted toward achievements.
            case MiniGameCategory.FishingGame: IngredientTypeList = new List<string>() { "Seafood" }; break;
            case MiniGameCategory.FrisbeeGame: IngredientTypeList = new List<string>() { "Grains", "Others" }; break;
            case MiniGameCategory.HuntingGame: IngredientTypeList = new List<string>() { "Meat" }; break;
            case MiniGameCategory.PinBallGame: IngredientTypeList = new List<string>() { "Vegetables", "Fruit", "Season" }; break;
        }
        //--------------------

        List<Ingredient> menuIngredientList = new List<Ingredient>();
        List<Ingredient> ingredientList = new List<Ingredient>();
        List<String> rewardIngredientList = new List<string>();

        foreach (string recipeID in RecipeList)
        {
            // The dictionary indexer throws KeyNotFoundException if a recipe ID has no entry; the
            // same holds for the ingredient lookup below.
            menuIngredientList.AddRange(GameData.MenuIngredientDictionary[recipeID].IngredientList);
        }

        foreach (Ingredient food in menuIngredientList)
        {
            ingredientList.Add(GameData.IngredientDictionary[food.IngredientID]);
        }

        foreach (string itemType in IngredientTypeList){

            // Because ingredientList was built from the same menu entries, the join pairs each
            // menu occurrence with every matching record and can repeat IDs; Distinct below
            // removes these. Within each type, IDs come in descending order, and the types follow
            // the order of IngredientTypeList.
            var queryKeyValuePairs = from a in menuIngredientList
                                     join b in ingredientList on a.IngredientID equals b.IngredientID
                                     select new { a, b } into c
                                     where c.b.Classify == itemType
                                     orderby c.a.IngredientID descending
                                     select c.a.IngredientID;
            rewardIngredientList.AddRange (queryKeyValuePairs);
        }

        var query = rewardIngredientList.Distinct();
        RewardIngredientList.AddRange(query);
    }

    /// <summary>
    /// Each threshold the combo strictly exceeds overwrites the magnification and multiple, so the
    /// last one passed in list order wins. With thresholds 10, 30, 50 and combo 35, the values at
    /// index 1 apply. A combo of 10 or less keeps both at 1.
    /// </summary>
    void SetComboScoreLV(int comboScore){

        Main.ComboMagnification = 1;
        Main.ComboMultiple = 1;

        int Index = 0;
        // The magnification and multiple lists are indexed in step with this threshold list, so
        // they need at least as many entries.
        foreach (LVDataModel SCLV in GameData.MiniGameDictionary[_MiniGameCategory].StageComoboScoreLVList){
            if (comboScore > SCLV.Value){
                Main.ComboMagnification = GameData.MiniGameDictionary[_MiniGameCategory].ComoboScoreMagnificationLVList[Index].Value;
                Main.ComboMultiple = (int)Mathf.Floor(GameData.MiniGameDictionary[_MiniGameCategory].ComoboScoreMultipleLVList[Index].Value);
            }
            Index++;
        }
    }

    /// <summary>
    /// StageLV is the number of thresholds the scaled score strictly exceeds. With thresholds 100,
    /// 200, 300 and a score of 250 it ends at 2. Each assignment runs the setter, which lights that
    /// many stars.
    /// </summary>
    void SetScoreLV(float playerScore){

        //取得分數等級
        Main.StageLV = 0;
        foreach (LVDataModel stageData in GameData.MiniGameDictionary[_MiniGameCategory].StageScoreLVList){
            //如果玩家獲得分數 大於 每個分數等級的 最低分數 => 代表 該玩家 是通過 該等級的
            if (playerScore > stageData.Value) Main.StageLV++;
        }
    }

    void SetRewardLV(){

        if (Main.StageLV > 0){

            // Level N reads RewardDataList[N - 1], and the ingredient amount is multiplied by the
            // combo multiple; for example, 3 ingredients at level 2 with ComboMultiple 2 gives 6
            // rolls.
            Main.IngredientAmount = GameData.MiniGameDictionary[_MiniGameCategory].RewardDataList[Main.StageLV - 1].IngredientAmount * Main.ComboMultiple;
            Main.Bonus = GameData.MiniGameDictionary[_MiniGameCategory].RewardDataList[Main.StageLV - 1].Bonus;
            Main.Money = GameData.MiniGameDictionary[_MiniGameCategory].RewardDataList[Main.StageLV - 1].Money;
            Main.CommentsStr = GameData.MiniGameDictionary[_MiniGameCategory].RewardDataList[Main.StageLV - 1].Comment;

        }
        else{
            Main.Bonus = 0;
            Main.Money = 0;
            Main.IngredientAmount = 0;
            Main.CommentsStr = String.Empty;
        }
    }

    void SetCommentsLV(){

        String assistantID = PlayerData.Instance.Data_Assistant.ActiveAssistant.AssistantID;
        if (!String.IsNullOrEmpty(assistantID)){
            switch (assistantID){
                // SpriteList is indexed by StageLV itself, so index 0 holds the zero-star sprite
                // and each list needs highest level + 1 entries. Other assistant IDs leave the
                // sprite unchanged.
                case "Telly": Main.AssistantImage.sprite = Main.CommentsSpriteList[0].SpriteList[Main.StageLV]; break;
                case "Lerme": Main.AssistantImage.sprite = Main.CommentsSpriteList[1].SpriteList[Main.StageLV]; break;
            }
        }
    }

    void CalculateIngredientResult() {

        // An empty pool returns here, which also skips the backend post and the play-count
        // achievements below.
        if (RewardIngredientList.Count <= 0) return;

        //還原遊戲所獲得食材
        for (int i = 0; i < Main.IngredientAmount; i++){

            // The int overload of Random.Range excludes its maximum, so any pool index can come
            // up. For example, with 3 rolls of A, B, A and a multiplier of 2, the dictionary holds
            // A=4 and B=2 and the panel list holds A, B, A.
            int TryIngredientIndex = UnityEngine.Random.Range(0, RewardIngredientList.Count);
            string IngredientID = RewardIngredientList[TryIngredientIndex];
            if (!RewardIngredientDictionary.ContainsKey(IngredientID)){
                RewardIngredientDictionary.Add(IngredientID, ingredientMultiple);
            }
            else{
                RewardIngredientDictionary[IngredientID] = RewardIngredientDictionary[IngredientID] + ingredientMultiple;
            }
            ScorePanelIngredientList.Add(IngredientID);
        }

        // The two lists are filled in the same enumeration, so the quantity at each index belongs
        // to the ID at that index; quantities are sent as strings.
        if (RewardIngredientDictionary.Count != 0){

            //後端加入食材字典
            List<string> addIngredientIDs = new List<string>();
            List<string> addQuantities = new List<string>();

            foreach (KeyValuePair<string, int> ingredientObj in RewardIngredientDictionary){
                addIngredientIDs.Add(ingredientObj.Key);
                addQuantities.Add(ingredientObj.Value.ToString());
            }

            Assets.Resource.Common.Script.DataAccess.BearClient.AddPlayerMiniGameRewardRequest requestData = new Assets.Resource.Common.Script.DataAccess.BearClient.AddPlayerMiniGameRewardRequest();
            requestData.AddIngredientIDs = addIngredientIDs;
            requestData.AddQuantities = addQuantities;
            requestData.MiniGameID = _MiniGameCategory.ToString();
            requestData.Star = Main.StageLV;
            requestData.ExtraBonus = isBonus;

            var Response = Assets.Resource.Common.Script.DataAccess.BearClient.BearClient.POST<Assets.Resource.Common.Script.DataAccess.BearClient.AddPlayerMiniGameRewardRequest, Assets.Resource.Common.Script.DataAccess.BearClient.AddPlayerMiniGameRewardResponse>(requestData);
        }

        /*遊戲次數成就*/
        switch (_MiniGameCategory)
        {
            // Each category bumps its own play counter and then asks PlayerData to check that
            // achievement by name.
            case MiniGameCategory.FishingGame:
                PlayerData.Instance.PlayerAchievementData.PlayFishingTimes += 1;
                PlayerData.Instance.GetAchievementFinish(PlayerData.Instance.PlayerAchievementData, "PlayFishingTimes");
                break;
            case MiniGameCategory.FrisbeeGame:
                PlayerData.Instance.PlayerAchievementData.PlayFrisbeeTimes += 1;
                PlayerData.Instance.GetAchievementFinish(PlayerData.Instance.PlayerAchievementData, "PlayFrisbeeTimes");
                break;
            case MiniGameCategory.HuntingGame:
                PlayerData.Instance.PlayerAchievementData.PlayHuntingTimes += 1;
                PlayerData.Instance.GetAchievementFinish(PlayerData.Instance.PlayerAchievementData, "PlayHuntingTimes");
                break;
            case MiniGameCategory.PinBallGame:
                PlayerData.Instance.PlayerAchievementData.PlayPinballTimes += 1;
                PlayerData.Instance.GetAchievementFinish(PlayerData.Instance.PlayerAchievementData, "PlayPinballTimes");
                break;
        }
        // Counts the play for the active assistant; other IDs count nothing here.
        switch (PlayerData.Instance.Data_Assistant.ActiveAssistant.AssistantID)
        {
            case "Telly":
                PlayerData.Instance.PlayerAchievementData.PlayMiniGameByTellyTimes += 1;
                PlayerData.Instance.GetAchievementFinish(PlayerData.Instance.PlayerAchievementData, "PlayMiniGameByTellyTimes");
                break;
            case "Lerme":
                PlayerData.Instance.PlayerAchievementData.PlayMiniGameByLermeTimes += 1;
                PlayerData.Instance.GetAchievementFinish(PlayerData.Instance.PlayerAchievementData, "PlayMiniGameByLermeTimes");
                break;
            case "Kwintie":
                PlayerData.Instance.PlayerAchievementData.PlayMiniGameByKwintieTimes += 1;
                PlayerData.Instance.GetAchievementFinish(PlayerData.Instance.PlayerAchievementData, "PlayMiniGameByKwintieTimes");
                break;
            case "Puqua":
                PlayerData.Instance.PlayerAchievementData.PlayMiniGameByPuquaTimes += 1;
                PlayerData.Instance.GetAchievementFinish(PlayerData.Instance.PlayerAchievementData, "PlayMiniGameByPuquaTimes");
                break;
        }
    }

    void ShowScorePanel() 
    {
        // StartCoroutine returns at the first yield, so ShowUIInfo fills the text while the icons
        // are still appearing.
        StartCoroutine(CreateIngredient());
    }

    void ShowUIInfo(float score){

        Main.StageLVText.text = "LV : "+Main.StageLV;
        Main.CommentsText.text = Main.CommentsStr;
        Main.ScoreText.text = Mathf.Round(score).ToString();                      //四捨五入
        Main.IngredientAmountText.text = "Ingredient x " + Main.IngredientAmount;
        Main.BonusText.text = Main.Bonus.ToString();
        Main.MoneyText.text = Main.Money.ToString();

        // Digits are taken by modulo and division; 1234 gives unit 4, ten 3, hundred 2 and
        // thousand 1. Only the lowest four digits can be shown, and NumberImageArray needs a
        // sprite for each of 0–9.
        int scoreInt = (int)Mathf.Round(score);
        Number.Score_Unit.sprite = Number.NumberImageArray[scoreInt % 10];
        Number.Score_Ten.sprite = Number.NumberImageArray[scoreInt % 100 / 10];
        Number.Score_Hundred.sprite = Number.NumberImageArray[scoreInt % 1000 / 100];
        Number.Score_Thousand.sprite = Number.NumberImageArray[scoreInt % 10000 / 1000];

        // Hides the leading digit images the number does not reach, so 57 shows only ten and unit.
        if (scoreInt < 10){
            Number.Score_Ten.gameObject.SetActive(false);
            Number.Score_Hundred.gameObject.SetActive(false);
            Number.Score_Thousand.gameObject.SetActive(false);
        }else if (scoreInt < 100){
            Number.Score_Hundred.gameObject.SetActive(false);
            Number.Score_Thousand.gameObject.SetActive(false);
        }else if (scoreInt < 1000){
            Number.Score_Thousand.gameObject.SetActive(false);
        }

        // Uses the raw combo, not the magnified score; the same three-digit breakdown and hiding
        // apply.
        int comboScoreInt = _ComboScore;

        Number.Combo_Unit.sprite = Number.NumberImageArray[comboScoreInt % 10];
        Number.Combo_Ten.sprite = Number.NumberImageArray[comboScoreInt % 100 / 10];
        Number.Combo_Hundred.sprite = Number.NumberImageArray[comboScoreInt % 1000 / 100];

        if (comboScoreInt < 10)
        {
            Number.Combo_Ten.gameObject.SetActive(false);
            Number.Combo_Hundred.gameObject.SetActive(false);
        }
        else if (comboScoreInt < 100)
        {
            Number.Combo_Hundred.gameObject.SetActive(false);
        }

        // A combo of zero or below hides the whole combo display.
        if(comboScoreInt <= 0) Main.ComboScoreObj.SetActive(false);
    }

    private IEnumerator CreateIngredient(){
        // Reset to the default delay on each run; OnPointerDown drops it to zero, which shortens
        // every wait after the press.
        Main.showIngredientSpeed = 0.2f;
        AdjustScrollPanel tempAdjustScrollPanel = Main.IngredientPanel.GetComponent<AdjustScrollPanel>();
        foreach (string item in ScorePanelIngredientList){
            GameObject itemObj = Instantiate(IngredientPrefab, new Vector2(0, 0), Quaternion.identity);
            itemObj.transform.SetParent(Main.IngredientPanel.transform, false);

            IngredientItem ingredientItem = itemObj.GetComponent<IngredientItem>();
            ingredientItem.SetIngredientItemStatus(item);

            // Every icon subscribes, so SendBonusEvent reaches all spawned ingredients at once.
            OnBonusEvent += ingredientItem.conroller_OnBonusEvent;

            //------------------

            if (!rewardIngredientObjDictionary.ContainsKey(item))
                rewardIngredientObjDictionary.Add(item, new List<GameObject>() { itemObj });
            else
                rewardIngredientObjDictionary[item].Add(itemObj);
            //------------------

            yield return new WaitForSeconds(Main.showIngredientSpeed);

        }

        // Runs only after every icon exists, so sorting and panel height take in the full set.
        SortIngredientOrder();
        tempAdjustScrollPanel.SetPanelHeight();

        // The bonus animation plays only when the bonus was drawn and at least one icon was
        // spawned.
        if (isBonus && ScorePanelIngredientList.Count > 0){
            BonusBgObj.SetActive(true);
            StartCoroutine(SendBonusEvent());
        }
    }

    /// <summary>
    /// Moving each object to sibling index 0 in dictionary order groups same-ID icons together, and
    /// later groups end up first. Groups A:[a1, a2] and B:[b1] end up as b1, a2, a1.
    /// </summary>
    private void SortIngredientOrder(){
        foreach (KeyValuePair<string, List<GameObject>> item in rewardIngredientObjDictionary){
            foreach (GameObject obj in item.Value){
                obj.transform.SetSiblingIndex(0);
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData) {
        Main.showIngredientSpeed = 0.0f;
    }

    private IEnumerator SendBonusEvent(){

        BonusGiftObj.GetComponent<EasingFunc>().Init(new Vector3(0, 0, 90), 2, EasingOption.Bounce);
        BonusGiftObj.GetComponent<EasingFunc>().DoUpAction();

        // Waits for the gift animation before hiding it and its background and sending the event.
        yield return new WaitForSeconds(2.5f);
        BonusGiftObj.SetActive(false);
        BonusBgObj.SetActive(false);

        //金卡顯示後，會順便傳事件給獲得食材所包含的物件
        BonusParams bonus = new BonusParams();
        bonus.IngredientMultiple = ingredientMultiple;
        // Passes the multiplier so each icon can show the bonus amount.
        OnBonusEvent?.Invoke(this,bonus);
    }

    #endregion

    #region 內部型別

    [System.Serializable]
    public struct MainComponent
    {
        /// <summary>
        /// The setter only turns on stars 0 through value − 1, so StarLVImageArray needs at least
        /// as many images as the highest level.
        /// </summary>
        public ObscuredInt StageLV
        {
            get { return stageLV; }
            set
            {
                stageLV = value;
                for (var i = 0; i < stageLV; i++)
                {
                    StarLVImageArray[i].gameObject.SetActive(true);
                }
            }
        }

        public Image AssistantImage;

        public List<CommentsSprtie> CommentsSpriteList;
        public TextMeshProUGUI StageLVText;
        public TextMeshProUGUI CommentsText;
        public TextMeshProUGUI ScoreText;
        public GameObject IngredientPanel;
        public TextMeshProUGUI IngredientAmountText;
        public TextMeshProUGUI BonusText;
        public TextMeshProUGUI MoneyText;
        public Image[] StarLVImageArray;

        public GameObject ComboScoreObj;

        public MiniGameCategory MiniGameCategory;
        ObscuredInt stageLV;
        public string CommentsStr;
        public ObscuredInt IngredientAmount;
        public ObscuredInt Bonus;
        public ObscuredInt Money;
        public ObscuredFloat ComboMagnification;
        public ObscuredInt ComboMultiple;

        /// <summary>
        /// Delay in seconds between icon spawns, read at each wait in CreateIngredient.
        /// </summary>
        public float showIngredientSpeed;
    }

    [System.Serializable]
    public class PlayerScoreDataModel{
        /// <summary>
        /// Filled from the statics in Awake; FinalScore is scaled by the combo magnification in
        /// Start.
        /// </summary>
        public ObscuredInt FinalScore;
        public ObscuredInt ComboScore;
    }

    [System.Serializable]
    public struct CommentsSprtie{
        public List<Sprite> SpriteList;
    }

    [System.Serializable]
    public struct NumberComponent{
        /// <summary>
        /// Indexed by a single digit, so the array is expected to hold ten sprites, for 0 through
        /// 9.
        /// </summary>
        public Sprite[] NumberImageArray;
        public Image Score_Thousand;
        public Image Score_Hundred;
        public Image Score_Ten;
        public Image Score_Unit;

        public Image Combo_Hundred;
        public Image Combo_Ten;
        public Image Combo_Unit;
    }
    #endregion
}
