// Whether the player owns a store item.
public enum StoreItemStatus
{
    NotOwned,
    CanBeUpgraded,
    AlreadyOwned
}
