// One ingredient of a recipe: how many the recipe needs and how many the player has.
public class IngredientInfo
{
    public string ID;
    public string Name;
    public int Need;
    public int Have;
}
