/// <summary>
/// Groups two settable integer values, Level and Speed, in one value type.
/// </summary>
public struct Assistant_Status
{
    public int Level { get; set; }
    public int Speed { get; set; }
}
