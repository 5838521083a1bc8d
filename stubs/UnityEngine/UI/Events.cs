// Stand-in for Unity's UnityEngine.Events: UnityAction delegates and UnityEvent with runtime and persistent listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> persistent = new List<UnityAction>();
        [System.NonSerialized] readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        /// <summary>
        /// Unity's UnityEvent has no such public method, because its persistent calls come from
        /// serialized data.
        /// </summary>
        public void AddPersistentListener(UnityAction call)
        {
            persistent.Add(call);
        }

        public int GetPersistentEventCount()
        {
            return persistent.Count;
        }

        public void Invoke()
        {
            List<UnityAction> calls = new List<UnityAction>(persistent);
            calls.AddRange(listeners);
            foreach (UnityAction call in calls)
            {
                call();
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        [System.NonSerialized] readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        /// <summary>
        /// Unity's UnityEvent&lt;T0&gt; constructor and Invoke are public, but here both are
        /// internal.
        /// </summary>
        internal UnityEvent()
        {
        }

        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        internal void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray())
            {
                call(arg0);
            }
        }
    }
}
