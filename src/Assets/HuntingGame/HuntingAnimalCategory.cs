// The hunted animals; each name is a key of AnimalSpawnController._HuntedAnimalsDictionary
// and the prefix of its PlayerPrefs score key.
public enum HuntingAnimalCategory
{
    Animal_Cattle,
    Animal_Chicken,
    Animal_Pig,
    Animal_Sheep
}
