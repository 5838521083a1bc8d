// Stand-in for Unity's Component, Behaviour and MonoBehaviour (Invoke and coroutines run in Engine) plus the yield instructions.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public Transform transform { get { return go.transform; } }
        public GameObject gameObject { get { return go; } }
        /// <summary>
        /// Unlike Unity, where Component.tag can also be set, the tag is read-only here.
        /// </summary>
        public string tag { get { return go.tag; } }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            List<T> list = new List<T>();
            go.Collect(false, list);
            return list.Count > 0 ? list[0] : default(T);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; !ReferenceEquals(t, null); t = t.parentT)
            {
                T c = t.go.GetComponent<T>();
                if (c != null)
                {
                    return c;
                }
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return go.GetComponentsInChildren<T>();
        }

        public bool CompareTag(string tag)
        {
            return go.tag == tag;
        }

        public void SendMessage(string methodName)
        {
            if (Engine.Send(go, methodName, null, false, false) == 0 && go.activeInHierarchy)
            {
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }

        public void BroadcastMessage(string methodName)
        {
            List<Transform> all = new List<Transform>();
            go.Collect(false, all);
            int n = 0;
            foreach (Transform t in all)
            {
                n += Engine.Send(t.go, methodName, null, false, false);
            }
            if (n == 0 && go.activeInHierarchy)
            {
                Debug.Log("BroadcastMessage " + methodName + " has no receiver!");
            }
        }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            // The getter is internal, so code outside this assembly cannot read enabled. In Unity,
            // Behaviour.enabled has a public getter.
            internal get { return m_Enabled; }
            set
            {
                if (m_Enabled != value)
                {
                    m_Enabled = value;
                    MonoBehaviour mb = this as MonoBehaviour;
                    if (!ReferenceEquals(mb, null))
                    {
                        Engine.Sync(mb);
                    }
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal bool isOn;
        internal int routines;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.StopCoroutines(this, routine, null);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (!ReferenceEquals(routine, null))
            {
                Engine.StopCoroutines(this, null, routine);
            }
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this, null, null);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.AddInvoke(this, methodName, time, 0f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            if (repeatRate <= 0.00001f)
            {
                throw new UnityException("Invoke repeat rate has to be larger than 0.00001F");
            }
            Engine.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            Engine.CancelInvokes(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.CancelInvokes(this, methodName);
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal int kind;
        internal int frame;
        internal float until;
        internal readonly List<Coroutine> waiters = new List<Coroutine>();

        internal Coroutine()
        {
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    class UnityException : System.Exception
    {
        internal UnityException(string message) : base(message)
        {
        }
    }
}
