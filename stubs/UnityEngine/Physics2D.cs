// Stand-in for the Unity engine's 2D physics: gravity and landing on top of solid boxes, contacts and
// queries. No friction, rotation or sideways collisions.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Gravity and velocity move a body that is not kinematic; forces and torque are kept, not integrated.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public bool freezeRotation;
        public float torque;
        public Vector2 force;

        public void AddTorque(float torque)
        {
            this.torque += torque;
        }

        public void AddRelativeForce(Vector2 force)
        {
            this.force += force;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        /// <summary>
        /// Every Collider2D is treated as a box of this size, unlike Unity, where size belongs to
        /// BoxCollider2D and other shapes have their own.
        /// </summary>
        public Vector2 size = new Vector2(1, 1);

        // The box in world space, from the transform's position and scale.
        internal void Box(out Vector2 min, out Vector2 max)
        {
            var s = transform.lossyScale;
            var c = transform.position + Vector3.Scale(offset, s);
            float hx = System.Math.Abs(size.x * s.x) / 2, hy = System.Math.Abs(size.y * s.y) / 2;
            min = new Vector2(c.x - hx, c.y - hy);
            max = new Vector2(c.x + hx, c.y + hy);
        }
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
    }

    public static class Physics2D
    {
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Colliders(int layerMask)
        {
            return Engine.objects.Where(g => (layerMask & (1 << g.layer)) != 0)
                .SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.Live).ToList();
        }

        /// <summary>The nearest box that the ray crosses; a ray level with a box's edge only grazes it and hits nothing.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            // A miss keeps collider null but distance float.MaxValue, unlike Unity, whose miss has
            // distance 0.
            var hit = new RaycastHit2D { distance = float.MaxValue };
            // Any direction with a nonzero y is cast straight up or down by its sign, so diagonal
            // rays differ from Unity.
            bool horizontal = direction.y == 0;
            float sign = horizontal ? System.Math.Sign(direction.x) : System.Math.Sign(direction.y);
            foreach (var c in Colliders(layerMask))
            {
                c.Box(out var min, out var max);
                float across = horizontal ? origin.y : origin.x;
                if (across <= (horizontal ? min.y : min.x) || across >= (horizontal ? max.y : max.x))
                    continue;
                float o = horizontal ? origin.x : origin.y;
                float a = ((horizontal ? min.x : min.y) - o) * sign, b = ((horizontal ? max.x : max.y) - o) * sign;
                float near = System.Math.Min(a, b), far = System.Math.Max(a, b);
                if (far > 0 && near <= distance && System.Math.Max(near, 0) < hit.distance)
                    hit = new RaycastHit2D { collider = c, distance = System.Math.Max(near, 0) };
            }
            return hit;
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (var c in Colliders(layerMask))
            {
                c.Box(out var min, out var max);
                float dx = point.x - System.Math.Clamp(point.x, min.x, max.x), dy = point.y - System.Math.Clamp(point.y, min.y, max.y);
                if (dx * dx + dy * dy <= radius * radius)
                    return c;
            }
            return null;
        }

        static bool Touch(Collider2D a, Collider2D b)
        {
            a.Box(out var amin, out var amax);
            b.Box(out var bmin, out var bmax);
            return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y;
        }

        /// <summary>
        /// Fixed downward pull, with no gravityScale or settable Physics2D.gravity as in Unity.
        /// </summary>
        const float gravity = 9.81f;

        // After each frame's Updates, unless time is frozen: bodies move, then contacts are sent.
        internal static void Simulate()
        {
            // Steps by the frame's deltaTime, unlike Unity, which moves bodies at a fixed
            // timestep.
            if (Time.timeScale <= 0)
                return;
            var all = Colliders(-1);
            foreach (var body in Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody2D>()).ToList())
            {
                if (body && !body.isKinematic)
                    Fall(body, Time.deltaTime, all);
            }
            Contacts(all);
        }

        // Gravity, then velocity; a falling body with a solid box of its own stops on the top of a solid box that its bottom crosses.
        static void Fall(Rigidbody2D body, float dt, List<Collider2D> all)
        {
            body.velocity.y -= gravity * dt;
            var own = body.GetComponent<Collider2D>();
            bool solid = own && own.enabled && !own.isTrigger;
            Vector2 before = default;
            if (solid)
                own.Box(out before, out _);
            body.transform.position += (Vector3)(body.velocity * dt);
            if (!solid || body.velocity.y > 0)
                return;
            own.Box(out var min, out var max);
            float? top = null;
            foreach (var c in all.Where(c => !c.isTrigger && c.gameObject != body.gameObject))
            {
                c.Box(out var cmin, out var cmax);
                if (min.x < cmax.x && cmin.x < max.x && before.y >= cmax.y - 1e-4f && min.y < cmax.y && (top == null || cmax.y > top))
                    top = cmax.y;
            }
            if (top != null)
            {
                body.transform.position += new Vector3(0, top.Value - min.y);
                body.velocity.y = 0;
            }
        }

        // Enter once for boxes that overlap or touch, Exit when they part or one is off.
        static void Contacts(List<Collider2D> all)
        {
            var now = new List<(Collider2D, Collider2D)>();
            // Pairs need no Rigidbody2D here, unlike Unity, which sends no contact messages
            // between two colliders that both lack one.
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if (all[i].gameObject != all[j].gameObject && Touch(all[i], all[j]))
                        now.Add((all[i], all[j]));
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToList())
            {
                touching.Remove(pair);
                Send(pair, "Exit");
            }
            foreach (var pair in now.Where(p => !touching.Contains(p)))
            {
                if (pair.Item1.Live && pair.Item2.Live)
                {
                    touching.Add(pair);
                    Send(pair, "Enter");
                }
            }
        }

        static void Send((Collider2D a, Collider2D b) pair, string phase)
        {
            bool trigger = pair.a.isTrigger || pair.b.isTrigger;
            Send(pair.a, pair.b, trigger, phase);
            Send(pair.b, pair.a, trigger, phase);
        }

        static void Send(Collider2D self, Collider2D other, bool trigger, string phase)
        {
            if (!self || !self.gameObject.activeInHierarchy)
                return;
            object arg = trigger ? other : new Collision2D { collider = other };
            foreach (var mb in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                mb.Send((trigger ? "OnTrigger" : "OnCollision") + phase + "2D", arg);
        }
    }
}
