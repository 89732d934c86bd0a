/*
 * Holds one public integer, CountryIndex, which defaults to zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountryCategoryButton : MonoBehaviour
{
    public int CountryIndex = 0;
}
