/*
 * Fills the recipe panel with one row per ingredient. Rows from earlier calls are reused, and new
 * ones are made only when the list is longer.
 */
using System.Collections.Generic;
using UnityEngine;

// The fridge's recipe panel: one IngredientNeedInfo row (have / need) for each ingredient of the recipe.
public class SetPanel_FoodIngredientInfo : MonoBehaviour
{
    [Tooltip("一列食材的預製物 (IngredientNeedInfo)")]
    public GameObject Prefab_IngredientNeedInfo;
    [Tooltip("放置食材列的父物件")]
    public Transform Content;

    private readonly List<IngredientNeedInfo> rows = new List<IngredientNeedInfo>();

    public void SetInfo(List<IngredientInfo> list)
    {
        Transform parent = Content != null ? Content : transform;

        // Rows are never destroyed here, so the pool only grows to the longest list seen.
        while (rows.Count < list.Count)
        {
            GameObject row = Instantiate(Prefab_IngredientNeedInfo);
            row.transform.SetParent(parent, false);
            rows.Add(row.GetComponent<IngredientNeedInfo>());
        }

        for (int i = 0; i < rows.Count; i++)
        {
            bool used = i < list.Count;
            // Extra rows are hidden; for example, five rows with a three-item list leave rows 3
            // and 4 inactive.
            rows[i].gameObject.SetActive(used);
            if (used)
            {
                rows[i].SetInfo(list[i].Name, list[i].ID, list[i].Have, list[i].Need);
            }
        }
    }
}
