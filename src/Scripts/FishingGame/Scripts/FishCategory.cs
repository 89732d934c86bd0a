namespace Stores.CommonData
{
    // The kinds of fish; each name is the fish prefab's name (Resources/MiniGame/FishingGame/Fish/<name>),
    // which Fish parses back from its "(Clone)" object name.
    public enum FishCategory
    {
        /// <summary>
        /// A member name must match its prefab name, so renaming one means renaming the other.
        /// </summary>
        Sardine,
        Salmon,
        Tuna,
        Octopus
    }
}
