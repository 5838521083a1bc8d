// Stand-in for Unity's Ray (origin, direction) and LayerMask (bit mask of layers).
namespace UnityEngine
{
    public struct Ray
    {
        /// <summary>
        /// Unity exposes origin and direction as public properties, but here they are internal
        /// fields.
        /// </summary>
        internal Vector3 origin;
        internal Vector3 direction;

        internal Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct LayerMask
    {
        int mask;

        internal LayerMask(int mask)
        {
            this.mask = mask;
        }

        public static implicit operator int(LayerMask mask)
        {
            return mask.mask;
        }

        public static implicit operator LayerMask(int intVal)
        {
            return new LayerMask(intVal);
        }
    }
}
