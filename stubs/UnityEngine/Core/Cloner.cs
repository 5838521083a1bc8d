// Stand-in for Unity's serialization side: Instantiate's deep copy of an object tree and the defaults a scene leaves in serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, List<FieldInfo>> copied = new Dictionary<Type, List<FieldInfo>>();
        static readonly Dictionary<Type, List<FieldInfo>> serialized = new Dictionary<Type, List<FieldInfo>>();

        static bool IsCore(Type t)
        {
            return t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour);
        }

        static bool IsUserClass(Type t)
        {
            string a = t.Assembly.GetName().Name;
#pragma warning disable SYSLIB0050
            return t.IsClass && t.IsSerializable && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t)
                && !(a.StartsWith("System") || a.StartsWith("Microsoft") || a == "mscorlib" || a == "netstandard" || a.StartsWith("Newtonsoft") || a.StartsWith("LitJson"));
#pragma warning restore SYSLIB0050
        }

        static bool IsList(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        }

        static List<FieldInfo> FieldsOf(Type type, bool onlySerialized)
        {
            Dictionary<Type, List<FieldInfo>> cache = onlySerialized ? serialized : copied;
            List<FieldInfo> list;
            if (cache.TryGetValue(type, out list))
            {
                return list;
            }
            list = new List<FieldInfo>();
            for (Type t = type; !IsCore(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false))
                    {
                        continue;
                    }
                    if (!onlySerialized || ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsInitOnly))
                    {
                        list.Add(f);
                    }
                }
            }
            cache[type] = list;
            return list;
        }

        static object Create(Type t)
        {
            return t.GetConstructor(Fields & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
        }

        internal static Object Instantiate(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
        {
            if (ReferenceEquals(original, null) || original.destroyed)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            Component comp = original as Component;
            GameObject root = ReferenceEquals(comp, null) ? original as GameObject : comp.go;
            if (ReferenceEquals(root, null))
            {
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<Component> pairs = new List<Component>();
            GameObject clone = CloneTree(root, parent, map, pairs);
            foreach (Component c in pairs)
            {
                Component n = (Component)map[c];
                // Every instance field not marked [NonSerialized] is copied from the original to
                // its clone, private and readonly ones included. Unity's Instantiate carries over
                // only serialized fields.
                foreach (FieldInfo f in FieldsOf(c.GetType(), false))
                {
                    f.SetValue(n, Copy(f.GetValue(c), map));
                }
            }
            clone.name = root.name + "(Clone)";
            if (ReferenceEquals(parent, null))
            {
                // Unlike Unity, which keeps the full 3D rotation, the clone's rotation is reduced
                // to its z Euler angle here.
                clone.transform.localPos = placed ? position : root.transform.position;
                clone.transform.localAngle = placed ? rotation.eulerAngles.z : root.transform.worldAngle;
            }
            // When a parent is given, the clone keeps the source's local position and angle and
            // the position and rotation arguments go unused. Unity instead puts a placed clone at
            // the given world position and rotation.
            if (ReferenceEquals(parent, null) || !parent.go.prefab)
            {
                Engine.SetAsset(clone, false);
            }
            Engine.SyncTree(clone);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> pairs)
        {
            GameObject g = new GameObject(src.name, true);
            map[src] = g;
            map[src.transform] = g.transform;
            g.active = src.active;
            g.tag = src.tag;
            g.layer = src.layer;
            Transform st = src.transform, t = g.transform;
            t.localPos = st.localPos;
            t.localAngle = st.localAngle;
            t.scale = st.scale;
            ((RectTransform)t).size = ((RectTransform)st).size;
            if (!ReferenceEquals(parent, null))
            {
                t.parentT = parent;
                parent.children.Add(t);
            }
            foreach (Component c in src.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                g.Attach(n);
                Behaviour b = c as Behaviour;
                if (!ReferenceEquals(b, null))
                {
                    ((Behaviour)n).m_Enabled = b.m_Enabled;
                }
                map[c] = n;
                pairs.Add(c);
            }
            foreach (Transform child in st.children)
            {
                CloneTree(child.go, t, map, pairs);
            }
            return g;
        }

        // Objects inside the cloned tree are remapped, lists/arrays copied, [Serializable] plain classes deep-copied, the rest shared.
        static object Copy(object v, Dictionary<object, object> map)
        {
            object done;
            if (v == null)
            {
                return null;
            }
            if (map.TryGetValue(v, out done))
            {
                return done;
            }
            Type t = v.GetType();
            Delegate d = v as Delegate;
            if (d != null)
            {
                return d.Target != null && d.GetInvocationList().Length == 1 && map.TryGetValue(d.Target, out done)
                    ? Delegate.CreateDelegate(t, done, d.Method) : v;
            }
            if (t.IsArray && t.GetArrayRank() == 1)
            {
                Array a = (Array)v;
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = n;
                for (int i = 0; i < a.Length; i++)
                {
                    n.SetValue(Copy(a.GetValue(i), map), i);
                }
                return n;
            }
            if (IsList(t))
            {
                IList l = (IList)v;
                IList n = (IList)Activator.CreateInstance(t, l.Count);
                map[v] = n;
                foreach (object item in l)
                {
                    n.Add(Copy(item, map));
                }
                return n;
            }
            if (IsUserClass(t))
            {
                object n = Create(t);
                map[v] = n;
                foreach (FieldInfo f in FieldsOf(t, false))
                {
                    f.SetValue(n, Copy(f.GetValue(v), map));
                }
                return n;
            }
            return v;
        }

        // AddComponent: null serialized fields get what a scene would hold; Stubs components/GameObjects become blank children.
        internal static void Fill(Component c, bool makeChildren)
        {
            FillFields(c, c.go, makeChildren, new HashSet<Type>());
        }

        static void FillFields(object target, GameObject owner, bool makeChildren, HashSet<Type> path)
        {
            foreach (FieldInfo f in FieldsOf(target.GetType(), true))
            {
                if (!f.FieldType.IsValueType && f.GetValue(target) == null)
                {
                    object v = Default(f.FieldType, f.Name, owner, makeChildren, path);
                    if (v != null)
                    {
                        f.SetValue(target, v);
                    }
                }
            }
        }

        static object Default(Type t, string name, GameObject owner, bool makeChildren, HashSet<Type> path)
        {
            if (t == typeof(string))
            {
                return "";
            }
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 ? Array.CreateInstance(t.GetElementType(), 0) : null;
            }
            if (IsList(t))
            {
                return Activator.CreateInstance(t);
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                if (t.Assembly != typeof(Object).Assembly || t.IsAbstract)
                {
                    return null;
                }
                if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
                {
                    if (!makeChildren || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour))
                    {
                        return null;
                    }
                    // A null GameObject, Transform or engine component field gets a new child
                    // GameObject named after the field. Unity's AddComponent creates no objects
                    // for such fields and leaves them null.
                    GameObject child = new GameObject(name);
                    child.transform.SetParent(owner.transform, false);
                    if (t == typeof(GameObject))
                    {
                        return child;
                    }
                    return typeof(Transform).IsAssignableFrom(t) ? child.transform : (object)child.AddComponent(t, false);
                }
                ConstructorInfo ctor = t.GetConstructor(Type.EmptyTypes);
                return ctor != null ? ctor.Invoke(null) : null;
            }
            if (IsUserClass(t) && t.GetConstructor(Fields & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null && path.Add(t))
            {
                object o = Activator.CreateInstance(t, true);
                FillFields(o, owner, makeChildren, path);
                path.Remove(t);
                return o;
            }
            return null;
        }
    }
}
