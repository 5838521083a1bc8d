// Stand-in for Unity's Physics2D and RaycastHit2D: trigger detection (swept) and ray/circle casts over live colliders.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public struct RaycastHit2D
    {
        Collider2D m_Collider;
        Vector2 m_Point;
        /// <summary>
        /// Callers get no distance, normal or fraction from a hit, all of which Unity exposes.
        /// </summary>
        internal float distance;

        internal RaycastHit2D(Collider2D collider, Vector2 point, float distance)
        {
            m_Collider = collider;
            m_Point = point;
            this.distance = distance;
        }

        public Collider2D collider { get { return m_Collider; } }
        public Vector2 point { get { return m_Point; } }
        public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
    }

    public static class Physics2D
    {
        sealed class PairComparer : IEqualityComparer<(Collider2D, Collider2D)>
        {
            public bool Equals((Collider2D, Collider2D) p, (Collider2D, Collider2D) q)
            {
                return (ReferenceEquals(p.Item1, q.Item1) && ReferenceEquals(p.Item2, q.Item2))
                    || (ReferenceEquals(p.Item1, q.Item2) && ReferenceEquals(p.Item2, q.Item1));
            }

            public int GetHashCode((Collider2D, Collider2D) p)
            {
                return RuntimeHelpers.GetHashCode(p.Item1) ^ RuntimeHelpers.GetHashCode(p.Item2);
            }
        }

        struct Entry
        {
            internal Collider2D col;
            internal Rigidbody2D body;
            internal Shape2D shape;
            internal Vector2 prev;
            internal float minX, maxX, minY, maxY;
        }

        const float SubStep = 0.1f;
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>(new PairComparer());
        static Dictionary<Collider2D, Vector2> prevCenters = new Dictionary<Collider2D, Vector2>(ReferenceEqualityComparer.Instance);

        internal static void Reset()
        {
            touching.Clear();
            prevCenters.Clear();
        }

        static List<T> Active<T>() where T : Component
        {
            List<T> list = new List<T>();
            foreach (GameObject go in GameObject.live)
            {
                if (go != null && go.activeInHierarchy)
                {
                    foreach (Component c in go.components)
                    {
                        if (c is T)
                        {
                            list.Add((T)c);
                        }
                    }
                }
            }
            return list;
        }

        static List<Collider2D> ActiveColliders()
        {
            return Active<Collider2D>().FindAll(c => c != null && c.GetType() != typeof(Collider2D) && c.enabled);
        }

        /// <summary>
        /// Only trigger entries are reported: each newly overlapping pair gets OnTriggerEnter2D
        /// even when neither collider has a Rigidbody2D, whereas Unity needs a Rigidbody2D in the
        /// pair, sends collision messages for non-trigger colliders, and also sends OnTriggerStay2D
        /// and OnTriggerExit2D, which never occur here.
        /// </summary>
        internal static void Step(float deltaTime)
        {
            List<Collider2D> cols = ActiveColliders();
            foreach (Collider2D c in cols)
            {
                if (!prevCenters.ContainsKey(c))
                {
                    prevCenters[c] = c.GetShape().c;
                }
            }
            foreach (Rigidbody2D rb in Active<Rigidbody2D>())
            {
                rb.Simulate(deltaTime);
            }

            Entry[] es = new Entry[cols.Count];
            Dictionary<Collider2D, Vector2> centers = new Dictionary<Collider2D, Vector2>(ReferenceEqualityComparer.Instance);
            float jump = 5f + 100f * deltaTime;
            for (int i = 0; i < es.Length; i++)
            {
                Entry e = new Entry();
                e.col = cols[i];
                e.body = e.col.GetComponentInParent<Rigidbody2D>();
                e.shape = e.col.GetShape();
                Vector2 p;
                e.prev = prevCenters.TryGetValue(e.col, out p) && Vector2.Sub(p, e.shape.c).magnitude <= jump ? p : e.shape.c;
                e.minX = Math.Min(e.prev.x, e.shape.c.x) - e.shape.hx;
                e.maxX = Math.Max(e.prev.x, e.shape.c.x) + e.shape.hx;
                e.minY = Math.Min(e.prev.y, e.shape.c.y) - e.shape.hy;
                e.maxY = Math.Max(e.prev.y, e.shape.c.y) + e.shape.hy;
                es[i] = e;
                centers[e.col] = e.shape.c;
            }
            prevCenters = centers;
            Array.Sort(es, (a, b) => a.minX.CompareTo(b.minX));

            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>(new PairComparer());
            List<(Collider2D, Collider2D)> began = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < es.Length; i++)
            {
                for (int j = i + 1; j < es.Length && es[j].minX <= es[i].maxX; j++)
                {
                    Entry a = es[i], b = es[j];
                    if (a.maxY < b.minY || b.maxY < a.minY || ReferenceEquals(a.col.gameObject, b.col.gameObject)
                        || (a.body != null && ReferenceEquals(a.body, b.body)))
                    {
                        continue;
                    }
                    var key = (a.col, b.col);
                    bool overlapNow = Shape2D.Overlap(a.shape, b.shape);
                    if (overlapNow)
                    {
                        now.Add(key);
                    }
                    if (touching.Contains(key))
                    {
                        continue;
                    }
                    if (overlapNow || Swept(a, b))
                    {
                        began.Add(key);
                    }
                }
            }
            touching = now;

            foreach (var pair in began)
            {
                Report(pair.Item1, pair.Item2);
                Report(pair.Item2, pair.Item1);
            }
        }

        static bool Swept(Entry a, Entry b)
        {
            Vector2 da = Vector2.Sub(a.shape.c, a.prev), db = Vector2.Sub(b.shape.c, b.prev);
            float rel = Vector2.Sub(da, db).magnitude;
            float size = Math.Min(Math.Min(a.shape.hx, a.shape.hy), Math.Min(b.shape.hx, b.shape.hy));
            float step = Math.Max(0.005f, Math.Min(SubStep, size));
            int n = Math.Min(2000, (int)Math.Ceiling(rel / step));
            for (int k = 0; k < n; k++)
            {
                float t = (float)k / n;
                if (Shape2D.Overlap(a.shape.At(a.prev + da * t), b.shape.At(b.prev + db * t)))
                {
                    return true;
                }
            }
            return false;
        }

        static void Report(Collider2D self, Collider2D other)
        {
            if (!self.Usable || !other.Usable)
            {
                return;
            }
            GameObject go = self.gameObject;
            go.Message("OnTriggerEnter2D", other);
            Rigidbody2D rb = self.GetComponentInParent<Rigidbody2D>();
            if (rb != null && !ReferenceEquals(rb.gameObject, go) && self.Usable && other.Usable)
            {
                rb.gameObject.Message("OnTriggerEnter2D", other);
            }
        }

        static bool InMask(Collider2D c, int layerMask)
        {
            return ((1 << c.gameObject.layer) & layerMask) != 0;
        }

        static float RayBox(Vector2 o, Vector2 d, Vector2 c, float hx, float hy)
        {
            float t0 = 0f, t1 = float.PositiveInfinity;
            float[] os = { o.x - c.x, o.y - c.y }, ds = { d.x, d.y }, hs = { hx, hy };
            for (int i = 0; i < 2; i++)
            {
                if (Math.Abs(ds[i]) < 1e-9f)
                {
                    if (Math.Abs(os[i]) > hs[i])
                    {
                        return -1f;
                    }
                    continue;
                }
                float a = (-hs[i] - os[i]) / ds[i], b = (hs[i] - os[i]) / ds[i];
                t0 = Math.Max(t0, Math.Min(a, b));
                t1 = Math.Min(t1, Math.Max(a, b));
                if (t0 > t1)
                {
                    return -1f;
                }
            }
            return t0;
        }

        static float RayCircle(Vector2 o, Vector2 d, Vector2 c, float r)
        {
            Vector2 m = Vector2.Sub(o, c);
            float cc = Vector2.Dot(m, m) - r * r;
            if (cc <= 0f)
            {
                return 0f;
            }
            float b = Vector2.Dot(m, d);
            float disc = b * b - cc;
            if (b > 0f || disc < 0f)
            {
                return -1f;
            }
            return -b - (float)Math.Sqrt(disc);
        }

        static float Cast(Shape2D s, Vector2 o, Vector2 d, float radius)
        {
            if (s.circle)
            {
                return RayCircle(o, d, s.c, s.r + radius);
            }
            float best = Min(-1f, RayBox(o, d, s.c, s.hx + radius, s.hy));
            if (radius > 0f)
            {
                best = Min(best, RayBox(o, d, s.c, s.hx, s.hy + radius));
                for (int i = 0; i < 4; i++)
                {
                    Vector2 corner = new Vector2(s.c.x + (i % 2 == 0 ? s.hx : -s.hx), s.c.y + (i < 2 ? s.hy : -s.hy));
                    best = Min(best, RayCircle(o, d, corner, radius));
                }
            }
            return best;
        }

        static float Min(float a, float b)
        {
            return a < 0f ? b : (b < 0f ? a : Math.Min(a, b));
        }

        static List<RaycastHit2D> CastAll(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
        {
            Vector2 d = direction.normalized;
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            foreach (Collider2D c in ActiveColliders())
            {
                if (!InMask(c, layerMask))
                {
                    continue;
                }
                Shape2D s = c.GetShape();
                float t = Cast(s, origin, d, radius);
                if (t >= 0f && t <= distance)
                {
                    Vector2 centre = origin + d * t;
                    hits.Add(new RaycastHit2D(c, radius > 0f ? s.Closest(centre) : centre, t));
                }
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            List<RaycastHit2D> hits = CastAll(origin, 0f, direction, distance, layerMask);
            return hits.Count > 0 ? hits[0] : new RaycastHit2D();
        }

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            return CastAll(origin, 0f, direction, distance, layerMask).ToArray();
        }

        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
        {
            List<RaycastHit2D> hits = CastAll(origin, radius, direction, distance, layerMask);
            return hits.Count > 0 ? hits[0] : new RaycastHit2D();
        }

        public static RaycastHit2D GetRayIntersection(Ray ray, float distance, int layerMask)
        {
            Vector2 o = new Vector2(ray.origin.x, ray.origin.y), dxy = new Vector2(ray.direction.x, ray.direction.y);
            float m = dxy.magnitude;
            if (m > 1e-5f)
            {
                // A ray with an xy component is cast in the plane with z ignored, while Unity
                // intersects the 3D ray with each collider's plane.
                return Raycast(o, dxy, float.IsInfinity(distance) ? distance : distance * m, layerMask);
            }
            // A ray along z takes the containing collider with the smallest z and never checks
            // distance, while Unity leaves out hits beyond distance.
            RaycastHit2D best = new RaycastHit2D();
            float bestZ = float.PositiveInfinity;
            foreach (Collider2D c in ActiveColliders())
            {
                float z = c.transform.position.z;
                if (InMask(c, layerMask) && z < bestZ && c.GetShape().Contains(o))
                {
                    bestZ = z;
                    best = new RaycastHit2D(c, o, Math.Abs(z - ray.origin.z));
                }
            }
            return best;
        }
    }
}
