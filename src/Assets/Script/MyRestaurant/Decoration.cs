/*
 * Describes a placeable decoration: its ID, the cell type it may be placed on, its serial index
 * and its sprite renderers. SetLayer stacks those renderers into a front or back sorting band.
 */
using System.Collections.Generic;
using UnityEngine;

[SerializeField]
public class Decoration : MonoBehaviour
{
    [Header("裝飾品的ID")]
    public string DecorationID;

    [Header("可放置的格子種類")]
    [Tooltip("必須和該格子種類相同才能夠放置於其上")]
    [SerializeField]
    public int DecorateSetType;
    [Header("流水號")]
    [Tooltip("此流水號來自資料端(DecorationData)，每一個Decoration皆不相同")]
    public int DecorationIndex;

    [Header("此裝飾品所有的Sprite")]
    [Tooltip("越靠近螢幕的放在Index越大的位置")]
    [SerializeField]
    public List<SpriteRenderer> Sprites = new List<SpriteRenderer>();

    /// <summary>
    /// Sorting orders count up from a base: three sprites on Front get 120, 121 and 122, and on
    /// Back 50, 51 and 52. Any other layer value changes nothing.
    /// </summary>
    public void SetLayer(DecorationLayerType layer)
    {
        switch (layer)
        {
            case DecorationLayerType.Front:
                int Layer = 0;
                foreach (SpriteRenderer SR in Sprites)
                {
                    SR.sortingOrder = (120 + Layer);
                    Layer++;
                }
                break;
            case DecorationLayerType.Back:
                int Layer2 = 0;
                foreach (SpriteRenderer SR in Sprites)
                {
                    SR.sortingOrder = (50 + Layer2);
                    Layer2++;
                }
                break;
        }
    }
}
