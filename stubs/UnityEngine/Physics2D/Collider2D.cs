// Stand-in for UnityEngine.Collider2D, BoxCollider2D, CircleCollider2D and Collision2D. A collider's world shape is
// its box (size × scale) or circle (radius × the larger scale) at the object's position plus offset; rotation is
// ignored. The physics step (Physics2D) sends the trigger and collision messages.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }

        public Vector2 offset { get; set; }

        public Bounds bounds
        {
            get
            {
                Vector2 half = HalfExtents();
                Vector2 c = Center();
                return new Bounds(new Vector3(c.x, c.y, transform.position.z), new Vector3(half.x * 2f, half.y * 2f, 0f));
            }
        }

        // The body this collider moves with: on its object or a parent.
        internal Rigidbody2D attachedBody
        {
            get { return gameObject.GetComponentInParent<Rigidbody2D>(); }
        }

        internal virtual bool IsCircle
        {
            get { return false; }
        }

        internal float Radius
        {
            get { return HalfExtents().x; }
        }

        internal Vector2 Center()
        {
            Vector3 scale = transform.lossyScale;
            Vector3 p = transform.position;
            // The offset is scaled by lossyScale but not turned with the object; in Unity the
            // offset is in local space and turns with the transform, so a rotated object's
            // collider sits elsewhere here.
            return new Vector2(p.x + offset.x * scale.x, p.y + offset.y * scale.y);
        }

        internal virtual Vector2 HalfExtents()
        {
            return Vector2.zero;
        }

        internal bool Contains(Vector2 point)
        {
            Vector2 c = Center();
            if (IsCircle)
            {
                return (point - c).sqrMagnitude <= Radius * Radius;
            }
            Vector2 h = HalfExtents();
            return point.x >= c.x - h.x && point.x <= c.x + h.x && point.y >= c.y - h.y && point.y <= c.y + h.y;
        }

        // The world shape, worked out once per physics step for the pair checks (half.x is a circle's radius).
        internal readonly struct Shape
        {
            private readonly Vector2 center;
            private readonly Vector2 half;
            private readonly bool circle;

            internal Shape(Collider2D collider)
            {
                center = collider.Center();
                half = collider.HalfExtents();
                circle = collider.IsCircle;
            }

            internal bool Overlaps(Shape other)
            {
                Vector2 a = center;
                Vector2 b = other.center;
                if (circle && other.circle)
                {
                    float r = half.x + other.half.x;
                    return (a - b).sqrMagnitude < r * r;
                }
                if (!circle && !other.circle)
                {
                    return System.Math.Abs(a.x - b.x) < half.x + other.half.x && System.Math.Abs(a.y - b.y) < half.y + other.half.y;
                }
                Shape box = circle ? other : this;
                Shape round = circle ? this : other;
                Vector2 bc = box.center;
                Vector2 bh = box.half;
                Vector2 cc = round.center;
                Vector2 nearest = new Vector2(Mathf.Clamp(cc.x, bc.x - bh.x, bc.x + bh.x), Mathf.Clamp(cc.y, bc.y - bh.y, bc.y + bh.y));
                return (cc - nearest).sqrMagnitude < round.half.x * round.half.x;
            }
        }

        // Distance along a unit direction to where the ray enters the shape (0 when it starts inside), or -1.
        internal float RayEntry(Vector2 origin, Vector2 direction)
        {
            if (Contains(origin))
            {
                return 0f;
            }
            Vector2 c = Center();
            if (IsCircle)
            {
                Vector2 m = origin - c;
                float b = m.x * direction.x + m.y * direction.y;
                float cc = m.sqrMagnitude - Radius * Radius;
                float disc = b * b - cc;
                if (b > 0f || disc < 0f)
                {
                    return -1f;
                }
                return -b - (float)System.Math.Sqrt(disc);
            }
            Vector2 h = HalfExtents();
            float tMin = 0f;
            float tMax = float.PositiveInfinity;
            if (!Slab(origin.x, direction.x, c.x - h.x, c.x + h.x, ref tMin, ref tMax)
                || !Slab(origin.y, direction.y, c.y - h.y, c.y + h.y, ref tMin, ref tMax))
            {
                return -1f;
            }
            return tMin;
        }

        private static bool Slab(float o, float d, float lo, float hi, ref float tMin, ref float tMax)
        {
            if (d == 0f)
            {
                return o >= lo && o <= hi;
            }
            float t1 = (lo - o) / d;
            float t2 = (hi - o) / d;
            if (t1 > t2)
            {
                float s = t1;
                t1 = t2;
                t2 = s;
            }
            tMin = System.Math.Max(tMin, t1);
            tMax = System.Math.Min(tMax, t2);
            return tMin <= tMax;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);

        internal override Vector2 HalfExtents()
        {
            Vector3 scale = transform.lossyScale;
            return new Vector2(System.Math.Abs(size.x * scale.x) / 2f, System.Math.Abs(size.y * scale.y) / 2f);
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal override bool IsCircle
        {
            get { return true; }
        }

        internal override Vector2 HalfExtents()
        {
            Vector3 scale = transform.lossyScale;
            float r = System.Math.Abs(radius) * System.Math.Max(System.Math.Abs(scale.x), System.Math.Abs(scale.y));
            return new Vector2(r, r);
        }
    }

    public class Collision2D
    {
        internal Collision2D(GameObject gameObject, Collider2D collider)
        {
            this.gameObject = gameObject;
            this.collider = collider;
        }

        // The other object and its collider, as Unity gives them to OnCollisionEnter2D.
        public Collider2D collider { get; }

        public GameObject gameObject { get; }
    }
}
