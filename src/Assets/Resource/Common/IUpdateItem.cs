namespace Assets.Resource.Common
{
    /// <summary>
    /// InfiniteScroll 的項目: 捲動到第 count 筆資料時更新內容
    /// </summary>
    public interface IUpdateItem
    {
        void UpdateItem(int count);
    }
}
