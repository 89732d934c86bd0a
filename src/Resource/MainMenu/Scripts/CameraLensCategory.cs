/// <summary>
/// 熱氣球的鏡頭距離: 特寫(紅利)、中景、遠景
/// </summary>
public enum CameraLensCategory
{
    CloseUp = 0,
    MediumShot = 1,
    LongShot = 2
}
