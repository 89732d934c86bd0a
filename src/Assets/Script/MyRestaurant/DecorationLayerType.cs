/// <summary>
/// 裝飾品的圖層: Front在餐廳前面, Back在餐廳後面
/// </summary>
public enum DecorationLayerType
{
    Front,
    Back
}
