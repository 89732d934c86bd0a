namespace Assets.Resource.Cooking
{
    /// <summary>
    /// 客人的類型 (RoleWalk/RoleAction.roleType); the game uses no value of it
    /// </summary>
    public enum RoleType
    {
    }
}
