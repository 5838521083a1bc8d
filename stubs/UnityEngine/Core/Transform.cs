// Stand-in for Unity's Transform and RectTransform: a 2D hierarchy (position, z rotation, scale; world = parent x local).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPos;
        internal float localAngle;
        internal Vector3 scale = new Vector3(1f, 1f, 1f);

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Vector3 localScale { get { return scale; } set { scale = value; } }
        public Transform parent { get { return parentT; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        internal float worldAngle
        {
            get { return ReferenceEquals(parentT, null) ? localAngle : parentT.worldAngle + localAngle; }
        }

        internal Vector3 lossyScale
        {
            get { return ReferenceEquals(parentT, null) ? scale : Mul(parentT.lossyScale, scale); }
        }

        static Vector3 Mul(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        static float Div(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }

        internal Vector3 TransformPoint(Vector3 p)
        {
            for (Transform t = this; !ReferenceEquals(t, null); t = t.parentT)
            {
                p = t.localPos + Vector3.RotateZ(Mul(t.scale, p), t.localAngle);
            }
            return p;
        }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            if (!ReferenceEquals(parentT, null))
            {
                p = parentT.InverseTransformPoint(p);
            }
            Vector3 q = Vector3.RotateZ(p - localPos, -localAngle);
            return new Vector3(Div(q.x, scale.x), Div(q.y, scale.y), Div(q.z, scale.z));
        }

        public Vector3 position
        {
            get { return ReferenceEquals(parentT, null) ? localPos : parentT.TransformPoint(localPos); }
            set { localPos = ReferenceEquals(parentT, null) ? value : parentT.InverseTransformPoint(value); }
        }

        public Vector3 eulerAngles
        {
            get
            {
                float a = worldAngle % 360f;
                return new Vector3(0f, 0f, a < 0f ? a + 360f : a);
            }
            // The x and y angles are dropped, and the getter reports them as zero, unlike Unity's
            // full 3D rotation.
            set { localAngle = value.z - (ReferenceEquals(parentT, null) ? 0f : parentT.worldAngle); }
        }

        public Quaternion rotation
        {
            // Only the z angle is kept and there is no getter, unlike Unity.
            set { eulerAngles = value.eulerAngles; }
        }

        public Vector3 up { get { return Vector3.RotateZ(new Vector3(0f, 1f, 0f), worldAngle); } }

        public void Translate(Vector3 translation)
        {
            position = position + Vector3.RotateZ(translation, worldAngle);
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 wp = position, ws = lossyScale;
            float wa = worldAngle;
            if (!ReferenceEquals(parentT, null))
            {
                Engine.RemoveRef(parentT.children, this);
            }
            parentT = parent;
            if (!ReferenceEquals(parent, null))
            {
                parent.children.Add(this);
            }
            if (worldPositionStays)
            {
                Vector3 ps = ReferenceEquals(parent, null) ? new Vector3(1f, 1f, 1f) : parent.lossyScale;
                scale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
                localAngle = wa - (ReferenceEquals(parent, null) ? 0f : parent.worldAngle);
                position = wp;
            }
            if (!ReferenceEquals(parent, null) && parent.go.prefab != go.prefab)
            {
                Engine.SetAsset(go, parent.go.prefab);
            }
            Engine.SyncTree(go);
        }
    }

    public class RectTransform : Transform
    {
        internal Vector2 size = new Vector2(100f, 100f);

        public Vector2 anchoredPosition
        {
            // Read straight from localPosition with no anchors or pivot, unlike Unity.
            get { return new Vector2(localPos.x, localPos.y); }
            set { localPos = new Vector3(value.x, value.y, localPos.z); }
        }

        public Vector2 sizeDelta { get { return size; } set { size = value; } }
        /// <summary>
        /// The rect always starts at the origin, while Unity offsets it by the pivot, so width 100
        /// with the default centre pivot gives x = -50 there.
        /// </summary>
        public Rect rect { get { return new Rect(0f, 0f, size.x, size.y); } }
    }
}
