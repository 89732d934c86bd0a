// The kinds of animal in the frisbee game.
public enum Frisbee_Animal_Type
{
    /// <summary>
    /// GOOD is 0, so an unset animal type is GOOD.
    /// </summary>
    GOOD,
    BOSS
}
