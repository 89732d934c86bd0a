/*
 * Loads the game's static configuration from JSON text assets into shared lookup tables, and
 * defines the data models those files deserialize into. The GameData static constructor runs every
 * loader once, before the first use of any GameData member. Each loader reads one file from the
 * GameConfig.GameDataResource folder through ResourcesLoadingManager and passes its text to
 * Json.NET. Keyed tables are filled with Dictionary.Add on a field of each record, while list
 * tables are replaced by the deserialized list. Json.NET matches JSON names to each model's public
 * properties and fields; the anti-cheat models route values through public properties over
 * obscured private fields.
 */
using System.Collections.Generic;
using System;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The region codes are const, so they can serve as switch case labels; the three resource paths
/// are static readonly fields.
/// </summary>
public static class GameConfig
{
    public static readonly string FoodResource = "cooking/food";
    public static readonly string GameDataResource = "gamedata";
    public static readonly string FoofSpriteResource = "foodsprite";
    public const string RegionID_TW = "TW";
    public const string RegionID_UK = "UK";
    public const string RegionID_JP = "JP";
    public const string RegionID_IT = "IT";
    public const string RegionID_US = "US";
}

public class GameData
{
    /// <summary>
    /// 關卡設定
    /// </summary>
    public static Dictionary<int, Stage> StagesDictionary = new Dictionary<int, Stage>();

    /// <summary>
    /// 奇聞軼事事件
    /// </summary>
    public static Dictionary<int, EventKuso> KusoDictionary = new Dictionary<int, EventKuso>();

    /// <summary>
    /// 遊戲內文字
    /// </summary>
    public static Dictionary<string, GameText> GameTextList = new Dictionary<string, GameText>();

    /// <summary>
    /// 食材Dictionary
    /// </summary>
    public static Dictionary<string, Ingredient> IngredientDictionary = new Dictionary<string, Ingredient>();

    /// <summary>
    /// 成品Dictionary
    /// </summary>
    public static Dictionary<string, MenuIngredient> MenuIngredientDictionary = new Dictionary<string, MenuIngredient>();

    /// <summary>
    /// 成就條件設定
    /// </summary>
    public static List<AchievementCond> AchievementCondList = new List<AchievementCond>();

    /// <summary>
    /// 地標資訊
    /// </summary>
    public static Dictionary<int, LandMarkDataList> LandMarkDictionary = new Dictionary<int, LandMarkDataList>();


    /// <summary>
    /// 小遊戲設定檔
    /// </summary>
    public static Dictionary<MiniGameCategory, MiniGameDataModel> MiniGameDictionary = new Dictionary<MiniGameCategory, MiniGameDataModel>();

    /// <summary>
    /// 行李箱卡片
    /// </summary>
    public static List<EffectCard> EffectCardList = new List<EffectCard>();

    /// <summary>
    /// 資料路徑
    /// </summary>
    private static string DataPath = Application.persistentDataPath + "/GameData/";

    /// <summary>
    /// 目前關卡
    /// </summary>
    public static int NowStage { get; set; }

    /// <summary>
    /// 奇聞軼事事件List
    /// </summary>
    public static List<EventKuso> KusoEventList = new List<EventKuso>();

    /// <summary>
    /// Static field initializers run before this body, so every table already exists when the
    /// loaders add to it. If any file fails to load or parse, the exception surfaces as a
    /// TypeInitializationException, and every later access to GameData throws again.
    /// </summary>
    static GameData()
    {
        // Each loader reads its own file and touches no other loader's table, so this order only
        // decides which failure is reported first.
        InitStagesDictionary();
        InitMenuIngredient();
        InitIngredient();
        InitKusoList();
        InitLandMarkDictionary();
        InitMiniGameDictionary();
        InitGameTextList();
        InitAchievementCond();
        InitEffectCardList();

        // NowStage is set after the tables load and does not depend on which LV keys Stage.json
        // contains.
        NowStage = 1;
    }

    private static void InitStagesDictionary()
    {
        TextAsset ta = ResourcesLoadingManager.Instance().LoadingDynaGameObject<TextAsset>(GameConfig.GameDataResource,"Stage.json");

        List<Stage> stageList = new List<Stage>();
        stageList = JsonConvert.DeserializeObject<List<Stage>>(ta.text);

        foreach (var item in stageList)
        {
            // Stages are keyed by LV; Dictionary.Add throws ArgumentException if two records share
            // an LV, which aborts the whole static constructor.
            StagesDictionary.Add(item.LV, item);
        }
    }

    private static void InitAchievementCond()
    {
        TextAsset ta = ResourcesLoadingManager.Instance().LoadingDynaGameObject<TextAsset>(GameConfig.GameDataResource, "AchievementCond.json");

        // The list is replaced rather than appended to, so entries keep the order of
        // AchievementCond.json and duplicate IDs are kept.
        AchievementCondList = JsonConvert.DeserializeObject<List<AchievementCond>>(ta.text);
    }

    private static void InitEffectCardList()
    {
        TextAsset ta = ResourcesLoadingManager.Instance().LoadingDynaGameObject<TextAsset>(GameConfig.GameDataResource, "EffectCard.json");

        // Replaced in the same way as AchievementCondList, so entries keep file order.
        EffectCardList = JsonConvert.DeserializeObject<List<EffectCard>>(ta.text);
    }

    private static void InitMenuIngredient()
    {
        TextAsset ta = ResourcesLoadingManager.Instance().LoadingDynaGameObject<TextAsset>(GameConfig.GameDataResource, "MenuIngredient.json");

        List<MenuIngredient> menuIngredientList = new List<MenuIngredient>();
        menuIngredientList = JsonConvert.DeserializeObject<List<MenuIngredient>>(ta.text);

        foreach (var item in menuIngredientList)
        {
            // Keyed by FoodMenuItemID, a string property that StageFoodMenuItem also carries; a
            // duplicate ID throws.
            MenuIngredientDictionary.Add(item.FoodMenuItemID, item);
        }
    }

    private static void InitIngredient()
    {
        TextAsset ta = ResourcesLoadingManager.Instance().LoadingDynaGameObject<TextAsset>(GameConfig.GameDataResource, "Ingredient.json");

        List<Ingredient> IngredientList = new List<Ingredient>();
        IngredientList = JsonConvert.DeserializeObject<List<Ingredient>>(ta.text);

        foreach (var item in IngredientList)
        {
            // Keyed by IngredientID. The Ingredient objects nested inside each MenuIngredient come
            // from a different file and are separate instances from these.
            IngredientDictionary.Add(item.IngredientID, item);
        }
    }

    private static void InitKusoList()
    {
        TextAsset ta = ResourcesLoadingManager.Instance().LoadingDynaGameObject<TextAsset>(GameConfig.GameDataResource, "KusoEventSet.json");

        List<EventKuso> eventKusoList = JsonConvert.DeserializeObject<List<EventKuso>>(ta.text);

        foreach (var item in eventKusoList)
        {
            // Each event goes into both the ordered KusoEventList and KusoDictionary, so both
            // tables hold the same instances.
            KusoEventList.Add(item);
            // KusoEventID is nullable, and .Value throws InvalidOperationException for a record
            // that has no ID.
            KusoDictionary.Add(item.KusoEventID.Value,item);
        }
    }

    private static void InitGameTextList()
    {
        TextAsset ta = ResourcesLoadingManager.Instance().LoadingDynaGameObject<TextAsset>(GameConfig.GameDataResource, "GameText.json");

        List<GameText> gameTextList = new List<GameText>();
        gameTextList = JsonConvert.DeserializeObject<List<GameText>>(ta.text);

        foreach (var item in gameTextList)
        {
            // Text entries are keyed by their string ID; a repeated ID throws.
            GameTextList.Add(item.ID,item);
        }
    }


    /// <summary>
    /// 地標資訊
    /// </summary>
    private static void InitLandMarkDictionary()
    {
        TextAsset ta = ResourcesLoadingManager.Instance().LoadingDynaGameObject<TextAsset>(GameConfig.GameDataResource, "LandMark.json");

        List<LandMarkDataList> LandMarkDataList = JsonConvert.DeserializeObject<List<LandMarkDataList>>(ta.text);

        foreach (var item in LandMarkDataList)
        {
            // Landmarks are keyed by LV, the same int key type that StagesDictionary uses.
            LandMarkDictionary.Add(item.LV, item);
        }
    }


    private static void InitMiniGameDictionary()
    {
        TextAsset ta = ResourcesLoadingManager.Instance().LoadingDynaGameObject<TextAsset>(GameConfig.GameDataResource, "MiniGame.json");

        List<MiniGameDataModel> MiniGameDataList = JsonConvert.DeserializeObject<List<MiniGameDataModel>>(ta.text);

        foreach (var item in MiniGameDataList)
        {
            // Keyed by the enum value. Json.NET accepts either the enum's number or its name in
            // the JSON, and two records with the same category throw.
            MiniGameDictionary.Add(item.MiniGameCategory, item);
        }
    }

}

public class GameDataModel
{

}

public class GameText
{
    public string ID { get; set; }

    public string Text { get; set; }
}

public class AchievementCond
{
    public string ID { get; set; }

    public int ServerID { get; set; }

    public string CondName { get; set; }

    public int CondNum { get; set; }

}

public class Stage
{
    public int LV { get; set; }

    /// <summary>
    /// These nullable ints stay null when the JSON omits them or gives null, so callers can tell a
    /// missing value from 0.
    /// </summary>
    public int? AssholeOdds { get; set; }

    public int? KusoEventOdds { get; set; }

    public int? KusoEventID { get; set; }

    public int? KusoMin { get; set; }

    public int? KusoMax { get; set; }

    public int StageLV { get; set; }

    public int PersonCount { get; set; }

    public int AdvancedMoney { get; set; }

    public int Time { get; set; }

    public string Area { get; set; }

    /// <summary>
    /// Pass and Open are false when absent from the JSON.
    /// </summary>
    public bool Pass { get; set; }

    public int Type { get; set; }

    public int SpecialType { get; set; }

    public int Star { get; set; }

    public float PositionX { get; set; }

    public float PositionY { get; set; }

    public bool Open { get; set; }

    public List<StageFoodMenuItem> StageFoodMenuItemList { get; set; }

    public List<StageAssholeItem> StageAssholeItemList { get; set; }
}

public class StageFoodMenuItem
{
    public string FoodMenuItemID { get; set; }

    public int? Price { get; set; }

    public int? Count { get; set; }

    public string Name { get; set; }

    public string Rank { get; set; }
}

public class StageAssholeItem
{
    public string AssholeID { get; set; }

    public int AssholeNum { get; set; }
}

/// <summary>
/// Uses public fields instead of properties; Json.NET maps them the same way.
/// </summary>
public class EventKuso
{
    public int? KusoEventID;
    public string KusoEventName1;
    public string KusoEventName2;
}

public class EffectCard
{
    public string CardID { get; set; }
    public string CardName { get; set; }
    public Sprite CardSprite { get; set; }
    public int CardPrice { get; set; }

    /// <summary>
    /// 數量
    /// </summary>
    public int Count { get; set; }

    /// <summary>
    /// MemberwiseClone makes a shallow copy: Count and CardPrice are copied by value, but the clone
    /// shares the same CardSprite reference. The result is typed as object, so callers must cast it
    /// back to EffectCard.
    /// </summary>
    public object Clone()
    {
        return this.MemberwiseClone();
    }
}



[Serializable]
public class MenuIngredient
{
    /// <summary>
    /// 料理ID
    /// </summary>
    public string FoodMenuItemID { get; set; }

    /// <summary>
    /// 圖片路徑
    /// </summary>
    public string SpritePath { get; set; }

    /// <summary>
    /// 料理名稱
    /// </summary>
    public string FoodMenuItemName { get; set; }

    /// <summary>
    /// 國家
    /// </summary>
    public string CountryID { get; set; }

    /// <summary>
    /// 料理介紹
    /// </summary>
    public string Content { get; set; }

    /// <summary>
    /// 經驗值
    /// </summary>
    public int? EXP { get; set; }
    public int? EXP2 { get; set; }
    public int? EXP3 { get; set; }
    public int? EXP4 { get; set; }

    /// <summary>
    /// 食材清單
    /// </summary>
    public List<Ingredient> IngredientList { get; set; }

    /// <summary>
    /// 需要廚具類型列表
    /// </summary>
    public List<KitchenwareType> KitchenwareTypeList { get; set; }
}

[Serializable]
public class Ingredient
{
    public string IngredientID { get; set; }

    public string SpritePath { get; set; }

    public string IngredientName { get; set; }

    public string Classify { get; set; }

    public int Count { get; set; }
}

[Serializable]
public class KitchenwareType
{
    public string Type;
}

/// <summary>
/// 地標資訊
/// </summary>
public class LandMarkDataList
{
    public int LV { get; set; }

    public string Name { get; set; }

    public string Content { get; set; }
}


[Serializable]
public class MiniGameDataModel
{
    /// <summary>
    /// 小遊戲類別
    /// </summary>
    public MiniGameCategory MiniGameCategory;

    /// <summary>
    /// v0.表演分數上限
    /// v1.每等分數
    /// v2.培養上限
    /// v3.解鎖等級
    /// </summary>
    public List<LVDataModel> StageScoreLVList;

    /// <summary>
    /// v0.總combo數
    /// v1.每等總combo
    /// v2.培養上限
    /// v3.解鎖等級
    /// </summary>
    public List<LVDataModel> StageComoboScoreLVList;

    /// <summary>
    /// v0.Combo基礎獎勵倍數
    /// v1.每等倍數
    /// v2.培養上限
    /// v3.解鎖等級
    /// </summary>
    public List<LVDataModel> ComoboScoreMagnificationLVList;

    /// <summary>
    /// v0.Combo倍數
    /// v1.每等倍數
    /// v2.培養上限
    /// v3.解鎖等級
    /// </summary>
    public List<LVDataModel> ComoboScoreMultipleLVList;

    /// <summary>
    /// 獎勵設定表
    /// </summary>
    public List<RewardDataModel> RewardDataList;

}

[Serializable]
public class LVDataModel
{
    /// <summary>
    /// Json.NET ignores this private field by default, so a JSON "Value" key reaches it only
    /// through the Value property.
    /// </summary>
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat valueObscured;

    public float Value
    {
        get
        {
            // The Anti-Cheat Toolkit's implicit conversions turn ObscuredFloat into a plain float
            // here and back again in the setter.
            return valueObscured;
        }

        set
        {
            valueObscured = value;
        }
    }

}

[Serializable]
public class RewardDataModel
{
    /// <summary>
    /// 描述
    /// </summary>
    public string Comment;

    /// <summary>
    /// Same pattern as LVDataModel: each private obscured int is filled only through the public int
    /// property beside it.
    /// </summary>
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt ingredientAmount;

    /// <summary>
    /// 食材數量
    /// </summary>
    public int IngredientAmount
    {
        get
        {
            return ingredientAmount;
        }
        set
        {
            ingredientAmount = value;
        }
    }

    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt bonus;

    /// <summary>
    /// 倍率加成
    /// </summary>
    public int Bonus
    {
        get
        {
            return bonus;
        }
        set
        {
            bonus = value;
        }
    }

    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt money;

    /// <summary>
    /// 金錢
    /// </summary>
    public int Money
    {
        get
        {
            return money;
        }
        set
        {
            money = value;
        }
    }
}

[Serializable]
public class StoreDataModel
{
    /// <summary>
    /// 料理ID
    /// </summary>
    public string ItemID;

    /// <summary>
    /// 料理名稱
    /// </summary>
    public string ItemName;
}


/// <summary>
/// The lowercase property names produce lowercase id and name keys when serialized.
/// </summary>
public class FB_Friend
{
    public string id { get; set; }

    public string name { get; set; }
}
