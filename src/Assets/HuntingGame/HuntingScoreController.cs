/*
 * Builds the score board in the score scene from the hunted-animal counts kept in
 * AnimalSpawnController. Start first counts how many animal types have a non-zero count, then
 * fills three position arrays of that size from the children of the LogoPosition, TensNumPosition
 * and UnitsNumPosition scene objects, and finally places a logo and two digit sprites for each
 * hunted type. The count must come before the arrays, and the arrays before the sprites. Types
 * hunted zero times take no slot, so the slots are filled in _totalAnimalType order with no gaps.
 */
using System.Collections.Generic;
using UnityEngine;

public class HuntingScoreController : MonoBehaviour
{
    public Transform scoreBoard;
    /// <summary>
    /// Adds up across calls and is never reset; Start calls HowManyAnimalTypes once.
    /// </summary>
    int indexOfAnimalTypes = 0;
    string numberIconPath = "MiniGame/Hunting/Hunting_Score/Number/Prefab/";
    string animalIconPath = "MiniGame/Hunting/Hunting_Score/AnimalLogo/Prefabs/";


    public Dictionary<string, int> TotalHuntingResault = new Dictionary<string, int>();

    public Vector3[] animalLogoPositions;
    public Vector3[] tensNumberPositions;
    public Vector3[] unitsNumberPosition;

    private void Start()
    {
        scoreBoard = GameObject.Find("Score_Board").transform;
        HowManyAnimalTypes();
        InitUnitsNumPositions();
        InitTensNumPositions();
        InitAnimalLogosPositions();
        ShowHuntedAnimals();
    }

    public void HowManyAnimalTypes(){
        foreach (string templeteAnimal in AnimalSpawnController._totalAnimalType)
        {
            // The indexer throws if a type in _totalAnimalType has no entry in the dictionary.
            if (AnimalSpawnController._HuntedAnimalsDictionary[templeteAnimal] != 0)
            {
                indexOfAnimalTypes += 1;
            }
        }
        Debug.Log("動物有"+ indexOfAnimalTypes+"種");
    }

    public void InitAnimalLogosPositions()
    {
        animalLogoPositions = new Vector3[indexOfAnimalTypes];
        int indexOfAnimals = 0;
        for (int index = 0; index < indexOfAnimalTypes; index ++)
        {
            // Takes the i-th child of LogoPosition; it needs at least as many children as there
            // are hunted types, or GetChild throws.
            animalLogoPositions[indexOfAnimals] = GameObject.Find("LogoPosition").transform.GetChild(indexOfAnimals).position;
            indexOfAnimals += 1;
        }
    }

    public void InitTensNumPositions()
    {
        tensNumberPositions = new Vector3[indexOfAnimalTypes];
        int indexOfAnimals = 0;
        for (int index = 0; index < indexOfAnimalTypes; index++)
        {
            // Same slot scheme as the logos, using TensNumPosition's children.
            tensNumberPositions[indexOfAnimals] = GameObject.Find("TensNumPosition").transform.GetChild(indexOfAnimals).position;
            indexOfAnimals += 1;
        }
    }

    public void InitUnitsNumPositions()
    {
        unitsNumberPosition = new Vector3[indexOfAnimalTypes];
        int indexOfAnimals = 0;
        for (int index = 0; index < indexOfAnimalTypes; index++)
        {
            // Same slot scheme as the logos, using UnitsNumPosition's children.
            unitsNumberPosition[indexOfAnimals] = GameObject.Find("UnitsNumPosition").transform.GetChild(indexOfAnimals).position;
            indexOfAnimals += 1;
        }
    }

    public void ShowHuntedAnimals()
    {
        int indexOfPositions = 0;
        foreach (string templeteAnimal in AnimalSpawnController._totalAnimalType)
        {
            int numberOfAnimal = AnimalSpawnController._HuntedAnimalsDictionary[templeteAnimal];
            if (numberOfAnimal != 0)
            {
                // Splits the count into prefab names: 27 gives "num_7" and "num_2", and 5 gives
                // "num_5" and "num_0". A single digit per place holds only for counts from 0 to
                // 99.
                string unitsNumber = "num_" + numberOfAnimal % 10;
                string tensNumber = "num_" + numberOfAnimal / 10;
                Debug.Log(templeteAnimal + "一共捕獲" + numberOfAnimal + "隻");
                GameObject scoreOnesPlacePrefab = Instantiate(Resources.Load(numberIconPath + unitsNumber), unitsNumberPosition[indexOfPositions], Quaternion.identity) as GameObject;
                GameObject scoreTensPlacePrefab = Instantiate(Resources.Load(numberIconPath + tensNumber), tensNumberPositions[indexOfPositions], Quaternion.identity) as GameObject;
                // The logo prefab is named after the animal key with "_Logo" added.
                GameObject scoreAnimalLogotPrefab = Instantiate(Resources.Load(animalIconPath + templeteAnimal + "_Logo"), animalLogoPositions[indexOfPositions], Quaternion.identity) as GameObject;
                // Setting transform.parent keeps each sprite's world position, so the positions
                // taken from the marker children are kept under the board.
                scoreAnimalLogotPrefab.transform.parent = scoreBoard;
                scoreTensPlacePrefab.transform.parent = scoreBoard;
                scoreOnesPlacePrefab.transform.parent = scoreBoard;
                // Moves forward only for hunted types, the same rule HowManyAnimalTypes used to
                // size the arrays.
                indexOfPositions += 1;
            }
        }
    }
}
