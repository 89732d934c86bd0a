// Stand-in for UnityEngine.SpriteRenderer: keeps its sprite and color; its bounds are the sprite's bounds placed by
// the transform (position, rotation and the scale of the object and its parents).
using System;

namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }

        public Color color { get; set; } = Color.white;

        internal override Bounds WorldBounds()
        {
            if (sprite == null)
            {
                return base.WorldBounds();
            }
            Vector3 scale = Vector3.one;
            // The scale is the product of the local scales up the parent chain, applied on the
            // sprite's own axes before the world rotation; Unity places the sprite with the full
            // world matrix, so under a rotated parent with uneven scale the bounds can differ from
            // Unity's.
            for (Transform t = transform; t != null; t = t.parent)
            {
                Vector3 s = t.localScale;
                scale = new Vector3(scale.x * s.x, scale.y * s.y, scale.z * s.z);
            }
            Bounds local = sprite.bounds;
            Vector3 min = local.min;
            Vector3 max = local.max;
            Quaternion rotation = transform.rotation;
            Vector3 position = transform.position;
            Vector3 lo = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            Vector3 hi = new Vector3(float.MinValue, float.MinValue, float.MinValue);
            for (int i = 0; i < 4; i++)
            {
                Vector3 corner = new Vector3((i & 1) == 0 ? min.x : max.x, (i & 2) == 0 ? min.y : max.y, 0f);
                corner = new Vector3(corner.x * scale.x, corner.y * scale.y, 0f);
                Vector3 p = position + rotation * corner;
                lo = new Vector3(Math.Min(lo.x, p.x), Math.Min(lo.y, p.y), Math.Min(lo.z, p.z));
                hi = new Vector3(Math.Max(hi.x, p.x), Math.Max(hi.y, p.y), Math.Max(hi.z, p.z));
            }
            return new Bounds((lo + hi) * 0.5f, hi - lo);
        }
    }
}
