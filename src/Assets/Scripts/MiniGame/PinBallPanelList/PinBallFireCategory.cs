// The kinds of ball a penguin drops in the pinball game.
public enum PinBallFireCategory
{
    GeneralBall,
    SuperBall,
    FunctionBall
}
