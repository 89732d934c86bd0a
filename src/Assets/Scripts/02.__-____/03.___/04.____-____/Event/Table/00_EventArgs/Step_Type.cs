/// <summary>
/// 客人的流程步驟, in the order a customer goes through them ((int) is the assistant's mission priority)
/// </summary>
public enum Step_Type
{
    WaitTime_OutDoor,
    MoveTo_Center,
    MoveTo_Chair,
    Order_Food,
    WaitTime_Order,
    Eating,
    Check,
    EXIT,
    RunAwake
}
