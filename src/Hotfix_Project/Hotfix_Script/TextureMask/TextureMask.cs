/*
 * Builds a dark overlay texture for a UI Image and cuts see-through holes at each rectangle in
 * aryRect. Start makes a texture filled with colorBackground, then AddMask draws each hole.
 * AddMask renders one quarter of the hole into a small buffer: ClipMask outlines it, DrawFull
 * fills it, and Gradients fades its edge. Copy then mirrors that quarter into all four corners of
 * the full texture, and Apply uploads the result as a new sprite. The fields width, height,
 * startX, startY and aryColor are shared working state that every AddMask overwrites. aryColor
 * holds the quarter buffer from AddMask until Copy, and the full texture's pixels at other times.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class TextureMask : MonoBehaviour
{
    [Header("[編輯設定模式]")]
    public bool EditorSettingMode;
    public Color colorBackground = new Color(0, 0, 0, 0.8f);
    public Color colorMask = Color.clear;
    public Rect[] aryRect;
    [Range(0, 100)]
    public int gradients;
    protected Texture2D texture;
    protected Color[] aryColor;
    protected int width;
    protected int height;
    protected int startX;
    protected int startY;

    public virtual void Start()
    {
        RectTransform rt = GetComponent<RectTransform>();

        // Only centred anchors are handled, because sizeDelta equals the rect's size only when
        // both anchors coincide; with any other anchors no texture is made.
        if (rt.anchorMax != new Vector2(0.5f, 0.5f)) return;
        if (rt.anchorMin != new Vector2(0.5f, 0.5f)) return;

        CreateTexture();

        for (int i = 0; i < aryRect.Length; i++)
        {
            AddMask(aryRect[i]);
        }
    }

    /// <summary>
    /// rect.x and rect.y are the hole's centre. Values are truncated and odd ones raised by one, so
    /// the halves divide evenly. For example, rect (101, 50, 31, 20) with gradients 5 becomes (102,
    /// 50, 32, 20), which gives width 21, height 15, startX 81 and startY 35, so the hole spans x
    /// 81 to 122.
    /// </summary>
    public virtual void AddMask(Rect rect)
    {
        rect.x = (int)rect.x;
        rect.y = (int)rect.y;
        rect.width = (int)rect.width;
        rect.height = (int)rect.height;

        if (rect.x % 2 != 0) rect.x += 1;
        if (rect.y % 2 != 0) rect.y += 1;
        if (rect.width % 2 != 0) rect.width += 1;
        if (rect.height % 2 != 0) rect.height += 1;

        width = (int)(rect.width / 2) + gradients;
        height = (int)(rect.height / 2) + gradients;

        startX = (int)rect.x - width;
        startY = (int)rect.y - height;

        aryColor = new Color[width * height];

        for (int i = 0; i < aryColor.Length; i++)
        {
            aryColor[i] = colorBackground;
        }

        // Copy must run before Apply, because it swaps aryColor back to a full-texture array,
        // which is the size SetPixels needs.
        ClipMask();

        DrawFull();

        Gradients();

        Copy();

        Apply();
    }

    /// <summary>
    /// Replaces the texture with a new one sized from sizeDelta and filled with colorBackground,
    /// which discards every hole drawn so far, then shows it at once.
    /// </summary>
    protected virtual void CreateTexture()
    {
        Vector2 mSize = GetComponent<RectTransform>().sizeDelta;

        texture = new Texture2D((int)mSize.x, (int)mSize.y);

        aryColor = texture.GetPixels();

        for (int i = 0; i < aryColor.Length; i++)
        {
            aryColor[i] = colorBackground;
        }

        Apply();
    }

    /// <summary>
    /// Marks row 0 and column 0 of the quarter, its outer edges, with colorMask; DrawFull stops
    /// each column when it reaches row 0.
    /// </summary>
    protected virtual void ClipMask()
    {
        for (int x = 0; x < width; x++)
        {
            SetColor(x, 0, colorMask);
        }
        for (int y = 0; y < height; y++)
        {
            SetColor(0, y, colorMask);
        }
    }
    /// <summary>
    /// Paints each column from the top row downward until it meets a colorMask pixel or leaves the
    /// buffer; after the base ClipMask this turns the whole quarter into colorMask.
    /// </summary>
    protected virtual void DrawFull()
    {
        for (int x = 0; x < width; x++)
        {
            for (int y = height - 1; y >= 0; y--)
            {
                Color color = new Color();

                if (GetColor(x, y, ref color))
                {
                    if (color == colorMask)
                    {
                        break;
                    }
                    else
                    {
                        SetColor(x, y, colorMask);
                    }
                }
                else
                {
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Scans each column from y = 0, then each row from x = 0, numbering non-background pixels 1, 2
    /// and so on. A scan line stops, and level resets, only when the count reaches gradients, so a
    /// shorter line carries its count into the next one. Each pixel keeps its lowest number and
    /// becomes Lerp(background, mask, level / (gradients + 1)); with gradients 4 the steps are 0.2,
    /// 0.4, 0.6 and 0.8.
    /// </summary>
    protected virtual void Gradients()
    {
        Dictionary<int, int> dict = new Dictionary<int, int>();

        int level = 0;
        System.Func<int, int, bool> act = new System.Func<int, int, bool>((x, y) =>
        {
            int key = GetPoint(x, y, width);
            if (key < 0 || key >= aryColor.Length)
                return false;
            if (aryColor[key] == colorBackground)
                return false;

            level++;

            if (!dict.ContainsKey(key))
            {
                dict.Add(key, level);
            }
            else if (dict[key] > level)
            {
                dict[key] = level;
            }
            if (level >= gradients)
            {
                level = 0;
                return true;
            }

            return false;
        });

        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                if (act(x, y))
                    break;
            }
        }

        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                if (act(x, y))
                    break;
            }
        }

        float per = 1.0f / (gradients + 1);

        foreach (var i in dict)
        {
            aryColor[i.Key] = Color.Lerp(colorBackground, colorMask, per * i.Value);
        }
    }
    /// <summary>
    /// Writes each quarter pixel into a copy of the texture's current pixels four times: as is,
    /// flipped vertically, flipped horizontally and flipped both ways. With startX 81 and width 21,
    /// column 0 lands on x 81 and x 122. Pixels equal to colorBackground are skipped, so holes
    /// already on the texture are kept. The x check stops pixels that fall off the sides from
    /// wrapping into a neighbouring row.
    /// </summary>
    protected virtual void Copy()
    {
        Color[] colors = texture.GetPixels();

        Color color = Color.white;

        int x = 0, y = 0;

        int pixelX = 0, pixelY = 0;

        System.Action act = new System.Action(() =>
        {
            int key = GetPoint(pixelX, pixelY, texture.width);

            if (key >= 0 && key < colors.Length)
            {
                if (pixelX >= 0 && pixelX < texture.width)
                {
                    if (color != colorBackground)
                    {
                        colors[key] = color;
                    }
                }
            }
        });

        for (x = 0; x < width; x++)
        {
            for (y = 0; y < height; y++)
            {
                color = aryColor[GetPoint(x, y, width)];

                pixelX = x + startX;
                pixelY = y + startY;
                act();

                pixelX = x + startX;
                pixelY = startY + height * 2 - y - 1;
                act();

                pixelX = startX + width * 2 - x - 1;
                pixelY = y + startY;
                act();

                pixelX = startX + width * 2 - x - 1;
                pixelY = startY + height * 2 - y - 1;
                act();
            }
        }

        aryColor = colors;
    }
    protected virtual void Apply()
    {
        texture.SetPixels(aryColor);

        texture.Apply();

        // Each call builds a new sprite with its pivot at the bottom-left corner.
        Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);

        GetComponent<Image>().sprite = sprite;
    }

    /// <summary>
    /// Rebuilds the texture from scratch and redraws only aryRect[i], so every other hole
    /// disappears.
    /// </summary>
    protected virtual void RefreshMask(int i)
    {
        CreateTexture();

        AddMask(aryRect[i]);
    }

    /// <summary>
    /// Checks both the flat index and x, so an x outside 0 to width-1 is refused instead of
    /// wrapping to another row; GetColor uses the same test and leaves color unchanged on a miss.
    /// </summary>
    protected virtual bool SetColor(int x, int y, Color color)
    {
        int key = GetPoint(x, y, width);

        bool isHitRect = (key >= 0 && key < aryColor.Length && x >= 0 && x < width);

        if (isHitRect)
        {
            aryColor[key] = color;
        }

        return isHitRect;
    }

    protected virtual bool GetColor(int x, int y, ref Color color)
    {
        int key = GetPoint(x, y, width);

        bool isHitRect = (key >= 0 && key < aryColor.Length && x >= 0 && x < width);

        if (isHitRect)
        {
            color = aryColor[key];
        }

        return isHitRect;
    }

    /// <summary>
    /// Row-major index, where w is the row width of the buffer being addressed; for example, (3, 2)
    /// with w 21 gives 45.
    /// </summary>
    protected virtual int GetPoint(int x, int y, int w)
    {
        return x + y * w;
    }
}
