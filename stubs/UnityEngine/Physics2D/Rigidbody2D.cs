// Stand-in for UnityEngine.Rigidbody2D and RigidbodyType2D: each fixed step a dynamic body falls by gravityScale ×
// 9.81, is slowed by drag and moves by its velocity; a kinematic body moves by its velocity; MovePosition takes
// effect in the next fixed step. No forces, no bounce, no collision response.
namespace UnityEngine
{
    public enum RigidbodyType2D
    {
        Dynamic = 0,
        Kinematic = 1,
        Static = 2,
    }

    public class Rigidbody2D : Component
    {
        private RigidbodyType2D type = RigidbodyType2D.Dynamic;
        internal Vector2? pendingMove;

        public float gravityScale { get; set; } = 1f;

        public float drag { get; set; }

        public Vector2 velocity { get; set; }

        public RigidbodyType2D bodyType
        {
            get { return type; }
            set
            {
                type = value;
                if (value == RigidbodyType2D.Static)
                {
                    velocity = Vector2.zero;
                }
            }
        }

        public bool isKinematic
        {
            get { return type == RigidbodyType2D.Kinematic; }
            set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        }

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        public void MovePosition(Vector2 position)
        {
            pendingMove = position;
        }

        internal void Step(float dt)
        {
            if (pendingMove.HasValue)
            {
                position = pendingMove.Value;
                pendingMove = null;
                return;
            }
            if (type == RigidbodyType2D.Static)
            {
                return;
            }
            Vector2 v = velocity;
            if (type == RigidbodyType2D.Dynamic)
            {
                v.y += Physics2D.Gravity * gravityScale * dt;
                if (drag > 0f)
                {
                    v = v * (1f / (1f + drag * dt));
                }
                velocity = v;
            }
            if (v.x != 0f || v.y != 0f)
            {
                position = position + v * dt;
            }
        }
    }
}
