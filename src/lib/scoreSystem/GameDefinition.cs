// Definitions shared by the mini games; MiniGameScoreController imports it with `using static`.
public static class GameDefinition
{
}
