/// <summary>
/// 步驟動作的教學種類; the int value is the tutorial's LearnedID on the server
/// (CookingTutorialManager.LearnedTutorialList). Roast is 1: Roast_Action records 1 when its tutorial is shown.
/// </summary>
public enum ActionType_Tutorial
{
    ActionType_Null = 0,
    ActionType_Roast = 1,
    ActionType_Cut = 2,
    ActionType_Fill = 3,
    ActionType_Fry = 4,
    ActionType_Stir = 5,
    ActionType_SqueezeSauce = 6,
    ActionType_SqueezeCircle = 7,
    ActionType_Cream = 8,
    ActionType_Roll = 9,
    ActionType_Liquid = 10,
    ActionType_Shake = 11,
    ActionType_Spread = 12,
    ActionType_ShappingFinger = 13,
    ActionType_Stuff = 14,
    ActionType_Serve = 15
}
