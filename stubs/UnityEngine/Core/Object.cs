// Stand-in for Unity's Object: name, Unity's null semantics for destroyed objects, Instantiate and Destroy.
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string m_Name = "";

        public string name
        {
            get
            {
                Component c = this as Component;
                return c != null && !ReferenceEquals(c.go, null) ? c.go.name : m_Name;
            }
            set
            {
                Component c = this as Component;
                if (c != null && !ReferenceEquals(c.go, null))
                {
                    c.go.name = value;
                }
                else
                {
                    m_Name = value;
                }
            }
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            return other == null || !ReferenceEquals(o, null) ? this == o : false;
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }

        internal Object ShallowCopy()
        {
            Object o = (Object)MemberwiseClone();
            o.destroyed = false;
            return o;
        }

        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }

        /// <summary>
        /// Empty body: Unity keeps the target alive across scene loads, while here the call does
        /// nothing.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Instantiate(original, null, false, default(Vector3), default(Quaternion));
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Cloner.Instantiate(original, null, true, position, rotation);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Cloner.Instantiate(original, parent, false, default(Vector3), default(Quaternion));
        }
    }
}
