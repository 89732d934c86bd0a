/// <summary>
/// 活動頁面的類型(對應 ActionManager 的各個 Init_ 頁面)
/// </summary>
public enum ActionManager_Type
{
    Lottery,
    CheckList,
    FriendQuest,
    AddVaule,
    AddVauleLog,
    /// <summary>
    /// SingleAddValue here but SingleAddVaule in Action_Type; the two enums are separate types.
    /// </summary>
    SingleAddValue,
    VIPCard,
    BounsPoints
}
