// Stand-in for the Unity engine's 2D physics: bodies under gravity and drag, box-shaped colliders,
// push-out from solid colliders that have no body, contact and trigger messages, Linecast and
// OverlapCircle. Written for this project; it is not Unity's code.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public float drag;
        public float mass = 1f;

        /// <summary>
        /// Force mode changes velocity at once by force over mass times fixedDeltaTime, e.g. force
        /// (0, 10) on mass 2 with a 0.02 step adds (0, 0.1); Unity instead gathers the force and
        /// applies it during the next physics step.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity += force / mass * (mode == ForceMode2D.Impulse ? 1f : Time.fixedDeltaTime);
    }

    /// <summary>Every collider is a box of size and offset, scaled by its transform.</summary>
    public class Collider2D : Behaviour
    {
        public Vector2 size = Vector2.one;
        public Vector2 offset;
        public bool isTrigger;

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody2D>() is Rigidbody2D body) return body;
                return null;
            }
        }

        internal Vector2 Center => transform.position + Vector3.Scale(transform.lossyScale, offset);
        internal Vector2 Half => new Vector2(Mathf.Abs(size.x * transform.lossyScale.x), Mathf.Abs(size.y * transform.lossyScale.y)) / 2f;
    }

    public class BoxCollider2D : Collider2D { }

    public class CapsuleCollider2D : Collider2D { }

    public class CompositeCollider2D : Collider2D { }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);
        private static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        private const float ContactSkin = 0.01f;

        internal static void Reset()
        {
            ignored.Clear();
            touching.Clear();
        }

        public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore = true)
        {
            if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); }
            else { ignored.Remove((a, b)); ignored.Remove((b, a)); }
        }

        private static Collider2D[] Colliders() => Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToArray();

        private static bool Overlap(Collider2D a, Collider2D b, float skin)
        {
            Vector2 d = a.Center - b.Center, reach = a.Half + b.Half;
            return Mathf.Abs(d.x) < reach.x + skin && Mathf.Abs(d.y) < reach.y + skin;
        }

        internal static void Step()
        {
            Collider2D[] colliders = Colliders();
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                body.velocity += gravity * body.gravityScale * Time.fixedDeltaTime;
                body.velocity *= 1f / (1f + body.drag * Time.fixedDeltaTime);
                body.transform.position += (Vector3)(body.velocity * Time.fixedDeltaTime);
                // Push-out runs only against solid colliders with no body, so two bodies overlap
                // and only get contact messages, whereas Unity also separates two bodies that
                // collide.
                foreach (Collider2D own in colliders.Where(c => !c.isTrigger && c.attachedRigidbody == body))
                    foreach (Collider2D solid in colliders.Where(c => !c.isTrigger && c.attachedRigidbody == null && !ignored.Contains((own, c))))
                        PushOut(body, own, solid);
            }

            HashSet<(Collider2D, Collider2D)> current = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D bodyA = a.attachedRigidbody, bodyB = b.attachedRigidbody;
                    if (bodyA == bodyB || ignored.Contains((a, b)) || !Overlap(a, b, ContactSkin)) continue;
                    current.Add((a, b));
                }
            foreach (var pair in current)
                Message(pair.Item1, pair.Item2, touching.Contains(pair) ? "Stay" : "Enter");
            foreach (var pair in touching.Where(p => !current.Contains(p) && p.Item1 && p.Item2))
                Message(pair.Item1, pair.Item2, "Exit");
            touching = current;
        }

        /// <summary>Moves the body out along the shallower axis and stops its motion into the collider.</summary>
        private static void PushOut(Rigidbody2D body, Collider2D own, Collider2D solid)
        {
            Vector2 d = own.Center - solid.Center, depth = own.Half + solid.Half - new Vector2(Mathf.Abs(d.x), Mathf.Abs(d.y));
            if (depth.x <= 0f || depth.y <= 0f) return;
            if (depth.x < depth.y)
            {
                body.transform.position += new Vector3(Mathf.Sign(d.x) * depth.x, 0f);
                if (body.velocity.x * Mathf.Sign(d.x) < 0f) body.velocity = new Vector2(0f, body.velocity.y);
            }
            else
            {
                body.transform.position += new Vector3(0f, Mathf.Sign(d.y) * depth.y);
                if (body.velocity.y * Mathf.Sign(d.y) < 0f) body.velocity = new Vector2(body.velocity.x, 0f);
            }
        }

        private static void Message(Collider2D a, Collider2D b, string phase)
        {
            if (a.isTrigger || b.isTrigger)
            {
                Engine.Send(a.gameObject, "OnTrigger" + phase + "2D", b);
                Engine.Send(b.gameObject, "OnTrigger" + phase + "2D", a);
            }
            else
            {
                Engine.Send(a.gameObject, "OnCollision" + phase + "2D", new Collision2D { collider = b });
                Engine.Send(b.gameObject, "OnCollision" + phase + "2D", new Collision2D { collider = a });
            }
        }

        private static bool OnMask(Collider2D c, int layerMask) => (layerMask & (1 << c.gameObject.layer)) != 0;

        /// <summary>The nearest collider on the mask crossed by the segment from start to end.</summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            RaycastHit2D nearest = default;
            float best = float.MaxValue;
            Vector2 direction = end - start;
            foreach (Collider2D c in Colliders().Where(c => OnMask(c, layerMask)))
            {
                Vector2 min = c.Center - c.Half, max = c.Center + c.Half;
                float enter = 0f, exit = 1f;
                if (!Slab(start.x, direction.x, min.x, max.x, ref enter, ref exit) || !Slab(start.y, direction.y, min.y, max.y, ref enter, ref exit) || enter >= best)
                    continue;
                best = enter;
                nearest = new RaycastHit2D { collider = c };
            }
            return nearest;
        }

        private static bool Slab(float origin, float delta, float min, float max, ref float enter, ref float exit)
        {
            if (Mathf.Abs(delta) < 1e-7f) return origin >= min && origin <= max;
            float t1 = (min - origin) / delta, t2 = (max - origin) / delta;
            enter = Mathf.Max(enter, Mathf.Min(t1, t2));
            exit = Mathf.Min(exit, Mathf.Max(t1, t2));
            return enter <= exit;
        }

        /// <summary>A collider on the mask within radius of the point.</summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            Colliders().FirstOrDefault(c =>
            {
                if (!OnMask(c, layerMask)) return false;
                Vector2 d = point - c.Center;
                float dx = Mathf.Max(Mathf.Abs(d.x) - c.Half.x, 0f), dy = Mathf.Max(Mathf.Abs(d.y) - c.Half.y, 0f);
                return dx * dx + dy * dy <= radius * radius;
            });
    }
}
