/*
 * Spaces the active children of this object evenly along the line between two local positions, in
 * edit mode as well as play mode.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]     //-- 這個是一定要放在First的
public class SpriteLayoutTools : MonoBehaviour
{
    public Vector3 SidePos_Left;
    public Vector3 SidePos_Right;
    private int Count_All;
    public int Count_Active;
    public List<Transform> ChildObj;

    /// <summary>
    /// Example: 3 active children from (0,0,0) to (4,0,0) give a gap of 2 and positions 0, 2 and 4.
    /// A single child sits on the left point, and with none nothing moves.
    /// </summary>
    public void Inti_AutoLayout()
    {
        ChildCountActive();
        Vector3 Gap = SidePos_Right - SidePos_Left;
        if (Count_Active > 1)
            Gap = Gap / (Count_Active - 1);
        for (int i = 0; i < Count_Active; i++)
        {
            ChildObj[i].transform.localPosition = SidePos_Left + (Gap * i);
        }
    }

    public void ChildCountActive()
    {
        Count_All = transform.childCount;
        ChildObj = new List<Transform>();
        for (int i = 0; i < Count_All; i++)
        {
            if (transform.GetChild(i).gameObject.activeSelf)
            {
                ChildObj.Add(transform.GetChild(i));
            }
        }
        Count_Active = ChildObj.Count;
    }
}
