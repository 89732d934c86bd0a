/*
 * A TextureMask variant that keeps its corner radius within half the rectangle's size before the
 * base class adds the mask.
 */
using UnityEngine;

/// <summary>
/// {圓角}矩形
/// </summary>
public class TextureMask_RoundedRectangle : TextureMask {

    public int rounded;// 圓角半徑

    public override void AddMask(Rect rect) {
        // The radius is clamped against each side in turn; for example, a 40×100 rect with rounded
        // 30 becomes 20.
        rounded = Mathf.Clamp (rounded, 0, (int)rect.width / 2);
        rounded = Mathf.Clamp (rounded, 0, (int)rect.height / 2);
        base.AddMask (rect);
    }

    protected override void ClipMask () {
        Vector2 p1 = new Vector2 (width, height);
        Vector2 p2 = Vector2.zero;
        p2.x = width - rounded + 1;
        p2.y = height - rounded;

        for (int i = 0; i < width; i++) {
            for (int j = 0; j < height; j++) {
                if (Vector2.Distance (p1, new Vector2 (i, j)) <= rounded) {
                    SetColor (i - (int)p2.x, j - (int)p2.y, colorMask);
                }
            }
        }
    }
}
