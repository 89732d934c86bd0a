// Stand-in for UnityEngine.Sprite: a rectangle of a texture with a pivot, 100 pixels to a world unit; its bounds
// follow from them. A blank sprite (new Sprite(), a placeholder) is 100 x 100 pixels with the pivot in the middle
// (one unit, centred).
namespace UnityEngine
{
    public class Sprite : Object
    {
        private const float PixelsPerUnit = 100f;

        internal Texture2D texture;
        internal Rect rect;
        internal Vector2 pivot;

        public Sprite()
        {
            rect = new Rect(0f, 0f, 100f, 100f);
            pivot = new Vector2(50f, 50f);
        }

        public Bounds bounds
        {
            get
            {
                Vector3 size = new Vector3(rect.width / PixelsPerUnit, rect.height / PixelsPerUnit, 0f);
                Vector3 center = new Vector3((rect.width / 2f - pivot.x) / PixelsPerUnit, (rect.height / 2f - pivot.y) / PixelsPerUnit, 0f);
                return new Bounds(center, size);
            }
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite sprite = new Sprite();
            sprite.name = "";
            sprite.texture = texture;
            sprite.rect = rect;
            sprite.pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
            return sprite;
        }
    }
}
