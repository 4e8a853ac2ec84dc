/* Host-only frame entry: what Unity's player loop does internally. Keeps the live objects, runs one frame
   (time, Start, physics, Update, invokes, coroutines, LateUpdate, end-of-frame coroutines, then destruction
   and scene drop) and finds script messages by name through reflection. */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private sealed class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float due;
            public float rate;
        }

        internal static readonly List<GameObject> _objects = new List<GameObject>();
        private static readonly List<Object> _toDestroy = new List<Object>();
        private static readonly List<Invocation> _invokes = new List<Invocation>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int _frame;
        internal static string _levelToLoad;
        private static bool _inFrame;
        private static bool _endOfFrame;

        public static bool QuitRequested { get; internal set; }

        // Script exceptions logged since the last Reset (Unity logs them and goes on).
        public static readonly List<Exception> Errors = new List<Exception>();

        // The assets Resources has loaded, by path.
        internal static readonly Dictionary<string, Object> _resources = new Dictionary<string, Object>();

        public static void RunFrame(float deltaTime)
        {
            _frame++;
            _inFrame = true;
            Time.Advance(deltaTime);
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b._started && b._awoken && !b._destroyed && b.isActiveAndEnabled)
                {
                    b._started = true;
                    Message(b, "Start");
                }
            }
            // Physics steps once per frame by the frame's own delta, and no FixedUpdate message is
            // sent, unlike Unity, which runs FixedUpdate and physics at a fixed timestep, zero or
            // more times a frame.
            Physics.Simulate(Time.deltaTime);
            RunMessage("Update");
            RunInvokes();
            RunCoroutines();
            RunMessage("LateUpdate");
            _endOfFrame = true;
            RunCoroutines();
            _endOfFrame = false;
            _inFrame = false;
            FlushDestroy();
            // The objects that survive the load get no OnLevelWasLoaded message here, unlike
            // Unity, which sends it to them once the new level is loaded.
            if (_levelToLoad != null)
            {
                string level = _levelToLoad;
                _levelToLoad = null;
                foreach (GameObject go in _objects.ToArray())
                {
                    if (ReferenceEquals(go.transform._parent, null) && !go._keepOnLoad)
                    {
                        DestroyNow(go);
                    }
                }
                Application._loadedLevelName = level;
            }
        }

        public static void Reset()
        {
            for (int pass = 0; pass < 4 && (_objects.Count > 0 || _toDestroy.Count > 0); pass++)
            {
                _toDestroy.Clear();
                foreach (GameObject go in _objects.ToArray())
                {
                    if (ReferenceEquals(go.transform._parent, null))
                    {
                        DestroyNow(go);
                    }
                }
            }
            _objects.Clear();
            _toDestroy.Clear();
            _invokes.Clear();
            _coroutines.Clear();
            _frame = 0;
            _levelToLoad = null;
            _resources.Clear();
            Errors.Clear();
            Application._loadedLevelName = "";
            QuitRequested = false;
            Time.Reset();
            Input.Reset();
        }

        private static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in _objects)
            {
                foreach (Component c in go._components)
                {
                    if (c is MonoBehaviour b)
                    {
                        list.Add(b);
                    }
                }
            }
            return list;
        }

        private static void RunMessage(string method)
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b._started && !b._destroyed && b.isActiveAndEnabled)
                {
                    Message(b, method);
                }
            }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (_methods.TryGetValue((type, name), out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters)
                    {
                        found = m;
                        break;
                    }
                }
            }
            _methods[(type, name)] = found;
            return found;
        }

        // Calls a script method as Unity does: an exception is logged and the frame goes on.
        private static void Call(MethodInfo m, object target, object[] args)
        {
            try
            {
                // When a message method is an iterator, such as a Start that returns IEnumerator,
                // its enumerator is only made and then dropped, so its body never runs, unlike
                // Unity, which runs such a Start as a coroutine.
                m.Invoke(target, m.GetParameters().Length == 0 ? null : args ?? new object[] { null });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
        }

        internal static bool Message(Component target, string method)
        {
            MethodInfo m = FindMethod(target.GetType(), method);
            if (m == null || m.GetParameters().Length != 0)
            {
                return false;
            }
            Call(m, target, null);
            return true;
        }

        internal static void SendMessage(GameObject go, string method, object[] args, bool requireReceiver = true)
        {
            bool received = false;
            if (go.activeInHierarchy)
            {
                foreach (Component c in go._components.ToArray())
                {
                    MethodInfo m = c is MonoBehaviour && !c._destroyed ? FindMethod(c.GetType(), method) : null;
                    if (m != null)
                    {
                        received = true;
                        Call(m, c, args);
                    }
                }
            }
            if (!received && requireReceiver)
            {
                // A missing receiver gets only a plain log line here, unlike Unity, which logs it
                // as an error.
                Debug.Log("SendMessage " + method + " has no receiver on " + go.name);
            }
        }

        internal static List<KeyValuePair<GameObject, bool>> ActiveStates(GameObject root)
        {
            List<KeyValuePair<GameObject, bool>> list = new List<KeyValuePair<GameObject, bool>>();
            AddStates(root, list);
            return list;
        }

        private static void AddStates(GameObject go, List<KeyValuePair<GameObject, bool>> list)
        {
            list.Add(new KeyValuePair<GameObject, bool>(go, go.activeInHierarchy));
            foreach (Transform child in go.transform._children)
            {
                AddStates(child._gameObject, list);
            }
        }

        internal static void ApplyActiveChange(List<KeyValuePair<GameObject, bool>> before)
        {
            foreach (KeyValuePair<GameObject, bool> pair in before)
            {
                GameObject go = pair.Key;
                bool now = go.activeInHierarchy;
                if (go._destroyed || now == pair.Value)
                {
                    continue;
                }
                foreach (Component c in go._components.ToArray())
                {
                    if (now)
                    {
                        Activate(c);
                    }
                    else if (c is MonoBehaviour b && b._awoken && !b._destroyed)
                    {
                        if (b.enabled)
                        {
                            Message(b, "OnDisable");
                        }
                        StopCoroutines(b);
                    }
                }
            }
        }

        internal static void ActivateTree(GameObject root)
        {
            foreach (KeyValuePair<GameObject, bool> pair in ActiveStates(root))
            {
                if (pair.Value)
                {
                    foreach (Component c in pair.Key._components.ToArray())
                    {
                        Activate(c);
                    }
                }
            }
        }

        internal static void Activate(Component c)
        {
            if (!(c is MonoBehaviour b) || b._destroyed)
            {
                return;
            }
            if (!b._awoken)
            {
                b._awoken = true;
                Message(b, "Awake");
            }
            if (b.enabled && !b._destroyed && b._gameObject.activeInHierarchy)
            {
                Message(b, "OnEnable");
            }
        }

        internal static void Destroy(Object obj)
        {
            if (!Object.IsNull(obj) && !_toDestroy.Contains(obj))
            {
                _toDestroy.Add(obj);
            }
        }

        private static void FlushDestroy()
        {
            while (_toDestroy.Count > 0)
            {
                Object[] list = _toDestroy.ToArray();
                _toDestroy.Clear();
                foreach (Object obj in list)
                {
                    DestroyNow(obj);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj))
            {
                return;
            }
            if (obj is GameObject go)
            {
                List<KeyValuePair<GameObject, bool>> tree = ActiveStates(go);
                foreach (KeyValuePair<GameObject, bool> pair in tree)
                {
                    foreach (Component c in pair.Key._components.ToArray())
                    {
                        Dispose(c, pair.Value);
                    }
                }
                go.transform.Link(null);
                foreach (KeyValuePair<GameObject, bool> pair in tree)
                {
                    _objects.Remove(pair.Key);
                    pair.Key._destroyed = true;
                }
            }
            else if (obj is Transform)
            {
                Debug.LogWarning("Destroying the Transform component is not allowed; destroy the GameObject instead");
            }
            else if (obj is Component c)
            {
                Dispose(c, c._gameObject.activeInHierarchy);
                c._gameObject._components.RemoveAll(x => ReferenceEquals(x, c));
            }
            else
            {
                obj._destroyed = true;
            }
        }

        private static void Dispose(Component c, bool active)
        {
            if (c is MonoBehaviour b && b._awoken && !b._destroyed)
            {
                if (active && b.enabled)
                {
                    Message(b, "OnDisable");
                }
                Message(b, "OnDestroy");
            }
            c._destroyed = true;
            StopCoroutines(c);
            _invokes.RemoveAll(i => ReferenceEquals(i.target, c));
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float delay, float rate)
        {
            _invokes.Add(new Invocation { target = target, method = method, due = Time.time + delay, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            _invokes.RemoveAll(i => ReferenceEquals(i.target, target) && (method == null || i.method == method));
        }

        private static void RunInvokes()
        {
            foreach (Invocation inv in _invokes.ToArray())
            {
                if (inv.due > Time.time || !_invokes.Contains(inv))
                {
                    continue;
                }
                if (inv.rate > 0f)
                {
                    inv.due += inv.rate;
                }
                else
                {
                    _invokes.Remove(inv);
                }
                if (!Message(inv.target, inv.method))
                {
                    Debug.LogError("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called.");
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                return null;
            }
            if (!owner._gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(owner, routine);
            _coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(Component owner)
        {
            foreach (Coroutine co in _coroutines.ToArray())
            {
                if (ReferenceEquals(co._owner, owner))
                {
                    co._done = true;
                    _coroutines.Remove(co);
                }
            }
        }

        private static void Step(Coroutine co)
        {
            bool more;
            try
            {
                more = co._routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                co._done = true;
                _coroutines.Remove(co);
                foreach (Coroutine waiting in _coroutines.ToArray())
                {
                    if (waiting._child == co && !waiting._done)
                    {
                        Step(waiting);
                    }
                }
                return;
            }
            object wait = co._routine.Current;
            co._wait = wait;
            co._frame = _frame;
            co._child = wait as Coroutine;
            if (wait is WaitForSeconds seconds)
            {
                co._until = Time.time + seconds._seconds;
            }
            else if (wait is WaitForEndOfFrame)
            {
                co._frame = _inFrame && !_endOfFrame ? _frame - 1 : _frame;
            }
        }

        private static bool Ready(Coroutine co)
        {
            object wait = co._wait;
            if (wait is WaitForEndOfFrame)
            {
                return _endOfFrame && _frame > co._frame;
            }
            if (_endOfFrame || _frame <= co._frame)
            {
                return false;
            }
            if (wait is WaitForSeconds)
            {
                return Time.time >= co._until;
            }
            if (wait is WWW www)
            {
                return www.isDone;
            }
            return co._child == null || co._child._done;
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine co in _coroutines.ToArray())
            {
                if (co._done)
                {
                    continue;
                }
                if (co._owner._destroyed || !co._owner._gameObject.activeInHierarchy)
                {
                    co._done = true;
                    _coroutines.Remove(co);
                }
                else if (Ready(co))
                {
                    Step(co);
                }
            }
        }
    }
}
