using System;

/// <summary>
/// 金額參數: money earned (a bill, a tip, a card)
/// </summary>
[Serializable]
public class Money_Info : EventArgs
{
    /// <summary>
    /// A property, so Unity's serializer skips it despite [Serializable].
    /// </summary>
    public float Money { get; set; }
}
