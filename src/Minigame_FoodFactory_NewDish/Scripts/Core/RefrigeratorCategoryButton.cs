/*
 * Stores the country and type indices for a refrigerator category button, with no behavior.
 */
using UnityEngine;

public class RefrigeratorCategoryButton : MonoBehaviour
{
    public int CountryIndex;
    public int TypeIndex;
}
