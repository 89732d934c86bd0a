/*
 * Replaces the quarter shape with a quarter ellipse, which gives round holes, and turns off the
 * base fill.
 */
using UnityEngine;

public class TextureMask_Circle : TextureMask
{
    protected override void ClipMask()
    {
        int pow2_w = width * width;
        int pow2_h = height * height;

        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                float x2 = x - width;
                float y2 = y - height;
                x2 *= x2;
                y2 *= y2;

                // Keeps pixels inside the ellipse centred on (width, height), the corner that Copy
                // maps to the hole's centre.
                float sum = (x2 / pow2_w) + (y2 / pow2_h);

                if (sum > 1)
                    continue;

                SetColor(x, y, colorMask);
            }
        }
    }

    protected override void DrawFull()
    {

    }
}
