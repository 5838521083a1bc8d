// Stand-in for Unity's Rect and Bounds: only the sizes are kept (nothing reads positions).
namespace UnityEngine
{
    public struct Rect
    {
        public Rect(float x, float y, float width, float height)
        {
            this.width = width;
            this.height = height;
        }

        public float width { get; }
        public float height { get; }
    }

    public struct Bounds
    {
        internal Bounds(Vector3 size)
        {
            this.size = size;
        }

        public Vector3 size { get; }
    }
}
