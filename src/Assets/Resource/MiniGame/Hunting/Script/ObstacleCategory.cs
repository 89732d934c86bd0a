// The hunting obstacles; each name is a prefab under Resources/MiniGame/Hunting/Obstacle/
// (obstacle_Type01 is the pond, the others are trees).
public enum ObstacleCategory
{
    obstacle_Type01,
    obstacle_Type02,
    obstacle_Type03,
    obstacle_Type04
}
