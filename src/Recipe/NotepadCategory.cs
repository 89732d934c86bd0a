// What a recipe notepad chooses recipes for: the mini games or the player's restaurant.
public enum NotepadCategory
{
    /// <summary>
    /// MiniGameRecipe is 0, so an unset category means the mini games.
    /// </summary>
    MiniGameRecipe,
    MyRestaurantRecipe
}
