/// <summary>
/// 活動項目的類型(對應 ActionControl 的各組資料)
/// </summary>
public enum Action_Type
{
    /// <summary>
    /// Numbering differs from ActionManager_Type: CheckList is 3 here but 1 there.
    /// </summary>
    Daily,
    Bounslog,
    Points,
    CheckList,
    Lottery,
    AddVaule,
    AddVauleLog,
    SingleAddVaule,
    VIPcard,
    HappyHour,
    FriendQuest
}
