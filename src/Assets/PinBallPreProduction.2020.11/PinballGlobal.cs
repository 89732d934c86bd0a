/*
 * Tag names for balls and penguins, plus two mutable static vertical positions.
 */
namespace Assets.Scripts.PinBall
{
    public static class PinballGlobal
    {
        public const string PenguinTagName = "Penguin";
        public const string BallTagName = "Ball";
        public static float FireBallDeadLineToTop = 3.8f;
        public static float PenguinStratYPosition = 4.76f;
    }
}
