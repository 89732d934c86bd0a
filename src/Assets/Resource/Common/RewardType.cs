namespace Assets.Resource.UserInfo
{
    /// <summary>
    /// 獎勵的種類
    /// </summary>
    public enum RewardType
    {
        DailyPrize
    }
}
