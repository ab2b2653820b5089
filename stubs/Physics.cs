// Stand-in for the Unity engine's physics (UnityEngine): circle and box 2D colliders (boxes
// axis-aligned), overlap queries on layer masks through a grid built once a fixed step (queries see
// the colliders where they stood then, as the engine's do), trigger enters after each fixed step,
// and 2D and 3D bodies moved by their velocity. Written from the scripts' calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal int stamp;
        internal Vector2 centre, half;
        internal float round;

        /// <summary>World centre, the half size of its box part and the radius of its round part.</summary>
        internal virtual void Shape(out Vector2 centre, out Vector2 half, out float radius)
        {
            centre = (Vector2)transform.position + offset * (Vector2)transform.lossyScale;
            half = Vector2.zero;
            radius = 0;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override void Shape(out Vector2 centre, out Vector2 half, out float r)
        {
            base.Shape(out centre, out half, out r);
            var s = transform.lossyScale;
            r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override void Shape(out Vector2 centre, out Vector2 half, out float r)
        {
            base.Shape(out centre, out half, out r);
            var s = transform.lossyScale;
            half = new Vector2(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y)) / 2;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public enum ForceMode { VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
    }

    public static class Physics2D
    {
        const float Cell = 1;
        static readonly Dictionary<long, List<Collider2D>> grid = new Dictionary<long, List<Collider2D>>();
        static readonly List<Collider2D> triggers = new List<Collider2D>();
        static HashSet<long> touching = new HashSet<long>();
        static int stamp;

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) =>
            Query(point, Vector2.zero, radius, layerMask, null).ToArray();

        /// <summary>The angle is not used: boxes are axis-aligned.</summary>
        public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, int layerMask) =>
            Query(point, size / 2, 0, layerMask, null).FirstOrDefault();

        /// <summary>Each live collider stands, as it is now, in the cells that its shape covers.</summary>
        internal static void Rebuild()
        {
            foreach (var list in grid.Values) list.Clear();
            triggers.Clear();
            foreach (var c in Engine.components)
            {
                if (!(c is Collider2D col) || !Engine.Live(col)) continue;
                if (col.isTrigger) triggers.Add(col);
                col.Shape(out col.centre, out col.half, out col.round);
                foreach (var key in Cells(col.centre, col.half, col.round))
                {
                    if (!grid.TryGetValue(key, out var list)) grid[key] = list = new List<Collider2D>();
                    list.Add(col);
                }
            }
            Engine.physicsDirty = false;
        }

        static IEnumerable<long> Cells(Vector2 centre, Vector2 half, float r)
        {
            int x0 = (int)Math.Floor((centre.x - half.x - r) / Cell), x1 = (int)Math.Floor((centre.x + half.x + r) / Cell);
            int y0 = (int)Math.Floor((centre.y - half.y - r) / Cell), y1 = (int)Math.Floor((centre.y + half.y + r) / Cell);
            for (int x = x0; x <= x1; x++)
                for (int y = y0; y <= y1; y++) yield return (long)x << 32 | (uint)y;
        }

        static List<Collider2D> Query(Vector2 centre, Vector2 half, float radius, int mask, Collider2D self)
        {
            if (Engine.physicsDirty) Rebuild();
            stamp++;
            var found = new List<Collider2D>();
            foreach (var key in Cells(centre, half, radius))
            {
                if (!grid.TryGetValue(key, out var list)) continue;
                foreach (var c in list)
                {
                    if (c.stamp == stamp) continue;
                    c.stamp = stamp;
                    // Two rounded boxes overlap when the gap between their boxes is within both radii.
                    float dx = Math.Max(0, Math.Abs(centre.x - c.centre.x) - half.x - c.half.x);
                    float dy = Math.Max(0, Math.Abs(centre.y - c.centre.y) - half.y - c.half.y);
                    if (dx * dx + dy * dy <= (radius + c.round) * (radius + c.round) && (mask & 1 << c.gameObject.layer) != 0
                        && c != self && Engine.Live(c)) found.Add(c);
                }
            }
            return found;
        }

        /// <summary>Moves the bodies, then tells both colliders of each pair that overlaps now and did
        /// not at the step before, one of them at least a trigger.</summary>
        internal static void Step()
        {
            for (int i = 0; i < Engine.components.Count; i++)
            {
                var c = Engine.components[i];
                if (c is Rigidbody2D b && Engine.Live(b)) b.transform.position += (Vector3)(b.velocity * Time.fixedDeltaTime);
                if (c is Rigidbody r && Engine.Live(r)) r.transform.position += r.velocity * Time.fixedDeltaTime;
            }
            Rebuild();
            var now = new HashSet<long>();
            var enters = new List<(Collider2D, Collider2D)>();
            foreach (var t in triggers.ToArray())
            {
                foreach (var o in Query(t.centre, t.half, t.round, ~0, t))
                {
                    long key = (long)Math.Min(t.id, o.id) << 32 | (uint)Math.Max(t.id, o.id);
                    if (now.Add(key) && !touching.Contains(key)) enters.Add((t, o));
                }
            }
            touching = now;
            foreach (var (a, b) in enters) { Enter(a, b); Enter(b, a); }
        }

        static void Enter(Collider2D to, Collider2D other)
        {
            foreach (var c in to.gameObject.components.ToArray())
                if (c.triggerEnter != null && Engine.Live(c)) Engine.Call(() => c.triggerEnter(other));
        }
    }
}
