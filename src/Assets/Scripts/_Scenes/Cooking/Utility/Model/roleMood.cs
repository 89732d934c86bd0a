namespace Assets.Resource.Cooking
{
    /// <summary>
    /// 客人的心情 (RoleMood.Mood); the game uses no value of it
    /// </summary>
    public enum roleMood
    {
    }
}
