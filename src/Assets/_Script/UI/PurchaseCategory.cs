/// <summary>
/// 購買面板的種類; 數值是 PurchaseController.Main.MainObjArray 的索引
/// </summary>
public enum PurchaseCategory
{
    VIPMeal = 0,
    Tea = 1
}
