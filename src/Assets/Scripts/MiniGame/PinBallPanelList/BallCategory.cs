/// <summary>
/// 彈珠台的球種類（名稱即 Resources 路徑中的名稱）
/// </summary>
public enum BallCategory
{
    Default,
    BallRed,
    BallOrange,
    BallYellow,
    BallGreen,
    BallPupple,
    BallWhite,
    /// <summary>
    /// Each Super value sits six after its plain colour; for example, BallRed is 1 and BallRedSuper
    /// is 7.
    /// </summary>
    BallRedSuper,
    BallOrangeSuper,
    BallYellowSuper,
    BallGreenSuper,
    BallPuppleSuper,
    BallWhiteSuper,
    BallTime30s,
    BallSlowDown,
    BallLargeShoppingCart,
    BallActivity
}
