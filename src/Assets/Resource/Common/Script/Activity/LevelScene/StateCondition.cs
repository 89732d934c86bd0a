using System;

/// <summary>
/// 關卡的過關條件 (only held by CookingScoreManager; nothing reads it)
/// </summary>
[Serializable]
public class StateCondition
{
}
