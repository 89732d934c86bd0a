namespace Assets.Resource.UI
{
    /// <summary>
    /// 面板種類: Sell為販賣用, Bag為已擁有, Current為當前安裝項
    /// </summary>
    public enum PanelItemType
    {
        Sell,
        Bag,
        Current
    }
}
