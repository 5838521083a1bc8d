// Stand-in for Unity's GameObject: component list, active state, tags/layers, component searches and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal bool active = true;
        internal bool prefab;
        internal bool dying;
        readonly Transform m_Transform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            prefab = asset;
            // Every object gets a RectTransform, while Unity gives a plain Transform to objects
            // that are not UI.
            m_Transform = new RectTransform();
            Attach(m_Transform);
            if (!asset)
            {
                live.Add(this);
            }
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// The tag getter is internal, unlike Unity, where game code can read tag.
        /// </summary>
        public string tag { internal get; set; } = "Untagged";
        public int layer { internal get; set; }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return !prefab && !dying && !destroyed && activeChain; } }

        internal bool activeChain
        {
            get
            {
                for (Transform t = m_Transform; !ReferenceEquals(t, null); t = t.parentT)
                {
                    if (!t.go.active)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value || destroyed)
            {
                return;
            }
            active = value;
            Engine.SyncTree(this);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            Collect(includeInactive, list);
            return list.ToArray();
        }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result)
        {
            result.Clear();
            Collect(includeInactive, result);
        }

        internal void Collect<T>(bool includeInactive, List<T> result)
        {
            if (includeInactive || activeChain)
            {
                Walk(includeInactive, result);
            }
        }

        void Walk<T>(bool includeInactive, List<T> result)
        {
            foreach (Component c in components)
            {
                if (c is T)
                {
                    result.Add((T)(object)c);
                }
            }
            foreach (Transform t in m_Transform.children)
            {
                if (includeInactive || t.go.active)
                {
                    t.go.Walk(includeInactive, result);
                }
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T), true);
        }

        internal Component AddComponent(Type type, bool fillChildren)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Cloner.Fill(c, fillChildren);
            Engine.Added(c);
            return c;
        }

        /// <summary>
        /// A tag that no object uses gives an empty array, while Unity throws for a tag not defined
        /// in its tag manager.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return live.FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }

        internal void Message(string methodName, object arg)
        {
            Engine.Send(this, methodName, arg, true, true);
        }
    }
}
