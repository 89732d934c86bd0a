namespace Assets.Resource.Parameter
{
    /// <summary>
    /// 關卡按鈕的造型: 五組樣式(伺服器 Stage.Type 與本地 AutoStyle 的 0~4), 以及上鎖
    /// </summary>
    public enum Level_Type
    {
        樣式1 = 0,
        樣式2 = 1,
        樣式3 = 2,
        樣式4 = 3,
        樣式5 = 4,
        上鎖 = 5
    }
}
