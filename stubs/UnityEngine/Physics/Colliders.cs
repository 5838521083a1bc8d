// Stand-in for Unity's Collider2D, BoxCollider2D, CircleCollider2D and Rigidbody2D (simple 2D shapes and bodies).
using System;

namespace UnityEngine
{
    internal struct Shape2D
    {
        internal Vector2 c;
        internal float hx, hy, r;
        internal bool circle;

        internal Shape2D At(Vector2 center)
        {
            Shape2D s = this;
            s.c = center;
            return s;
        }

        internal static bool Overlap(Shape2D a, Shape2D b)
        {
            if (a.circle && b.circle)
            {
                float rr = a.r + b.r;
                return Vector2.Sub(a.c, b.c).sqrMagnitude < rr * rr;
            }
            if (!a.circle && !b.circle)
            {
                return Math.Abs(a.c.x - b.c.x) < a.hx + b.hx && Math.Abs(a.c.y - b.c.y) < a.hy + b.hy;
            }
            Shape2D box = a.circle ? b : a, cir = a.circle ? a : b;
            return Vector2.Sub(cir.c, box.Closest(cir.c)).sqrMagnitude < cir.r * cir.r;
        }

        internal Vector2 Closest(Vector2 p)
        {
            if (circle)
            {
                Vector2 d = Vector2.Sub(p, c);
                return d.magnitude <= r ? p : c + d.normalized * r;
            }
            return new Vector2(Mathf.Clamp(p.x, c.x - hx, c.x + hx), Mathf.Clamp(p.y, c.y - hy, c.y + hy));
        }

        internal bool Contains(Vector2 p)
        {
            return circle ? Vector2.Sub(p, c).sqrMagnitude <= r * r : Math.Abs(p.x - c.x) <= hx && Math.Abs(p.y - c.y) <= hy;
        }
    }

    public class Collider2D : Behaviour
    {
        /// <summary>
        /// The value is dropped: Physics2D.Step reports every collider as a trigger, while Unity
        /// sends trigger messages only when isTrigger is set.
        /// </summary>
        public bool isTrigger { set { } }

        internal virtual Vector2 LocalSize { get { return Vector2.zero; } }
        internal virtual bool IsCircle { get { return false; } }

        internal bool Usable
        {
            get { return this != null && enabled && gameObject != null && gameObject.activeInHierarchy; }
        }

        internal Shape2D GetShape()
        {
            Transform t = transform;
            Vector3 s = t.lossyScale;
            float ang = t.eulerAngles.z;
            Shape2D sh = new Shape2D();
            sh.c = t.position;
            sh.circle = IsCircle;
            Vector2 ls = LocalSize;
            if (sh.circle)
            {
                sh.r = ls.x * 0.5f * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
                sh.hx = sh.hy = sh.r;
            }
            else
            {
                float hx = Math.Abs(ls.x * s.x) * 0.5f, hy = Math.Abs(ls.y * s.y) * 0.5f;
                double rad = ang * Math.PI / 180.0;
                float co = (float)Math.Abs(Math.Cos(rad)), si = (float)Math.Abs(Math.Sin(rad));
                // A rotated box becomes the axis-aligned box around it, so overlaps and casts
                // cover more area than Unity's exact rotated box.
                sh.hx = co * hx + si * hy;
                sh.hy = si * hx + co * hy;
            }
            return sh;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        Vector2 m_Size = new Vector2(1f, 1f);

        public Vector2 size { set { m_Size = value; } }

        internal override Vector2 LocalSize { get { return m_Size; } }
    }

    public class CircleCollider2D : Collider2D
    {
        float m_Radius = 0.5f;

        public float radius { set { m_Radius = value; } }

        internal override Vector2 LocalSize { get { return new Vector2(m_Radius * 2f, m_Radius * 2f); } }
        internal override bool IsCircle { get { return true; } }
    }

    public class Rigidbody2D : Component
    {
        Vector2 m_Velocity;
        float m_GravityScale = 1f;

        public Vector2 velocity { get { return m_Velocity; } set { m_Velocity = value; } }
        public float angularVelocity { get; set; }
        public float gravityScale { set { m_GravityScale = value; } }

        internal void Simulate(float dt)
        {
            // Gravity is fixed at -9.81 along y and bodies pass through colliders without contact
            // response, unlike Unity.
            m_Velocity.y += -9.81f * m_GravityScale * dt;
            Transform t = transform;
            if (m_Velocity.x != 0f || m_Velocity.y != 0f)
            {
                t.position = t.position + new Vector3(m_Velocity.x * dt, m_Velocity.y * dt, 0f);
            }
            if (angularVelocity != 0f)
            {
                Vector3 e = t.eulerAngles;
                t.eulerAngles = new Vector3(e.x, e.y, e.z + angularVelocity * dt);
            }
        }
    }
}
