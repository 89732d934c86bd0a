using UnityEngine;

/// <summary>
/// 角色 效果
/// </summary>
[System.Serializable]
public class Role_Effect
{
    /// <summary>消防車-效果</summary>
    public SpriteRenderer Effect_SmokeFire;
}
