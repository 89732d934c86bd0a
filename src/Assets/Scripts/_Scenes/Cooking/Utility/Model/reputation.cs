/// <summary>
/// 聲望獎勵的等級 (Reputation.Level); the game uses no value of it
/// </summary>
public enum reputation
{
}
