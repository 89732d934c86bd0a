/// <summary>
/// 地板樣式: normal, or black after the tank's explosion
/// </summary>
public enum Floor_Type
{
    /// <summary>
    /// Normal is 0, so an unset floor is the normal floor.
    /// </summary>
    Normal,
    Black
}
