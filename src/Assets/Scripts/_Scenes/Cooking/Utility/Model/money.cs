/// <summary>
/// 金額獎勵的等級 (Money.Level); the game uses no value of it
/// </summary>
public enum money
{
}
