// Stand-in for the Unity engine's 2D physics, plainly: gravity, resting on solid ground, and
// trigger messages for every pair of overlapping colliders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyConstraints2D constraints;
        bool kinematic;

        public bool isKinematic
        {
            get => kinematic;
            // Turning kinematic on zeroes velocity, and Step skips kinematic bodies, so they never
            // move by velocity; in Unity a kinematic Rigidbody2D keeps its velocity and moves by
            // it.
            set { kinematic = value; if (value) velocity = new Vector2(0, 0); }
        }

        /// <summary>
        /// Moves the transform at once; Unity moves the body during the next physics step.
        /// </summary>
        public void MovePosition(Vector2 position) => transform.position = new Vector3(position.x, position.y, transform.position.z);
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal abstract Vector2 Extents { get; }
        internal Vector2 Center => transform.position;
        internal abstract bool Overlaps(Vector2 point, float radius);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Vector2 Extents
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
                return new Vector2(r, r);
            }
        }

        internal override bool Overlaps(Vector2 point, float otherRadius)
        {
            float dx = point.x - Center.x, dy = point.y - Center.y, r = Extents.x + otherRadius;
            return dx * dx + dy * dy < r * r;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 Extents
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(size.x * Math.Abs(s.x) / 2, size.y * Math.Abs(s.y) / 2);
            }
        }

        internal override bool Overlaps(Vector2 point, float radius)
        {
            Vector2 c = Center, e = Extents;
            float dx = point.x - Math.Clamp(point.x, c.x - e.x, c.x + e.x);
            float dy = point.y - Math.Clamp(point.y, c.y - e.y, c.y + e.y);
            if (radius == 0) return Math.Abs(point.x - c.x) < e.x && Math.Abs(point.y - c.y) < e.y;
            return dx * dx + dy * dy < radius * radius;
        }

        internal bool Overlaps(BoxCollider2D other)
        {
            Vector2 a = Center, b = other.Center, ea = Extents, eb = other.Extents;
            return Math.Abs(a.x - b.x) < ea.x + eb.x && Math.Abs(a.y - b.y) < ea.y + eb.y;
        }
    }

    public static class Physics2D
    {
        /// <summary>
        /// Fixed here, and this stub has no per-body gravityScale; Unity's Physics2D.gravity can be
        /// set and each body's gravityScale multiplies it.
        /// </summary>
        public static readonly Vector2 gravity = new Vector2(0, -9.81f);
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (var c in Colliders())
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.Overlaps(point, radius)) return c;
            return null;
        }

        internal static Collider2D OverlapPoint(Vector2 point)
        {
            foreach (var c in Colliders())
                if (c.Overlaps(point, 0)) return c;
            return null;
        }

        internal static void Reset() => touching.Clear();

        static List<Collider2D> Colliders()
        {
            var list = new List<Collider2D>();
            foreach (var go in Engine.objects.ToArray())
                if (go.activeInHierarchy && !go.destroyed)
                    foreach (var c in go.components)
                        if (c is Collider2D col && col.enabled) list.Add(col);
            return list;
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            if (a is BoxCollider2D ba && b is BoxCollider2D bb) return ba.Overlaps(bb);
            return a is CircleCollider2D ? b.Overlaps(a.Center, a.Extents.x) : a.Overlaps(b.Center, b.Extents.x);
        }

        internal static void Step(float dt)
        {
            var colliders = Colliders();
            foreach (var go in Engine.objects.ToArray())
            {
                var body = go.GetComponent<Rigidbody2D>();
                if (body == null || body.isKinematic || !go.activeInHierarchy) continue;
                body.velocity = new Vector2(body.velocity.x, body.velocity.y + gravity.y * dt);
                if ((body.constraints & RigidbodyConstraints2D.FreezePositionX) != 0) body.velocity.x = 0;
                go.transform.position += (Vector3)body.velocity * dt;
                // A solid body falling onto a solid collider without a moving body rests on top of it.
                foreach (var own in colliders)
                {
                    if (own.gameObject != go || own.isTrigger) continue;
                    foreach (var other in colliders)
                    {
                        var otherBody = other.gameObject.GetComponent<Rigidbody2D>();
                        if (other.isTrigger || other.gameObject == go || (otherBody != null && !otherBody.isKinematic)) continue;
                        if (body.velocity.y > 0 || !Overlap(own, other)) continue;
                        float top = other.Center.y + other.Extents.y, bottom = own.Center.y - own.Extents.y;
                        go.transform.position += new Vector3(0, top - bottom, 0);
                        body.velocity = new Vector2(body.velocity.x, 0);
                    }
                }
            }
            var now = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (colliders[i].gameObject != colliders[j].gameObject && Overlap(colliders[i], colliders[j]))
                        now.Add((colliders[i], colliders[j]));
            // Pairs that stop overlapping just drop out of the set with no message; Unity sends
            // OnTriggerExit2D for them.
            var previous = touching;
            touching = new HashSet<(Collider2D, Collider2D)>(now);
            foreach (var (a, b) in now)
            {
                string message = previous.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                a.gameObject.SendMessage(message, b);
                b.gameObject.SendMessage(message, a);
            }
        }
    }
}
