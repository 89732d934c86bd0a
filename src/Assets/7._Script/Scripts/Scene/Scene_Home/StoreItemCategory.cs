// The store's item kinds; the number is the index of the store's panels and of StoreItem's type sprites.
public enum StoreItemCategory
{
    Recipe = 0,
    Kitchenware = 1,
    Decoration = 2,
    Card = 3,
    VIPMeals = 4
}
