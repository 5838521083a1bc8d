// Stand-in for Unity's Rect (x, y, width, height) and Bounds (center, size).
namespace UnityEngine
{
    public struct Rect
    {
        internal float x;
        internal float y;
        float w;
        float h;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            w = width;
            h = height;
        }

        public float width { get { return w; } }
        public float height { get { return h; } }
    }

    public struct Bounds
    {
        internal Vector3 center;
        Vector3 s;

        internal Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            s = size;
        }

        public Vector3 size { get { return s; } }
    }
}
