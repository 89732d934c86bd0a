// Part of the engine stand-in: the scene's objects, the frame loop and the lifecycle, as Unity runs them.
// Awake and OnEnable run when a behaviour's object becomes active (inside AddComponent, Instantiate, SetActive);
// Start runs before the first Update; a frame is FixedUpdate + physics (per 0.02 s of scaled time), OnMouseDrag to
// the object pressed while the button is held, Update,
// Invoke calls, coroutines, LateUpdate, end-of-frame coroutines, then destroys (OnDisable/OnDestroy) and a pending
// scene load. Messages are found by reflection (private and inherited, most derived first) and cached per type;
// one that returns IEnumerator runs as a coroutine. An exception in game code is logged and the frame goes on.
// Called between frames (by the host or a test), Destroy acts before the next frame and LoadScene at once.
// Work that other threads hand over (RunOnMainThread) runs at the start of the next frame, in order.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace UnityEngine
{
    internal static class EngineCore
    {
        // Scene objects (assets excluded), in creation order.
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        internal static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();
        internal static string sceneName = "";
        // The object that got OnMouseDown: OnMouseDrag each frame while the button is held, as Unity sends it.
        internal static GameObject mouseTarget;

        private static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly List<KeyValuePair<Object, double>> delayedDestroys = new List<KeyValuePair<Object, double>>();
        private static readonly List<KeyValuePair<string, AsyncOperation>> asyncLoads = new List<KeyValuePair<string, AsyncOperation>>();
        private static string pendingScene;
        private static bool inFrame;
        private static bool endOfFrame;
        private static double fixedAccumulator;
        private static int mainThreadId = Environment.CurrentManagedThreadId;
        private static readonly ConcurrentQueue<Action> mainThreadQueue = new ConcurrentQueue<Action>();

        private static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();

        internal static bool BeforeEndOfFrame
        {
            get { return inFrame && !endOfFrame; }
        }

        // The main thread is the one that last ran a frame or a reset.
        internal static bool OnMainThread
        {
            get { return Environment.CurrentManagedThreadId == mainThreadId; }
        }

        internal static void RunOnMainThread(Action action)
        {
            mainThreadQueue.Enqueue(action);
        }

        // ---- frames ----

        internal static void Frame()
        {
            if (inFrame)
            {
                throw new InvalidOperationException("Host.Frame was called during a frame.");
            }
            mainThreadId = Environment.CurrentManagedThreadId;
            FlushDestroys();
            inFrame = true;
            endOfFrame = false;
            try
            {
                Time.frameCount++;
                double dt = Time.Step * Time.timeScale;
                Time.scaled += dt;
                Time.unscaled += Time.Step;
                Input.BeginFrame();
                for (int n = mainThreadQueue.Count; n > 0 && mainThreadQueue.TryDequeue(out Action action); n--)
                {
                    try
                    {
                        action();
                    }
                    catch (Exception e)
                    {
                        ReportException(e);
                    }
                }

                RunStarts();
                fixedAccumulator += dt;
                int steps = 0;
                while (Time.fixedDeltaTime > 0f && fixedAccumulator + Time.Epsilon >= Time.fixedDeltaTime && steps < 16)
                {
                    fixedAccumulator -= Time.fixedDeltaTime;
                    steps++;
                    Time.inFixedStep = true;
                    try
                    {
                        CallAll("FixedUpdate");
                        Physics2D.Simulate(Time.fixedDeltaTime);
                    }
                    finally
                    {
                        Time.inFixedStep = false;
                    }
                }
                // After 16 steps the leftover time is dropped, so one long frame runs at most 16
                // fixed steps; Unity instead bounds the catch-up by capping a frame's time at
                // Time.maximumDeltaTime.
                if (steps == 16)
                {
                    fixedAccumulator = 0;
                }

                RunStarts();
                if (!Input.GetMouseButton(0))
                {
                    mouseTarget = null;
                }
                else if (!Input.GetMouseButtonDown(0) && mouseTarget != null && mouseTarget.activeInHierarchy)
                {
                    SendToObject(mouseTarget, "OnMouseDrag");
                }
                CallAll("Update");
                Invokes.Run();
                Coroutines.Run(false);
                CallAll("LateUpdate");
                endOfFrame = true;
                Coroutines.Run(true);
                FlushDestroys();
                StartPendingScene();
            }
            finally
            {
                inFrame = false;
                endOfFrame = false;
            }
        }

        private static void RunStarts()
        {
            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                if (mb.awoken && !mb.started && mb.enableCalled)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            }
        }

        private static void CallAll(string message)
        {
            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                if (mb.started && mb.RawEnabled)
                {
                    Send(mb, message);
                }
            }
        }

        // The behaviours of active objects, each checked as it comes: a message may add, destroy or deactivate others,
        // so the lists are copied and objects made during the pass wait for the next one.
        private static IEnumerable<MonoBehaviour> LiveBehaviours()
        {
            // Objects are visited in creation order and components in list order; Unity sets no
            // such order across objects and leaves it to Script Execution Order.
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour mb && !mb.destroyed && go.activeInHierarchy)
                    {
                        yield return mb;
                    }
                }
            }
        }

        // ---- messages ----

        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (methodCache.TryGetValue(key, out MethodInfo cached))
            {
                return cached;
            }
            MethodInfo found = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                MethodInfo fallback = null;
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition)
                    {
                        continue;
                    }
                    int count = m.GetParameters().Length;
                    if (count == argCount)
                    {
                        found = m;
                        break;
                    }
                    if (count == 0)
                    {
                        fallback = m;
                    }
                }
                found = found ?? fallback;
                if (found != null)
                {
                    break;
                }
            }
            methodCache[key] = found;
            return found;
        }

        // Sends a message to one behaviour; an IEnumerator result runs as a coroutine.
        internal static object Send(MonoBehaviour mb, string name, params object[] args)
        {
            if (mb.destroyed)
            {
                return null;
            }
            MethodInfo m = FindMethod(mb.GetType(), name, args.Length);
            if (m == null)
            {
                return null;
            }
            object result = Invoke(mb, m, args);
            // Here any message that returns IEnumerator runs as a coroutine, whereas Unity allows
            // this only for some messages such as Start and logs an error for an Update written as
            // a coroutine.
            if (result is IEnumerator routine)
            {
                Coroutines.Start(mb, routine, null);
            }
            return result;
        }

        // Sends a message to every MonoBehaviour of an object (enabled or not).
        internal static void SendToObject(GameObject go, string name, params object[] args)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    Send(mb, name, args);
                }
            }
        }

        internal static bool HasMethod(MonoBehaviour mb, string name)
        {
            return FindMethod(mb.GetType(), name, 0) != null;
        }

        // Calls a method by name without arguments (Invoke, StartCoroutine(string)); returns its result.
        internal static object CallMethod(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, 0);
            return m == null ? null : Invoke(mb, m, new object[0]);
        }

        private static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(mb, args.Length == 0 || m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                ReportException(e.InnerException ?? e);
            }
            catch (ArgumentException e)
            {
                ReportException(e);
            }
            return null;
        }

        internal static void ReportException(Exception e)
        {
            if (e is TargetInvocationException t && t.InnerException != null)
            {
                e = t.InnerException;
            }
            lock (Host.Errors)
            {
                Host.Errors.Add(e);
            }
            string where = "";
            StackFrame frame = new StackTrace(e).GetFrame(0);
            MethodBase method = frame?.GetMethod();
            if (method != null)
            {
                where = " (at " + method.DeclaringType?.FullName + "." + method.Name + ")";
            }
            Debug.Write("Exception: " + e.GetType().FullName + ": " + e.Message + where);
        }

        // ---- activation ----

        internal static void AwakeAndEnable(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.RawEnabled && !mb.enableCalled && !mb.destroyed && mb.m_gameObject.activeInHierarchy)
            {
                mb.enableCalled = true;
                Send(mb, "OnEnable");
            }
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (!wasActive && now)
            {
                Activate(go);
            }
            else if (wasActive && !now)
            {
                Deactivate(go);
            }
        }

        private static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    return;
                }
                if (c is MonoBehaviour mb && !mb.destroyed && ReferenceEquals(mb.m_gameObject, go))
                {
                    AwakeAndEnable(mb);
                }
            }
            foreach (Transform child in go.m_transform.children.ToArray())
            {
                if (child.m_gameObject.activeInHierarchy)
                {
                    Activate(child.m_gameObject);
                }
            }
        }

        private static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    DisableAndStop(mb);
                }
            }
            foreach (Transform child in go.m_transform.children.ToArray())
            {
                if (child.m_gameObject.m_activeSelf)
                {
                    Deactivate(child.m_gameObject);
                }
            }
        }

        // OnDisable (if OnEnable ran) and the end of the behaviour's coroutines, as deactivation and destruction do.
        private static void DisableAndStop(MonoBehaviour mb)
        {
            if (mb.enableCalled)
            {
                mb.enableCalled = false;
                Send(mb, "OnDisable");
            }
            Coroutines.StopWhere(co => ReferenceEquals(co.owner, mb));
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (!mb.awoken || mb.destroyed || ReferenceEquals(mb.m_gameObject, null) || !mb.m_gameObject.activeInHierarchy)
            {
                return;
            }
            if (mb.RawEnabled && !mb.enableCalled)
            {
                mb.enableCalled = true;
                Send(mb, "OnEnable");
            }
            else if (!mb.RawEnabled && mb.enableCalled)
            {
                mb.enableCalled = false;
                Send(mb, "OnDisable");
            }
        }

        // Moves a tree into (asset) or out of the assets; the caller runs ActiveChanged.
        internal static void SetAssetTree(GameObject root, bool asset)
        {
            List<GameObject> tree = new List<GameObject>();
            CollectTree(root, tree);
            foreach (GameObject go in tree)
            {
                if (go.isAsset == asset)
                {
                    continue;
                }
                go.isAsset = asset;
                if (asset)
                {
                    objects.Remove(go);
                }
                else
                {
                    objects.Add(go);
                }
            }
        }

        internal static void CollectTree(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform child in go.m_transform.children)
            {
                CollectTree(child.m_gameObject, into);
            }
        }

        // ---- destroy ----

        internal static void QueueDestroy(Object obj, float delay)
        {
            if (Object.IsNull(obj))
            {
                return;
            }
            GameObject owner = obj as GameObject ?? (obj as Component)?.m_gameObject;
            if (!ReferenceEquals(owner, null) && owner.isAsset)
            {
                Debug.LogError("Destroying assets is not permitted to avoid data loss.");
                return;
            }
            if (delay > 0f)
            {
                delayedDestroys.Add(new KeyValuePair<Object, double>(obj, Time.scaled + delay));
            }
            else if (!destroyQueue.Contains(obj))
            {
                destroyQueue.Add(obj);
            }
        }

        private static void FlushDestroys()
        {
            for (int i = delayedDestroys.Count - 1; i >= 0; i--)
            {
                if (Time.scaled + Time.Epsilon >= delayedDestroys[i].Value)
                {
                    destroyQueue.Add(delayedDestroys[i].Key);
                    delayedDestroys.RemoveAt(i);
                }
            }
            while (destroyQueue.Count > 0)
            {
                Object next = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(next);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj))
            {
                return;
            }
            switch (obj)
            {
                case GameObject go:
                    DestroyGameObject(go);
                    break;
                case Transform _:
                    Debug.LogError("Destroying the Transform component of a GameObject is not permitted; destroy the GameObject instead.");
                    break;
                case Component component:
                    DestroyComponent(component);
                    break;
                default:
                    obj.destroyed = true;
                    break;
            }
        }

        private static void DestroyGameObject(GameObject go)
        {
            if (go.activeInHierarchy)
            {
                Deactivate(go);
            }
            List<GameObject> tree = new List<GameObject>();
            CollectTree(go, tree);
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed)
                    {
                        Send(mb, "OnDestroy");
                    }
                }
            }
            if (go.destroyed)
            {
                return;
            }
            Transform t = go.m_transform;
            if (!ReferenceEquals(t.m_parent, null))
            {
                t.m_parent.children.Remove(t);
            }
            foreach (GameObject g in tree)
            {
                g.destroyed = true;
                foreach (Component c in g.components)
                {
                    c.destroyed = true;
                }
            }
            objects.RemoveAll(g => g.destroyed);
        }

        private static void DestroyComponent(Component component)
        {
            if (component is MonoBehaviour mb)
            {
                DisableAndStop(mb);
                if (mb.awoken)
                {
                    Send(mb, "OnDestroy");
                }
            }
            component.m_gameObject?.components.Remove(component);
            component.destroyed = true;
        }

        // ---- scenes ----

        internal static void RequestSceneLoad(string name, AsyncOperation operation)
        {
            if (operation != null)
            {
                asyncLoads.Add(new KeyValuePair<string, AsyncOperation>(name, operation));
            }
            else if (!inFrame)
            {
                // Between frames the scene loads during the call; Unity's SceneManager.LoadScene
                // completes only in a later frame.
                LoadSceneNow(name);
            }
            else
            {
                pendingScene = name;
            }
        }

        private static void StartPendingScene()
        {
            List<AsyncOperation> finished = new List<AsyncOperation>();
            foreach (KeyValuePair<string, AsyncOperation> load in asyncLoads.ToArray())
            {
                // An async load that allows activation finishes at the end of the frame it was
                // requested in, while Unity's LoadSceneAsync completes in a later frame.
                if (load.Value.allowSceneActivation)
                {
                    asyncLoads.Remove(load);
                    pendingScene = load.Key;
                    finished.Add(load.Value);
                }
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadSceneNow(name);
            }
            foreach (AsyncOperation operation in finished)
            {
                operation.isDone = true;
            }
        }

        // Destroys every scene object not kept by DontDestroyOnLoad; the new scene starts empty.
        private static void LoadSceneNow(string name)
        {
            FlushDestroys();
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && ReferenceEquals(go.m_transform.m_parent, null) && !go.dontDestroyOnLoad)
                {
                    DestroyNow(go);
                }
            }
            FlushDestroys();
            sceneName = name;
            Host.RaiseSceneLoaded(name);
        }

        // ---- queries ----

        internal static List<Object> FindObjects(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in objects)
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    found.Add(go);
                    continue;
                }
                foreach (Component c in go.components)
                {
                    if (type.IsInstanceOfType(c))
                    {
                        found.Add(c);
                    }
                }
            }
            return found;
        }

        // "A/B/C": an object named C under B under A; a leading "/" requires A to be a root.
        internal static GameObject FindByPath(string path, bool includeInactive)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            bool rooted = path.StartsWith("/");
            string[] parts = path.Trim('/').Split('/');
            foreach (GameObject go in objects)
            {
                if (go.name != parts[parts.Length - 1] || (!includeInactive && !go.activeInHierarchy))
                {
                    continue;
                }
                Transform t = go.m_transform.m_parent;
                bool match = true;
                for (int i = parts.Length - 2; i >= 0 && match; i--)
                {
                    match = !ReferenceEquals(t, null) && t.name == parts[i];
                    t = match ? t.m_parent : t;
                }
                if (match && (!rooted || ReferenceEquals(t, null)))
                {
                    return go;
                }
            }
            return null;
        }

        // ---- assets ----

        internal static Object FindAsset(IEnumerable<string> keys)
        {
            foreach (string key in keys)
            {
                if (key != null && assets.TryGetValue(key, out Object asset) && !Object.IsNull(asset))
                {
                    return asset;
                }
            }
            return null;
        }

        // The asset as the requested type: itself, or a component of a registered GameObject.
        internal static Object AsType(Object asset, Type type)
        {
            if (asset == null)
            {
                return null;
            }
            if (type.IsInstanceOfType(asset))
            {
                return asset;
            }
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(type))
            {
                return go.GetComponent(type);
            }
            return null;
        }

        internal static bool IsArtType(Type type)
        {
            if (type.Namespace != "UnityEngine")
            {
                return false;
            }
            switch (type.Name)
            {
                case "Sprite":
                case "Texture2D":
                case "AudioClip":
                case "Material":
                case "RuntimeAnimatorController":
                    return true;
                default:
                    return false;
            }
        }

        // A blank art object named after the last part of its path; the same one for the same path and type.
        internal static Object Placeholder(Type type, string path)
        {
            string key = type.FullName + "|" + path;
            if (placeholders.TryGetValue(key, out Object existing))
            {
                return existing;
            }
            Object blank;
            try
            {
                blank = (Object)Activator.CreateInstance(type, true);
            }
            catch (MissingMethodException)
            {
                blank = (Object)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            }
            string trimmed = (path ?? "").TrimEnd('/');
            int slash = trimmed.LastIndexOf('/');
            blank.name = slash >= 0 ? trimmed.Substring(slash + 1) : trimmed;
            placeholders[key] = blank;
            return blank;
        }

        // ---- reset ----

        internal static void Reset()
        {
            foreach (GameObject go in objects)
            {
                MarkDestroyed(go);
            }
            foreach (Object asset in assets.Values)
            {
                if (asset is GameObject go)
                {
                    List<GameObject> tree = new List<GameObject>();
                    CollectTree(go, tree);
                    tree.ForEach(MarkDestroyed);
                }
                else if (!ReferenceEquals(asset, null))
                {
                    asset.destroyed = true;
                }
            }
            foreach (Object blank in placeholders.Values)
            {
                blank.destroyed = true;
            }
            objects.Clear();
            assets.Clear();
            placeholders.Clear();
            destroyQueue.Clear();
            delayedDestroys.Clear();
            asyncLoads.Clear();
            pendingScene = null;
            sceneName = "";
            mouseTarget = null;
            mainThreadId = Environment.CurrentManagedThreadId;
            mainThreadQueue.Clear();
            inFrame = false;
            endOfFrame = false;
            fixedAccumulator = 0;
            Coroutines.running.Clear();
            Invokes.Reset();
            Time.Reset();
            Input.Reset();
            Physics2D.Reset();
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components)
            {
                c.destroyed = true;
            }
        }
    }
}
