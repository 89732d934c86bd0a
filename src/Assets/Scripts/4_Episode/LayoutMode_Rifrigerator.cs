// What the fridge shows: the recipes, or the ingredients.
public enum LayoutMode_Rifrigerator
{
    MenuIngredientMode,
    IngredientMode
}
