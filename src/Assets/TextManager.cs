/*
 * Fills text across the scene. At start it sets every TextMeshProUGUI whose GameObject name is a
 * key in the game text table. The instance is assigned in Awake, or found on first use otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using TMPro;

public class TextManager : MonoBehaviour
{
    public static TextManager _instance;
    public List<TextMeshProUGUI> TextList = new List<TextMeshProUGUI>();

    public static TextManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<TextManager>();
            }
            return _instance;
        }

        set
        {
            _instance = value;
        }
    }

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        InitText();
    }

    public void InitText()
    {
        // FindObjectsOfType skips inactive objects, so a text that is disabled at this moment
        // keeps its content until InitText runs again.
        TextMeshProUGUI[] temp = FindObjectsOfType<TextMeshProUGUI>();
        foreach (var item in temp)
        {
            string Temp = item.gameObject.name;
            if (GameData.GameTextList.ContainsKey(Temp))
            {
                item.text = GameData.GameTextList[Temp].Text;
            }
        }
    }
}
