// Stand-in for UnityEngine's 2D physics: colliders with real shape tests, overlap/ray queries and trigger enter messages (the Unity engine is not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }
        };

        public int value { get; set; }

        // User layers get numbers from 8 up as they are first named.
        public static int NameToLayer(string layerName)
        {
            // Unity returns -1 for a name that is not set up as a layer. Here any new name gets a
            // number instead: 8 for the first one, since the five built-in names give max(8, 5 +
            // 3), then max(8, 6 + 3) = 9, and so on.
            if (!layers.TryGetValue(layerName, out int n))
                layers[layerName] = n = Math.Max(8, layers.Count + 3);
            return n;
        }

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int intVal) => new LayerMask { value = intVal };
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
    }

    public abstract class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }
        public bool isTrigger { get; set; }

        internal Vector2 center => transform.TransformPoint(offset);

        // World-space axis-aligned bounds.
        internal abstract Rect Bounds();

        // The bounds of points given in the collider's own space.
        internal Rect BoundsOf(Vector2[] local)
        {
            Vector2 min = new Vector2(float.MaxValue, float.MaxValue), max = -min;
            foreach (Vector2 lp in local)
            {
                Vector2 p = transform.TransformPoint(offset + lp);
                min = new Vector2(Math.Min(min.x, p.x), Math.Min(min.y, p.y));
                max = new Vector2(Math.Max(max.x, p.x), Math.Max(max.y, p.y));
            }
            return new Rect(min, max - min);
        }

        public abstract bool OverlapPoint(Vector2 point);

        internal bool Live => enabledField && !destroyed && go.activeInHierarchy;

        internal Vector2 Local(Vector2 world) => (Vector2)transform.InverseTransformPoint(world) - offset;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);

        internal override Rect Bounds()
        {
            Vector2 h = size / 2f;
            return BoundsOf(new[] { -h, new Vector2(-h.x, h.y), new Vector2(h.x, -h.y), h });
        }

        public override bool OverlapPoint(Vector2 point)
        {
            Vector2 l = Local(point);
            return Math.Abs(l.x) <= size.x / 2f && Math.Abs(l.y) <= size.y / 2f;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        float worldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            }
        }

        internal override Rect Bounds()
        {
            float r = worldRadius;
            Vector2 c = center;
            return new Rect(c.x - r, c.y - r, 2f * r, 2f * r);
        }

        public override bool OverlapPoint(Vector2 point) => Vector2.Distance(center, point) <= worldRadius;
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };

        internal override Rect Bounds() => BoundsOf(points);

        // Even-odd rule in the collider's own space.
        public override bool OverlapPoint(Vector2 point)
        {
            Vector2 l = Local(point);
            bool inside = false;
            for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
            {
                Vector2 a = points[i], b = points[j];
                if ((a.y > l.y) != (b.y > l.y) && l.x < (b.x - a.x) * (l.y - a.y) / (b.y - a.y) + a.x) inside = !inside;
            }
            return inside;
        }
    }

    public static class Physics2D
    {
        public const int AllLayers = -1;

        static IEnumerable<Collider2D> Colliders(int layerMask)
        {
            foreach (GameObject go in Engine.objects.ToArray())
                if ((layerMask & (1 << go.layer)) != 0)
                    foreach (Component c in go.components.ToArray())
                        if (c is Collider2D col && col.Live) yield return col;
        }

        static bool Overlaps(Rect a, Rect b) => a.xMin <= b.xMax && b.xMin <= a.xMax && a.yMin <= b.yMax && b.yMin <= a.yMax;

        /// <summary>
        /// Colliders are matched by their world bounds, not their shape, so an area touching only a
        /// corner of a circle's bounding square still returns the circle. Unity tests the real
        /// shape.
        /// </summary>
        static int Fill(Rect area, Collider2D[] results, int layerMask)
        {
            int n = 0;
            foreach (Collider2D c in Colliders(layerMask))
            {
                if (n >= results.Length) break;
                if (Overlaps(area, c.Bounds())) results[n++] = c;
            }
            return n;
        }

        // The box is taken axis-aligned.
        public static int OverlapBoxNonAlloc(Vector2 point, Vector2 size, float angle, Collider2D[] results, int layerMask = AllLayers)
            => Fill(new Rect(point - size / 2f, size), results, layerMask);

        public static int OverlapAreaNonAlloc(Vector2 pointA, Vector2 pointB, Collider2D[] results, int layerMask = AllLayers)
        {
            Vector2 min = new Vector2(Math.Min(pointA.x, pointB.x), Math.Min(pointA.y, pointB.y));
            Vector2 max = new Vector2(Math.Max(pointA.x, pointB.x), Math.Max(pointA.y, pointB.y));
            return Fill(new Rect(min, max - min), results, layerMask);
        }

        // Hits along the segment against collider bounds, nearest first.
        static List<RaycastHit2D> Cast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hits = new List<RaycastHit2D>();
            Vector2 d = direction.normalized;
            foreach (Collider2D c in Colliders(layerMask))
            {
                Rect b = c.Bounds();
                float t0 = 0f, t1 = distance;
                if (!Slab(origin.x, d.x, b.xMin, b.xMax, ref t0, ref t1) || !Slab(origin.y, d.y, b.yMin, b.yMax, ref t0, ref t1)) continue;
                hits.Add(new RaycastHit2D { collider = c, distance = t0 });
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }

        static bool Slab(float o, float d, float min, float max, ref float t0, ref float t1)
        {
            if (Math.Abs(d) < 1e-9f) return o >= min && o <= max;
            float a = (min - o) / d, b = (max - o) / d;
            t0 = Math.Max(t0, Math.Min(a, b));
            t1 = Math.Min(t1, Math.Max(a, b));
            return t0 <= t1;
        }

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = AllLayers)
        {
            List<RaycastHit2D> hits = Cast(start, end - start, Vector2.Distance(start, end), layerMask);
            return hits.Count > 0 ? hits[0] : default(RaycastHit2D);
        }

        public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results, float distance = float.PositiveInfinity, int layerMask = AllLayers)
        {
            List<RaycastHit2D> hits = Cast(origin, direction, distance, layerMask);
            int n = Math.Min(hits.Count, results.Length);
            hits.CopyTo(0, results, 0, n);
            return n;
        }

        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        // After each fixed step: a pair that starts to overlap, one of them a trigger, gets OnTriggerEnter2D on both sides.
        internal static void Simulate()
        {
            // Unlike Unity, no Rigidbody2D is needed on either side, overlap is judged on bounds,
            // and OnTriggerStay2D and OnTriggerExit2D are never sent. A pair that separates and
            // meets again gets a new enter message.
            var all = new List<Collider2D>(Colliders(AllLayers));
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    if ((!a.isTrigger && !b.isTrigger) || a.go == b.go || !Overlaps(a.Bounds(), b.Bounds())) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    a.go.SendMessage("OnTriggerEnter2D", b, SendMessageOptions.DontRequireReceiver);
                    b.go.SendMessage("OnTriggerEnter2D", a, SendMessageOptions.DontRequireReceiver);
                }
            touching.Clear();
            touching.UnionWith(now);
        }
    }
}
