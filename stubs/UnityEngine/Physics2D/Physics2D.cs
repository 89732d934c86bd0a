// Stand-in for UnityEngine.Physics2D and RaycastHit2D. Each fixed step moves the bodies, then finds the pairs of
// enabled colliders on active objects that overlap, one of them with a Rigidbody2D (not the same body): a pair that
// begins to overlap gets OnTriggerEnter2D (either is a trigger) or OnCollisionEnter2D, OnTriggerStay2D while it
// overlaps, and OnTriggerExit2D/OnCollisionExit2D when it ends. Raycast uses the same shapes; a zero direction is
// a point test. Among colliders hit at the same distance the nearest to the camera (smallest z) wins, then the
// older object.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct RaycastHit2D
    {
        public Collider2D collider { get; set; }

        public Vector2 point { get; set; }
    }

    public static class Physics2D
    {
        internal const float Gravity = -9.81f;

        private sealed class Contact
        {
            internal Collider2D a;
            internal Collider2D b;
            internal bool trigger;
        }

        private static Dictionary<(int, int), Contact> contacts = new Dictionary<(int, int), Contact>();

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            Vector2 dir = direction.sqrMagnitude > 0f ? direction.normalized : Vector2.zero;
            Collider2D best = null;
            float bestDistance = float.PositiveInfinity;
            // No layer mask is applied, so any active, enabled collider can be hit. Unity's
            // two-argument Raycast skips objects on the Ignore Raycast layer.
            foreach (Collider2D c in ActiveColliders())
            {
                float d = dir == Vector2.zero ? (c.Contains(origin) ? 0f : -1f) : c.RayEntry(origin, dir);
                if (d < 0f)
                {
                    continue;
                }
                if (best == null || d < bestDistance - 1e-6f
                    || (d < bestDistance + 1e-6f && c.transform.position.z < best.transform.position.z))
                {
                    best = c;
                    bestDistance = d;
                }
            }
            RaycastHit2D hit = new RaycastHit2D();
            if (best != null)
            {
                hit.collider = best;
                hit.point = origin + dir * bestDistance;
            }
            return hit;
        }

        internal static List<Collider2D> ActiveColliders()
        {
            List<Collider2D> found = new List<Collider2D>();
            foreach (GameObject go in EngineCore.objects)
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components)
                {
                    if (c is Collider2D collider && collider.enabled && !collider.destroyed)
                    {
                        found.Add(collider);
                    }
                }
            }
            return found;
        }

        internal static void Simulate(float dt)
        {
            foreach (GameObject go in EngineCore.objects.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components.ToArray())
                {
                    if (c is Rigidbody2D body && !body.destroyed)
                    {
                        body.Step(dt);
                    }
                }
            }

            List<Collider2D> colliders = ActiveColliders();
            List<Rigidbody2D> bodies = colliders.ConvertAll(c => c.attachedBody);
            List<Collider2D.Shape> shapes = colliders.ConvertAll(c => new Collider2D.Shape(c));
            Dictionary<(int, int), Contact> now = new Dictionary<(int, int), Contact>();
            List<Contact> began = new List<Contact>();
            List<Contact> stayed = new List<Contact>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Rigidbody2D bi = bodies[i];
                    Rigidbody2D bj = bodies[j];
                    if ((bi == null && bj == null) || (bi != null && ReferenceEquals(bi, bj)))
                    {
                        continue;
                    }
                    if (!shapes[i].Overlaps(shapes[j]))
                    {
                        continue;
                    }
                    Collider2D a = colliders[i];
                    Collider2D b = colliders[j];
                    var key = (a.instanceId, b.instanceId);
                    if (contacts.TryGetValue(key, out Contact existing))
                    {
                        now[key] = existing;
                        stayed.Add(existing);
                    }
                    else
                    {
                        Contact contact = new Contact { a = a, b = b, trigger = a.isTrigger || b.isTrigger };
                        now[key] = contact;
                        began.Add(contact);
                    }
                }
            }
            List<Contact> ended = new List<Contact>();
            foreach (KeyValuePair<(int, int), Contact> old in contacts)
            {
                if (!now.ContainsKey(old.Key))
                {
                    ended.Add(old.Value);
                }
            }
            contacts = now;

            foreach (Contact c in ended)
            {
                Send(c, c.trigger ? "OnTriggerExit2D" : "OnCollisionExit2D");
            }
            foreach (Contact c in began)
            {
                Send(c, c.trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D");
            }
            foreach (Contact c in stayed)
            {
                // Only trigger pairs get a stay message in this stub. Unity also sends
                // OnCollisionStay2D on every step while a non-trigger pair keeps touching.
                if (c.trigger)
                {
                    Send(c, "OnTriggerStay2D");
                }
            }
        }

        private static void Send(Contact c, string message)
        {
            SendPair(c.a.gameObject, c.a, c.b.gameObject, c.b, c.trigger, message);
        }

        // Both objects get the message with the other side's collider (or Collision2D); a destroyed side is skipped.
        internal static void SendPair(GameObject a, Collider2D ca, GameObject b, Collider2D cb, bool trigger, string message)
        {
            SendOne(a, ca, b, cb, trigger, message);
            SendOne(b, cb, a, ca, trigger, message);
        }

        private static void SendOne(GameObject self, Collider2D selfCollider, GameObject other, Collider2D otherCollider, bool trigger, string message)
        {
            if (Object.IsNull(self) || (!ReferenceEquals(selfCollider, null) && selfCollider.destroyed))
            {
                return;
            }
            object argument = trigger ? (object)otherCollider : new Collision2D(other, otherCollider);
            EngineCore.SendToObject(self, message, argument);
        }

        internal static void Reset()
        {
            contacts = new Dictionary<(int, int), Contact>();
        }
    }
}
