/// <summary>
/// 餐廳物件的狀態: Show展示, Decorate裝潢, Layout朋友餐廳的版面
/// </summary>
public enum RestaurantState
{
    Show,
    Decorate,
    Layout
}
