/// <summary>
/// 餐廳內部的資料: 椅子數量與種類、地板、收銀台、存錢上限
/// </summary>
public class InnerRestaurant
{
    /// <summary>
    /// Plain fields with no checks; any int or string value is stored as given.
    /// </summary>
    public int ChairCount;
    public string ChairType;
    public string FloorType;
    public string CashierType;
    public int MoneyLimit;
}
