namespace Assets.Resource.Cooking
{
    /// <summary>
    /// 客人的名稱 (RoleHead.roleName); the game uses no value of it
    /// </summary>
    public enum RoleName
    {
    }
}
