// Stand-in for Unity's engine core: the scene, the message loop (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy),
// coroutines, Invoke, delayed Destroy and Instantiate's deep copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static partial class Engine
    {
        internal enum WaitKind
        {
            NextFrame,
            Seconds,
            EndOfFrame,
            Www,
            Routine,
            Async
        }

        sealed partial class InvokeEntry
        {
            public MonoBehaviour Owner;
            public string Method;
            public double Due;
            public float Rate;
            public bool Cancelled;
        }

        const BindingFlags DeclaredInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        const double TimeEpsilon = 1e-5;

        internal static int TemplateDepth;
        internal static int StepIndex;

        static readonly List<GameObject> s_Roots = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> s_PendingStarts = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<Object> s_DestroyQueue = new List<Object>();
        static readonly List<KeyValuePair<Object, double>> s_DelayedDestroys = new List<KeyValuePair<Object, double>>();

        static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> s_Methods = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();
        static readonly Dictionary<Type, FieldInfo[]> s_SerializedFields = new Dictionary<Type, FieldInfo[]>();

        // ---- scene ----

        internal static void InitGameObject(GameObject go, string name, bool template)
        {
            go.name = name;
            go.m_IsTemplate = template;
            Transform t = new Transform();
            t.m_GameObject = go;
            go.m_Transform = t;
            go.m_Components.Add(t);
            if (!template)
                s_Roots.Add(go);
        }

        internal static IList<GameObject> Roots
        {
            get
            {
                List<GameObject> list = new List<GameObject>();
                foreach (GameObject go in s_Roots)
                {
                    if (!go.m_Destroyed)
                        list.Add(go);
                }
                return list.AsReadOnly();
            }
        }

        internal static IEnumerable<GameObject> AllSceneObjects(bool includeInactive)
        {
            List<GameObject> result = new List<GameObject>();
            foreach (GameObject root in s_Roots.ToArray())
                CollectObjects(root, includeInactive, result);
            return result;
        }

        static void CollectObjects(GameObject go, bool includeInactive, List<GameObject> result)
        {
            if (go.m_Destroyed || (!includeInactive && !go.m_ActiveSelf))
                return;
            result.Add(go);
            foreach (Transform child in go.m_Transform.m_Children)
                CollectObjects(child.m_GameObject, includeInactive, result);
        }

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            foreach (GameObject go in AllSceneObjects(false))
            {
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                    continue;
                }
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (type.IsInstanceOfType(c) && !c.m_Destroyed)
                        yield return c;
                }
            }
        }

        internal static GameObject FindGameObject(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            bool fromRoot = name.StartsWith("/", StringComparison.Ordinal);
            string[] parts = name.Trim('/').Split(new[] { '/' }, 2);
            string first = parts[0];
            string rest = parts.Length > 1 ? parts[1] : null;
            IEnumerable<GameObject> candidates = fromRoot ? (IEnumerable<GameObject>)s_Roots.ToArray() : AllSceneObjects(false);
            foreach (GameObject go in candidates)
            {
                if (go.m_Destroyed || !go.activeInHierarchy || go.name != first)
                    continue;
                if (rest == null)
                    return go;
                Transform t = go.m_Transform.Find(rest);
                if (t != null && t.m_GameObject.activeInHierarchy)
                    return t.m_GameObject;
            }
            return null;
        }

        internal static IEnumerable<T> ComponentsInChildren<T>(GameObject go, bool includeInactive)
        {
            List<T> result = new List<T>();
            if (go != null && (includeInactive || go.activeInHierarchy))
                CollectComponents(go, includeInactive, result);
            return result;
        }

        static void CollectComponents<T>(GameObject go, bool includeInactive, List<T> result)
        {
            foreach (Component c in go.m_Components)
            {
                if (c is T t)
                    result.Add(t);
            }
            foreach (Transform child in go.m_Transform.m_Children)
            {
                if (includeInactive || child.m_GameObject.m_ActiveSelf)
                    CollectComponents(child.m_GameObject, includeInactive, result);
            }
        }

        internal static IEnumerable<T> ComponentsInParent<T>(GameObject go, bool includeInactive)
        {
            List<T> result = new List<T>();
            for (Transform t = go == null ? null : go.m_Transform; t != null; t = t.m_Parent)
            {
                if (!includeInactive && !t.m_GameObject.activeInHierarchy)
                    continue;
                foreach (Component c in t.m_GameObject.m_Components)
                {
                    if (c is T x)
                        result.Add(x);
                }
            }
            return result;
        }

        internal static void SetParent(Transform t, Transform parent, bool worldPositionStays)
        {
            GameObject go = t.m_GameObject;
            if (go == null || go.m_Destroyed)
                return;
            if ((object)parent != null && parent.m_Destroyed)
                parent = null;
            if ((object)parent == (object)t.m_Parent)
                return;
            if (parent != null && parent.IsChildOf(t))
            {
                Debug.LogError("Cannot make a GameObject a child of itself or of one of its children.");
                return;
            }
            Vector3 wp = t.position;
            Quaternion wr = t.rotation;
            Vector3 ws = t.lossyScale;
            bool wasActive = !go.m_IsTemplate && go.activeInHierarchy;
            AttachRaw(t, parent);
            if (worldPositionStays)
                t.SetWorldState(wp, wr, ws);
            if (go.m_IsTemplate)
                return;
            bool nowActive = go.activeInHierarchy;
            if (!wasActive && nowActive)
                ActivateTree(go);
            else if (wasActive && !nowActive)
                DeactivateTree(go);
        }

        static void AttachRaw(Transform t, Transform parent)
        {
            GameObject go = t.m_GameObject;
            if (t.m_Parent != null)
                t.m_Parent.m_Children.Remove(t);
            else
                s_Roots.Remove(go);
            t.m_Parent = parent;
            if (parent != null)
                parent.m_Children.Add(t);
            else if (!go.m_IsTemplate)
                s_Roots.Add(go);
        }

        // ---- components and activation ----

        internal static Component AddComponent(GameObject go, Type type)
        {
            if ((object)go == null || go.m_Destroyed)
                throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface || type == typeof(Transform) || type == typeof(Component))
            {
                Debug.LogError("AddComponent asking for invalid type " + (type == null ? "null" : type.FullName));
                return null;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (req.m_Type0 != null && go.GetComponent(req.m_Type0) == null)
                    AddComponent(go, req.m_Type0);
            }
            Component c = CreateComponent(type);
            if (c == null)
                return null;
            c.m_GameObject = go;
            go.m_Components.Add(c);
            if (c is MonoBehaviour mb && !go.m_IsTemplate)
            {
                s_Behaviours.Add(mb);
                if (go.activeInHierarchy)
                    ActivateBehaviour(mb);
            }
            return c;
        }

        static Component CreateComponent(Type type)
        {
            try
            {
                return (Component)Activator.CreateInstance(type, true);
            }
            catch (MissingMethodException)
            {
                return (Component)RuntimeHelpers.GetUninitializedObject(type);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        static void ActivateBehaviour(MonoBehaviour mb)
        {
            if (mb.m_Destroyed || mb.m_GameObject == null)
                return;
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                CallMessage(mb, "Awake");
            }
            if (mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy)
                return;
            if (mb.enabled && !mb.m_EnableSent)
            {
                mb.m_EnableSent = true;
                CallMessage(mb, "OnEnable");
                if (!mb.m_Started && !mb.m_StartQueued)
                {
                    mb.m_StartQueued = true;
                    s_PendingStarts.Add(mb);
                }
            }
        }

        static void DisableBehaviour(MonoBehaviour mb)
        {
            if (!mb.m_EnableSent)
                return;
            mb.m_EnableSent = false;
            CallMessage(mb, "OnDisable");
        }

        static void ActivateTree(GameObject go)
        {
            if (go.m_Destroyed || go.m_IsTemplate || !go.activeInHierarchy)
                return;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!go.activeInHierarchy)
                    return;
                if (c is MonoBehaviour mb)
                    ActivateBehaviour(mb);
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                if (child.m_Parent == go.m_Transform)
                    ActivateTree(child.m_GameObject);
            }
        }

        static void DeactivateTree(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    DisableBehaviour(mb);
                    StopCoroutines(mb, co => true);
                }
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                if (!child.m_GameObject.activeInHierarchy)
                    DeactivateTree(child.m_GameObject);
            }
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.m_Destroyed || go.m_ActiveSelf == value)
                return;
            bool wasActive = !go.m_IsTemplate && go.activeInHierarchy;
            go.m_ActiveSelf = value;
            if (go.m_IsTemplate)
                return;
            bool nowActive = go.activeInHierarchy;
            if (!wasActive && nowActive)
                ActivateTree(go);
            else if (wasActive && !nowActive)
                DeactivateTree(go);
        }

        internal static void OnEnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if ((object)mb == null || mb.m_Destroyed || mb.m_GameObject == null || mb.m_GameObject.m_IsTemplate || !mb.m_GameObject.activeInHierarchy)
                return;
            if (mb.enabled)
                ActivateBehaviour(mb);
            else
                DisableBehaviour(mb);
        }

        // ---- destroy ----

        internal static void DestroyLater(Object obj, float t)
        {
            if ((object)obj == null || obj.m_Destroyed)
                return;
            if (t <= 0f)
                s_DestroyQueue.Add(obj);
            else
                s_DelayedDestroys.Add(new KeyValuePair<Object, double>(obj, Time.s_Time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.m_Destroyed || obj.m_Destroying)
                return;
            if (obj is GameObject go)
            {
                DestroyGameObject(go);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (obj is Component c)
            {
                DestroyComponent(c);
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        static void DestroyGameObject(GameObject go)
        {
            List<GameObject> tree = new List<GameObject>();
            CollectObjects(go, true, tree);
            foreach (GameObject g in tree)
                g.m_Destroying = true;
            if (!go.m_IsTemplate && go.activeInHierarchy)
            {
                go.m_ActiveSelf = false;
                DeactivateTree(go);
                go.m_ActiveSelf = true;
            }
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.m_Components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed)
                    {
                        mb.m_Destroying = true;
                        CallMessage(mb, "OnDestroy");
                    }
                }
            }
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.m_Components)
                {
                    if (c is MonoBehaviour mb)
                    {
                        StopCoroutines(mb, co => true);
                        CancelInvoke(mb, null);
                    }
                    c.m_Destroyed = true;
                }
                g.m_Destroyed = true;
            }
            Transform t = go.m_Transform;
            if (t.m_Parent != null)
                t.m_Parent.m_Children.Remove(t);
            else
                s_Roots.Remove(go);
        }

        /// <summary>
        /// Removes the component even when another component on the object names its type in
        /// RequireComponent; Unity refuses such a Destroy and logs that the other component depends
        /// on it.
        /// </summary>
        static void DestroyComponent(Component c)
        {
            c.m_Destroying = true;
            if (c is MonoBehaviour mb)
            {
                DisableBehaviour(mb);
                if (mb.m_Awoken)
                    CallMessage(mb, "OnDestroy");
                StopCoroutines(mb, co => true);
                CancelInvoke(mb, null);
            }
            if (c.m_GameObject != null)
                c.m_GameObject.m_Components.Remove(c);
            c.m_Destroyed = true;
        }

        static void ProcessDestroys()
        {
            for (int i = s_DelayedDestroys.Count - 1; i >= 0; i--)
            {
                if (Time.s_Time + TimeEpsilon >= s_DelayedDestroys[i].Value)
                {
                    s_DestroyQueue.Add(s_DelayedDestroys[i].Key);
                    s_DelayedDestroys.RemoveAt(i);
                }
            }
            int guard = 0;
            while (s_DestroyQueue.Count > 0 && guard++ < 100)
            {
                Object[] batch = s_DestroyQueue.ToArray();
                s_DestroyQueue.Clear();
                foreach (Object o in batch)
                    DestroyNow(o);
            }
        }

        // ---- messages ----

        static MethodInfo[] FindMethods(Type type, string name)
        {
            Dictionary<string, MethodInfo[]> byName;
            if (!s_Methods.TryGetValue(type, out byName))
            {
                byName = new Dictionary<string, MethodInfo[]>();
                s_Methods[type] = byName;
            }
            MethodInfo[] found;
            if (!byName.TryGetValue(name, out found))
            {
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(DeclaredInstance))
                    {
                        if (m.Name != name || m.IsGenericMethodDefinition || m.GetParameters().Length > 1)
                            continue;
                        bool hidden = false;
                        foreach (MethodInfo seen in list)
                        {
                            if (seen.GetParameters().Length == m.GetParameters().Length && (m.GetParameters().Length == 0 || seen.GetParameters()[0].ParameterType == m.GetParameters()[0].ParameterType))
                                hidden = true;
                        }
                        if (!hidden)
                            list.Add(m);
                    }
                }
                found = list.ToArray();
                byName[name] = found;
            }
            return found;
        }

        static MethodInfo FindMethod0(Type type, string name)
        {
            foreach (MethodInfo m in FindMethods(type, name))
            {
                if (m.GetParameters().Length == 0)
                    return m;
            }
            return null;
        }

        static void CallMessage(Component c, string name)
        {
            MethodInfo m = FindMethod0(c.GetType(), name);
            if (m != null)
                Invoke(c, m, null, name);
        }

        static object Invoke(Component c, MethodInfo m, object[] args, string name)
        {
            object result;
            try
            {
                result = m.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
            // Any message whose method returns an IEnumerator runs as a coroutine here, Update and
            // LateUpdate included; Unity allows that for Start and event messages but reports a
            // script error for an Update or LateUpdate written as a coroutine.
            if (result is IEnumerator routine && c is MonoBehaviour mb && !mb.m_Destroyed)
                StartCoroutine(mb, routine, name);
            return result;
        }

        static bool TryInvokeMessage(Component c, string name, object value, bool hasValue)
        {
            MethodInfo[] methods = FindMethods(c.GetType(), name);
            if (methods.Length == 0)
                return false;
            if (hasValue)
            {
                foreach (MethodInfo m in methods)
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length != 1)
                        continue;
                    Type pt = ps[0].ParameterType;
                    bool fits = value == null ? (!pt.IsValueType || Nullable.GetUnderlyingType(pt) != null) : pt.IsInstanceOfType(value);
                    if (fits)
                    {
                        Invoke(c, m, new[] { value }, name);
                        return true;
                    }
                }
            }
            foreach (MethodInfo m in methods)
            {
                if (m.GetParameters().Length == 0)
                {
                    Invoke(c, m, null, name);
                    return true;
                }
            }
            foreach (MethodInfo m in methods)
            {
                Type pt = m.GetParameters()[0].ParameterType;
                Debug.LogError("Failed to call function " + name + " of class " + c.GetType().Name + " with " + (hasValue ? "an argument of the wrong type" : "no parameters") + ": it takes a " + pt.Name + ".");
                return true;
            }
            return false;
        }

        static bool SendToObject(GameObject go, string name, object value, bool hasValue)
        {
            bool received = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour && !c.m_Destroyed && (object)c.m_GameObject == go)
                    received |= TryInvokeMessage(c, name, value, hasValue);
            }
            return received;
        }

        static bool CanReceive(GameObject go)
        {
            return (object)go != null && !go.m_Destroyed && !go.m_IsTemplate && go.activeInHierarchy;
        }

        internal static void SendMessage(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
        {
            bool received = CanReceive(go) && SendToObject(go, name, value, hasValue);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
        {
            if (routine == null)
                throw new NullReferenceException("routine is null");
            if (mb.m_Destroyed || mb.m_GameObject == null || mb.m_GameObject.m_IsTemplate || !mb.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.m_Owner = mb;
            co.m_MethodName = methodName;
            co.m_Stack.Push(routine);
            s_Coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, string methodName, object value, bool hasValue)
        {
            foreach (MethodInfo m in FindMethods(mb.GetType(), methodName ?? string.Empty))
            {
                int n = m.GetParameters().Length;
                if (!typeof(IEnumerator).IsAssignableFrom(m.ReturnType) || (n == 1) != hasValue)
                    continue;
                IEnumerator routine;
                try
                {
                    routine = (IEnumerator)m.Invoke(mb, hasValue ? new[] { value } : null);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException ?? e);
                    return null;
                }
                return routine == null ? null : StartCoroutine(mb, routine, methodName);
            }
            Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
            return null;
        }

        internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> match)
        {
            foreach (Coroutine co in s_Coroutines)
            {
                if (!co.m_Done && (object)co.m_Owner == mb && match(co))
                    co.m_Done = true;
            }
        }

        static void Advance(Coroutine co)
        {
            while (!co.m_Done)
            {
                IEnumerator e = co.m_Stack.Peek();
                bool moved;
                try
                {
                    moved = e.MoveNext();
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                    co.m_Done = true;
                    return;
                }
                if (co.m_Done)
                    return;
                if (!moved)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0)
                    {
                        co.m_Done = true;
                        return;
                    }
                    continue;
                }
                object y = e.Current;
                if (y is IEnumerator nested)
                {
                    co.m_Stack.Push(nested);
                    continue;
                }
                co.m_YieldStep = StepIndex;
                co.m_WaitFor = y;
                if (y is WaitForSeconds w)
                {
                    co.m_WaitKind = WaitKind.Seconds;
                    co.m_ResumeTime = Time.s_Time + w.m_Seconds;
                }
                else if (y is WaitForEndOfFrame)
                    co.m_WaitKind = WaitKind.EndOfFrame;
                else if (y is WWW)
                    co.m_WaitKind = WaitKind.Www;
                else if (y is Coroutine)
                    co.m_WaitKind = WaitKind.Routine;
                else if (y is AsyncOperation)
                    co.m_WaitKind = WaitKind.Async;
                else
                    co.m_WaitKind = WaitKind.NextFrame;
                return;
            }
        }

        static bool IsReady(Coroutine co)
        {
            bool nextStep = StepIndex > co.m_YieldStep;
            switch (co.m_WaitKind)
            {
                case WaitKind.Seconds:
                    return nextStep && Time.s_Time + TimeEpsilon >= co.m_ResumeTime;
                case WaitKind.Www:
                    return nextStep && ((WWW)co.m_WaitFor).isDone;
                case WaitKind.Routine:
                    return ((Coroutine)co.m_WaitFor).m_Done;
                case WaitKind.Async:
                    return nextStep && ((AsyncOperation)co.m_WaitFor).isDone;
                case WaitKind.EndOfFrame:
                    return false;
                default:
                    return nextStep;
            }
        }

        static bool OwnerAlive(Coroutine co)
        {
            MonoBehaviour mb = co.m_Owner;
            return !mb.m_Destroyed && mb.m_GameObject != null && mb.m_GameObject.activeInHierarchy;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Done)
                    continue;
                if (!OwnerAlive(co))
                {
                    co.m_Done = true;
                    continue;
                }
                bool ready = endOfFrame ? co.m_WaitKind == WaitKind.EndOfFrame : IsReady(co);
                if (ready)
                    Advance(co);
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        // ---- invoke ----

        internal static void AddInvoke(MonoBehaviour mb, string methodName, float time, float repeatRate)
        {
            if (mb.m_Destroyed)
                return;
            InvokeEntry e = new InvokeEntry();
            e.Owner = mb;
            e.Method = methodName;
            e.Due = Time.s_Time + Math.Max(0f, time);
            e.Rate = repeatRate;
            s_Invokes.Add(e);
        }

        internal static void CancelInvoke(MonoBehaviour mb, string methodName)
        {
            foreach (InvokeEntry e in s_Invokes)
            {
                if ((object)e.Owner == mb && (methodName == null || e.Method == methodName))
                    e.Cancelled = true;
            }
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (e.Cancelled)
                    continue;
                if (e.Owner.m_Destroyed)
                {
                    e.Cancelled = true;
                    continue;
                }
                if (Time.s_Time + TimeEpsilon < e.Due)
                    continue;
                if (e.Rate < 0f)
                    e.Cancelled = true;
                else
                    e.Due += Math.Max(e.Rate, 0f);
                MethodInfo m = FindMethod0(e.Owner.GetType(), e.Method);
                if (m == null)
                {
                    Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Method + " couldn't be called.");
                    e.Cancelled = true;
                    continue;
                }
                Invoke(e.Owner, m, null, e.Method);
            }
            s_Invokes.RemoveAll(x => x.Cancelled);
        }

        // ---- frame ----

        static void RunPendingStarts()
        {
            int guard = 0;
            while (s_PendingStarts.Count > 0 && guard++ < 100)
            {
                MonoBehaviour[] batch = s_PendingStarts.ToArray();
                s_PendingStarts.Clear();
                foreach (MonoBehaviour mb in batch)
                {
                    mb.m_StartQueued = false;
                    if (mb.m_Destroyed || mb.m_Started || !mb.m_EnableSent)
                        continue;
                    mb.m_Started = true;
                    CallMessage(mb, "Start");
                }
            }
        }

        static void RunUpdate(string message)
        {
            int count = s_Behaviours.Count;
            for (int i = 0; i < count; i++)
            {
                MonoBehaviour mb = s_Behaviours[i];
                if (mb.m_Destroyed || !mb.m_EnableSent || !mb.m_Started)
                    continue;
                MethodInfo m = FindMethod0(mb.GetType(), message);
                if (m != null)
                    Invoke(mb, m, null, message);
            }
        }

        internal static void Step()
        {
            StepIndex++;
            Input.BeginFrame();
            RunPendingStarts();
            RunUpdate("Update");
            RunCoroutines(false);
            RunInvokes();
            RunUpdate("LateUpdate");
            RunCoroutines(true);
            ProcessDestroys();
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
            Time.Advance();
            Input.EndFrame();
        }

        internal static void Reset()
        {
            foreach (GameObject go in s_Roots.ToArray())
            {
                try
                {
                    DestroyNow(go);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            s_Roots.Clear();
            s_Behaviours.Clear();
            s_PendingStarts.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_DestroyQueue.Clear();
            s_DelayedDestroys.Clear();
            StepIndex = 0;
            TemplateDepth = 0;
            Time.ResetClock();
            Input.ResetState();
            PlayerPrefs.ResetCache();
            Resources.ResetCache();
            WWW.ResetTracking();
            Screen.s_Orientation = ScreenOrientation.Portrait;
            Event.current = null;
            RenderTexture.active = null;
        }

        // ---- instantiate ----

        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if ((object)original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject;
            if ((object)srcGo == null && original is Component comp)
                srcGo = comp.m_GameObject;
            if ((object)srcGo == null)
            {
                Object copy = original is Material mat ? new Material(mat) : original.CloneShallow();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            if ((object)parent != null && parent.m_Destroyed)
                parent = null;

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneTree(srcGo, null, map);
            clone.name = srcGo.name + "(Clone)";
            Transform src = srcGo.m_Transform;
            Transform dst = clone.m_Transform;
            if (parent != null)
            {
                AttachRaw(dst, parent);
                if (position.HasValue || worldPositionStays)
                {
                    dst.position = position ?? src.position;
                    dst.rotation = rotation ?? src.rotation;
                }
            }
            else
            {
                dst.position = position ?? src.position;
                dst.rotation = rotation ?? src.rotation;
            }
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component sc && !(sc is Transform))
                    CopySerialized(sc, pair.Value, map, 0);
            }
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Value is MonoBehaviour mb)
                    s_Behaviours.Add(mb);
            }
            ActivateTree(clone);
            Object result;
            return map.TryGetValue(original, out result) ? result : clone;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name, false);
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.layer = src.layer;
            Transform st = src.m_Transform;
            Transform t = go.m_Transform;
            if (parent != null)
                AttachRaw(t, parent);
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            map[src] = go;
            map[st] = t;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed)
                    continue;
                Component copy = CreateComponent(c.GetType());
                if (copy == null)
                    continue;
                copy.m_GameObject = go;
                go.m_Components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in st.m_Children)
            {
                if (!child.m_GameObject.m_Destroyed)
                    CloneTree(child.m_GameObject, t, map);
            }
            return go;
        }

        internal static FieldInfo[] SerializedFields(Type type)
        {
            FieldInfo[] fields;
            if (s_SerializedFields.TryGetValue(type, out fields))
                return fields;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(DeclaredInstance))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized)
                        continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
                        continue;
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType))
                        continue;
                    list.Add(f);
                }
            }
            fields = list.ToArray();
            s_SerializedFields[type] = fields;
            return fields;
        }

        static void CopySerialized(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
            {
                object copied;
                if (TryCopyValue(f.GetValue(src), map, depth, out copied))
                    f.SetValue(dst, copied);
            }
        }

        static bool TryCopyValue(object value, Dictionary<Object, Object> map, int depth, out object result)
        {
            result = value;
            // A null field stays null here; Unity's serializer has no null for a field of a plain
            // [Serializable] class and gives the clone a new instance instead.
            if (value == null)
                return true;
            if (value is Object o)
            {
                Object mapped;
                if (map.TryGetValue(o, out mapped))
                    result = mapped;
                return true;
            }
            Type vt = value.GetType();
            // A struct is passed on as one value, so Object references inside it keep pointing
            // into the original tree and its reference-type fields are shared; Unity serializes a
            // [Serializable] struct field by field, remapping and copying them.
            if (vt.IsValueType || vt == typeof(string))
                return true;
            // Arrays and Lists are copied element by element at any nesting here; Unity's
            // serializer skips an array or List whose elements are themselves arrays or Lists.
            if (vt.IsArray && vt.GetArrayRank() == 1)
            {
                Array src = (Array)value;
                Array arr = Array.CreateInstance(vt.GetElementType(), src.Length);
                for (int i = 0; i < src.Length; i++)
                {
                    object item;
                    TryCopyValue(src.GetValue(i), map, depth, out item);
                    arr.SetValue(item, i);
                }
                result = arr;
                return true;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList src = (IList)value;
                IList list = (IList)Activator.CreateInstance(vt);
                foreach (object element in src)
                {
                    object item;
                    TryCopyValue(element, map, depth, out item);
                    list.Add(item);
                }
                result = list;
                return true;
            }
            if (value is Delegate)
                return false;
            // Nested plain class objects are copied only while the depth is below 7 here; Unity's
            // serializer stops at a depth limit of 10.
            if (vt.IsSerializable && vt.Assembly != typeof(object).Assembly && depth < 7 && !(vt.Namespace ?? string.Empty).StartsWith("System", StringComparison.Ordinal))
            {
                object copy;
                try
                {
                    // The copy takes the value's run-time type; Unity's serializer goes by the
                    // field's declared type, so a subclass object comes out as its base class and
                    // a field typed as an interface or as object is not copied.
                    copy = Activator.CreateInstance(vt, true);
                }
                catch (MissingMethodException)
                {
                    copy = RuntimeHelpers.GetUninitializedObject(vt);
                }
                CopySerialized(value, copy, map, depth + 1);
                result = copy;
                return true;
            }
            return false;
        }
    }
}
