// Stand-in for Unity's player loop: lifecycle messages, Invoke, coroutines, deferred Destroy and the frame order (host/test API).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using DG.Tweening;

namespace UnityEngine
{
    public static class Engine
    {
        public static int exceptionCount;
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly Dictionary<(Type, string, Type), MethodInfo> methods = new Dictionary<(Type, string, Type), MethodInfo>();
        static List<Action> nextFrame = new List<Action>();
        static int frame, invokeIds;
        static bool inStep, pastEof;
        const int Next = 0, Seconds = 1, EndOfFrame = 2, Child = 3;

        sealed class Invocation
        {
            internal MonoBehaviour owner;
            internal string name;
            internal float due, rate;
            internal int id;
        }

        public static void Reset(string prefsFile)
        {
            foreach (GameObject g in live)
            {
                g.destroyed = true;
                foreach (Component c in g.components)
                {
                    c.destroyed = true;
                }
            }
            live.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingDestroy.Clear();
            pendingStart.Clear();
            nextFrame.Clear();
            frame = 0;
            exceptionCount = 0;
            Time.Reset();
            Input.Reset();
            Screen.Reset();
            DOTween.Reset();
            Physics2D.Reset();
            SdkStandIns.Reset();
            PlayerPrefs.Load(prefsFile);
        }

        static List<GameObject> live { get { return GameObject.live; } }

        public static void MakePrefab(GameObject root)
        {
            SetAsset(root, true);
            SyncTree(root);
        }

        internal static void NextFrame(Action action)
        {
            nextFrame.Add(action);
        }

        public static void Run(float seconds, float dt = 1f / 60f)
        {
            int n = (int)Math.Ceiling(seconds / dt - 1e-3);
            for (int i = 0; i < n; i++)
            {
                Step(dt);
            }
        }

        public static void Quit()
        {
            // Only OnApplicationQuit is sent before saving prefs. Unity also tears the scene down
            // on quit, sending OnDisable and OnDestroy.
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.destroyed && mb.go.activeInHierarchy)
                {
                    Call(mb, "OnApplicationQuit");
                }
            }
            PlayerPrefs.Save();
        }

        public static void Step(float dt = 1f / 60f)
        {
            frame++;
            inStep = true;
            pastEof = false;
            Input.NewFrame();
            List<Action> actions = nextFrame;
            nextFrame = new List<Action>();
            foreach (Action a in actions)
            {
                Guard(a);
            }
            Time.Advance(dt);
            for (int n = 0; pendingStart.Count > 0 && n < 100; n++)
            {
                MonoBehaviour[] starting = pendingStart.ToArray();
                pendingStart.Clear();
                foreach (MonoBehaviour mb in starting)
                {
                    if (mb.isOn && !mb.started && !mb.destroyed)
                    {
                        mb.started = true;
                        Call(mb, "Start", true);
                    }
                }
            }
            if (Time.deltaTime > 0f)
            {
                // Physics is stepped once per frame by the scaled frame delta, and no FixedUpdate
                // message is sent. Unity steps physics at fixed time intervals, zero or more times
                // a frame, and calls FixedUpdate before each step.
                Guard(() => Physics2D.Step(Time.deltaTime));
            }
            Each("Update");
            RunInvokes();
            Resume(false);
            Guard(() => DOTween.Step(Time.deltaTime, Time.unscaledDeltaTime));
            Each("LateUpdate");
            // OnGUI is called once per frame like the other messages. Unity may call it several
            // times a frame, once per GUI event such as layout, repaint and input.
            Each("OnGUI");
            pastEof = true;
            Resume(true);
            for (int n = 0; pendingDestroy.Count > 0 && n < 100; n++)
            {
                Object[] dying = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in dying)
                {
                    DestroyNow(o);
                }
            }
            inStep = false;
        }

        static void Guard(Action a)
        {
            try
            {
                a();
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        internal static void Report(Exception e)
        {
            exceptionCount++;
            Console.WriteLine("Exception: " + e);
        }

        static void Each(string name)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.isOn && mb.started && !mb.destroyed)
                {
                    Call(mb, name);
                }
            }
        }

        // Finds an instance method by name on the type or its bases (any access): with one parameter taking argType, else none.
        internal static MethodInfo Find(Type type, string name, Type argType)
        {
            MethodInfo found;
            if (methods.TryGetValue((type, name, argType), out found))
            {
                return found;
            }
            for (int pass = argType == null ? 1 : 0; pass < 2 && found == null; pass++)
            {
                for (Type t = type; t != null && t != typeof(object) && found == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name != name || m.IsGenericMethodDefinition)
                        {
                            continue;
                        }
                        ParameterInfo[] ps = m.GetParameters();
                        if (pass == 0 ? ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(argType) : ps.Length == 0)
                        {
                            found = m;
                            break;
                        }
                    }
                }
            }
            methods[(type, name, argType)] = found;
            return found;
        }

        static void Run(MonoBehaviour mb, MethodInfo m, object[] args, bool coroutine)
        {
            try
            {
                IEnumerator e = m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null) as IEnumerator;
                if (coroutine && e != null)
                {
                    StartCoroutine(mb, e);
                }
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        static void Call(MonoBehaviour mb, string name, bool coroutine = false)
        {
            MethodInfo m = Find(mb.GetType(), name, null);
            if (m != null)
            {
                Run(mb, m, null, coroutine);
            }
        }

        internal static int Send(GameObject g, string name, object arg, bool hasArg, bool onlyEnabled)
        {
            if (!g.activeInHierarchy)
            {
                return 0;
            }
            int n = 0;
            foreach (Component c in g.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (ReferenceEquals(mb, null) || mb.destroyed || (onlyEnabled && !mb.enabled))
                {
                    continue;
                }
                MethodInfo m = Find(mb.GetType(), name, hasArg ? (arg == null ? typeof(object) : arg.GetType()) : null);
                if (m != null)
                {
                    n++;
                    Run(mb, m, m.GetParameters().Length == 1 ? new object[] { arg } : null, true);
                }
            }
            return n;
        }

        // Lifecycle: Awake when first active in hierarchy, OnEnable/OnDisable as enabled-and-active changes; inactive stops coroutines.
        internal static void Sync(MonoBehaviour mb)
        {
            if (mb.destroyed)
            {
                return;
            }
            GameObject g = mb.go;
            if (!mb.awoken && g.activeInHierarchy)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            bool on = g.activeInHierarchy && mb.enabled;
            if (on && !mb.isOn)
            {
                mb.isOn = true;
                if (!mb.started)
                {
                    pendingStart.Add(mb);
                }
                Call(mb, "OnEnable");
            }
            else if (!on && mb.isOn)
            {
                mb.isOn = false;
                Call(mb, "OnDisable");
            }
            if (!g.activeInHierarchy)
            {
                StopCoroutines(mb, null, null);
            }
        }

        static List<GameObject> Tree(GameObject root)
        {
            List<Transform> ts = new List<Transform>();
            root.Collect(true, ts);
            return ts.ConvertAll(t => t.go);
        }

        static List<MonoBehaviour> TreeBehaviours(GameObject root)
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            root.Collect(true, list);
            return list;
        }

        internal static void SyncTree(GameObject root)
        {
            foreach (MonoBehaviour mb in TreeBehaviours(root))
            {
                Sync(mb);
            }
        }

        internal static void Added(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (!ReferenceEquals(mb, null))
            {
                if (!c.go.prefab)
                {
                    behaviours.Add(mb);
                }
                Sync(mb);
            }
        }

        // Moves a tree in or out of the scene (prefab assets get no lifecycle and are not in GameObject.live).
        internal static void SetAsset(GameObject root, bool asset)
        {
            foreach (GameObject g in Tree(root))
            {
                if (g.prefab == asset)
                {
                    continue;
                }
                g.prefab = asset;
                if (asset)
                {
                    RemoveRef(live, g);
                }
                else
                {
                    live.Add(g);
                }
                foreach (Component c in g.components)
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (ReferenceEquals(mb, null))
                    {
                        continue;
                    }
                    if (asset)
                    {
                        RemoveRef(behaviours, mb);
                    }
                    else
                    {
                        behaviours.Add(mb);
                    }
                }
            }
        }

        internal static void RemoveRef<T>(List<T> list, T item) where T : class
        {
            int i = list.FindIndex(x => ReferenceEquals(x, item));
            if (i >= 0)
            {
                list.RemoveAt(i);
            }
        }

        internal static void Destroy(Object obj)
        {
            if (obj != null && !pendingDestroy.Exists(o => ReferenceEquals(o, obj)))
            {
                pendingDestroy.Add(obj);
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            GameObject g = obj as GameObject;
            Component comp = obj as Component;
            if (!ReferenceEquals(g, null))
            {
                DestroyTree(g);
            }
            else if (comp is Transform)
            {
                Debug.Log("Destroying the transform component is not permitted.");
            }
            else if (!ReferenceEquals(comp, null))
            {
                MonoBehaviour mb = comp as MonoBehaviour;
                if (!ReferenceEquals(mb, null))
                {
                    if (mb.isOn)
                    {
                        mb.isOn = false;
                        Call(mb, "OnDisable");
                    }
                    if (mb.awoken)
                    {
                        Call(mb, "OnDestroy");
                    }
                    Forget(mb);
                }
                RemoveRef(comp.go.components, comp);
                comp.destroyed = true;
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void DestroyTree(GameObject root)
        {
            List<GameObject> tree = Tree(root);
            List<MonoBehaviour> mbs = TreeBehaviours(root);
            foreach (GameObject g in tree)
            {
                g.dying = true;
            }
            foreach (MonoBehaviour mb in mbs)
            {
                Sync(mb);
            }
            foreach (MonoBehaviour mb in mbs)
            {
                if (mb.awoken && !mb.destroyed)
                {
                    Call(mb, "OnDestroy");
                }
            }
            Transform p = root.transform.parentT;
            if (!ReferenceEquals(p, null))
            {
                RemoveRef(p.children, root.transform);
            }
            foreach (GameObject g in tree)
            {
                RemoveRef(live, g);
                foreach (Component c in g.components)
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (!ReferenceEquals(mb, null))
                    {
                        Forget(mb);
                    }
                    c.destroyed = true;
                }
                g.destroyed = true;
            }
        }

        static void Forget(MonoBehaviour mb)
        {
            RemoveRef(behaviours, mb);
            CancelInvokes(mb, null);
            StopCoroutines(mb, null, null);
        }

        // Invoke: scaled time; fires even on disabled or inactive behaviours, as Unity does.
        internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate)
        {
            if (Find(mb.GetType(), name, null) == null)
            {
                Debug.Log("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called.");
                return;
            }
            invokes.Add(new Invocation { owner = mb, name = name, due = Time.time + time, rate = rate, id = invokeIds++ });
        }

        internal static void CancelInvokes(MonoBehaviour mb, string name)
        {
            invokes.RemoveAll(i => ReferenceEquals(i.owner, mb) && (name == null || i.name == name));
        }

        static void RunInvokes()
        {
            int limit = invokeIds;
            for (int guard = 0; guard < 10000; guard++)
            {
                Invocation best = null;
                foreach (Invocation inv in invokes)
                {
                    if (inv.id < limit && inv.due <= Time.time && (best == null || inv.due < best.due))
                    {
                        best = inv;
                    }
                }
                if (best == null)
                {
                    return;
                }
                if (best.rate > 0f)
                {
                    best.due += best.rate;
                }
                else
                {
                    invokes.Remove(best);
                }
                if (!best.owner.destroyed)
                {
                    Call(best.owner, best.name);
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null)
            {
                return null;
            }
            if (!mb.go.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = mb, routine = routine };
            coroutines.Add(co);
            mb.routines++;
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            if (co.done)
            {
                return;
            }
            if (!more)
            {
                Stop(co);
                foreach (Coroutine w in co.waiters.ToArray())
                {
                    if (!w.done)
                    {
                        Advance(w);
                    }
                }
                return;
            }
            object y = co.routine.Current;
            co.frame = frame;
            co.kind = Next;
            Coroutine child = y as Coroutine;
            IEnumerator nested = y as IEnumerator;
            if (y is WaitForSeconds)
            {
                co.kind = Seconds;
                co.until = Time.time + ((WaitForSeconds)y).seconds;
            }
            else if (y is WaitForEndOfFrame)
            {
                co.kind = EndOfFrame;
                co.frame = inStep && !pastEof ? frame : frame + 1;
            }
            else if (nested != null)
            {
                child = StartCoroutine(co.owner, nested);
            }
            if (child != null && !child.done)
            {
                co.kind = Child;
                child.waiters.Add(co);
            }
        }

        static void Stop(Coroutine co)
        {
            if (!co.done)
            {
                co.done = true;
                co.owner.routines--;
                coroutines.Remove(co);
            }
        }

        internal static void StopCoroutines(MonoBehaviour mb, IEnumerator routine, Coroutine one)
        {
            if (mb.routines == 0)
            {
                return;
            }
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (ReferenceEquals(co.owner, mb) && (routine == null || ReferenceEquals(co.routine, routine)) && (one == null || co == one))
                {
                    Stop(co);
                }
            }
        }

        static void Resume(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done)
                {
                    continue;
                }
                bool ready = endOfFrame ? co.kind == EndOfFrame && frame >= co.frame
                    : (co.kind == Next || (co.kind == Seconds && Time.time >= co.until)) && frame > co.frame;
                if (ready)
                {
                    Advance(co);
                }
            }
        }
    }
}
