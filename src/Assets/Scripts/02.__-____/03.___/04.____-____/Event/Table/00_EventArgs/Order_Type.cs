/// <summary>
/// 點餐(助手任務)類型
/// </summary>
public enum Order_Type
{
    INSIDE,
    EXIT,
    Water,
    Picky,
    Mob,
    VIPOrder,
    MoneyBack
}
