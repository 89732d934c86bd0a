// The pinball stages; each name is a prefab under Resources/MiniGame/PinBallGame/StagePanel/.
public enum PinBallPanelCategory
{
    PinBallPanel_TypeFour,
    PinBallPanel_TypeFive,
    PinBallPanel_TypeSix
}
