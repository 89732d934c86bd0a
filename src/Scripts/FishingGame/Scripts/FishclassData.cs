/*
 * Settings for one kind of fish. Fish.Init reads StayTime, EscapeProbability, MoveSpeed,
 * FishCategory and Score. A lower EscapeProbability means a hooked fish escapes more often.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Stores.CommonData;
using TMPro;

public class FishclassData
{
    public int ID { get; set; }
    public string FishNameENG { get; set; }
    public float CreateProbability { get; set; }
    public int EscapeProbability { get; set; }
    public int StayTime { get; set; }
    public int MeatType { get; set; }
    public float MoveSpeed { get; set; }
    public FishCategory FishCategory { get; set; }
    public int Score { get; set; }
    public float CreateProbabilityPercent { get; set; }
}
