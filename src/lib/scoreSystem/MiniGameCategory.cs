/// <summary>
/// 小遊戲類別（名稱會以 MiniGameID 傳給伺服器，也是 MiniGame.json 的鍵）
/// </summary>
public enum MiniGameCategory
{
    FishingGame,
    FrisbeeGame,
    HuntingGame,
    PinBallGame
}
