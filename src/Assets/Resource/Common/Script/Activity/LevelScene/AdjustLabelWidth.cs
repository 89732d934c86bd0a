/*
 * Sets the RectTransform width to baseWidth plus widthPerChar per counted character; call
 * SetTextCount before Resize. For example, 3 characters give 60 + 180 = 240.
 */
using UnityEngine;

/// <summary>
/// 依文字數調整標籤的寬度
/// </summary>
public class AdjustLabelWidth : MonoBehaviour
{
    [Tooltip("沒有文字時的寬度")]
    public float baseWidth = 60f;
    [Tooltip("每個字加上的寬度")]
    public float widthPerChar = 60f;
    private int textCount;

    public void SetTextCount(int count)
    {
        textCount = count;
    }

    public void Resize()
    {
        RectTransform rect = GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(baseWidth + widthPerChar * textCount, rect.sizeDelta.y);
    }
}
