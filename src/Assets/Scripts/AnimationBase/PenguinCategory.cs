// The penguins of the pinball game; each name is a prefab under Resources/MiniGame/PinBallGame/Role/.
public enum PenguinCategory
{
    Baby_Pygoscelis_adeliae,
    Aptenodytes_patagonicus,
    Eudyptes_chrysolophus,
    Pygoscelis_adeliae,
    Pygoscelis_antarcticus,
    Pygoscelis_papua
}
