/// <summary>
/// 助理手上拿的東西
/// </summary>
public enum AssistantItem
{
    None,
    Water,
    VIP,
    WorningBoard,
    Mob
}
