/*
 * Keeps the listed sprite renderers drawn as a fixed stack. Setting BaseLayer gives them
 * consecutive sorting orders, so 10 with three renderers gives 10, 11 and 12.
 */
using UnityEngine;

// 改用SpriteRender 所以改用Layer控制層數
public class SpriteControl : MonoBehaviour
{
    [Header("元件區域")]
    [Tooltip("圖層由小到大如同UGUI的習慣")]
    public SpriteRenderer[] Body;
    public Animator AnimCtrl;
    [Header("數值設定")]
    public int _BaseLayer;

    public int BaseLayer
    {
        get { return _BaseLayer; }
        set
        {
            _BaseLayer = value;
            int temp = value;
            foreach (SpriteRenderer Child in Body)
            {
                Child.sortingOrder = temp;
                temp += 1;
            }
        }
    }
}
