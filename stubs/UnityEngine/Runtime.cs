// Stand-in for the Unity engine loop: keeps the live objects, runs the lifecycle messages,
// coroutines, Invoke and deferred Destroy, and loads scenes. Driven by EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Runtime
    {
        // The magic methods of one MonoBehaviour type, found once.
        private sealed class Messages
        {
            /// <summary>
            /// Unity sends more messages than these, FixedUpdate, OnGUI and the collision and
            /// trigger callbacks among them; this runtime looks up and sends only the ones listed.
            /// </summary>
            public MethodInfo Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy;
            public MethodInfo OnApplicationPause, OnApplicationFocus, OnApplicationQuit;
        }

        private sealed class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public bool cancelled;
        }

        private const double Epsilon = 1e-6;

        private static readonly Dictionary<Type, Messages> messageCache = new Dictionary<Type, Messages>();
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        internal static readonly List<Object> pendingDestroys = new List<Object>();

        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static string activeScene = "";
        private static string pendingScene;
        private static AsyncOperation pendingSceneOp;
        private static AsyncOperation completingSceneOp;
        private static bool loadingScene;

        // Frame clock (game time).
        internal static double time;
        internal static double unscaledTime;
        internal static float deltaTime;
        internal static float unscaledDeltaTime;
        internal static int frameCount;
        internal static float timeScale = 1f;

        internal static int busy;      // > 0 while a frame, a callback or a scene load runs
        private static int suspend;    // > 0 while a scene builder runs: lifecycle waits
        private static bool inFrame;
        internal static bool quitRequested;

        // Objects

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && !go.IsAsset)
                {
                    yield return go;
                }
            }
        }

        internal static IEnumerable<Object> FindAll(Type type, bool includeInactive)
        {
            foreach (GameObject go in LiveObjects())
            {
                if (!includeInactive && !go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                }
                foreach (Component c in go.components.ToArray())
                {
                    if (!c.destroyed && type.IsInstanceOfType(c))
                    {
                        yield return c;
                    }
                }
            }
        }

        // True when the object's name, or its path of names from a parent, matches.
        internal static bool MatchesPath(GameObject go, string path)
        {
            string[] parts = path.Trim('/').Split('/');
            Transform t = go.transform;
            for (int i = parts.Length - 1; i >= 0; i--)
            {
                if (t == null || t.gameObject.name != parts[i])
                {
                    return false;
                }
                t = t.parent;
            }
            return !path.StartsWith("/") || t == null;
        }

        internal static Component CreateComponent(Type type)
        {
            return (Component)Activator.CreateInstance(type, true);
        }

        internal static void AddBehaviour(MonoBehaviour mb)
        {
            behaviours.Add(mb);
        }

        // Lifecycle

        private static Messages MessagesOf(Type type)
        {
            Messages m;
            if (!messageCache.TryGetValue(type, out m))
            {
                m = new Messages();
                m.Awake = FindMessage(type, "Awake");
                m.OnEnable = FindMessage(type, "OnEnable");
                m.Start = FindMessage(type, "Start");
                m.Update = FindMessage(type, "Update");
                m.LateUpdate = FindMessage(type, "LateUpdate");
                m.OnDisable = FindMessage(type, "OnDisable");
                m.OnDestroy = FindMessage(type, "OnDestroy");
                m.OnApplicationPause = FindMessage(type, "OnApplicationPause");
                m.OnApplicationFocus = FindMessage(type, "OnApplicationFocus");
                m.OnApplicationQuit = FindMessage(type, "OnApplicationQuit");
                messageCache[type] = m;
            }
            return m;
        }

        // A message method of any access, declared on the type or a base class of the game's.
        private static MethodInfo FindMessage(Type type, string name)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (m.Name == name && !m.IsGenericMethod && (ps.Length == 0 || (ps.Length == 1 && ps[0].ParameterType == typeof(bool))))
                    {
                        return m;
                    }
                }
            }
            return null;
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == 0 && !m.IsGenericMethod)
                    {
                        return m;
                    }
                }
            }
            return null;
        }

        // Calls a game method as the engine does: an exception is logged, not thrown on.
        private static object Call(object target, MethodInfo m, object arg)
        {
            if (m == null)
            {
                return null;
            }
            object result = null;
            busy++;
            try
            {
                object[] args = arg == null || m.GetParameters().Length == 0 ? null : new object[] { arg };
                result = m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            finally
            {
                busy--;
            }
            if (busy == 0)
            {
                FlushDestroys();
            }
            return result;
        }

        // Brings every MonoBehaviour under go in line with its active state: Awake on the first
        // activation, then OnEnable or OnDisable; deactivation stops coroutines.
        internal static void Refresh(GameObject go)
        {
            if (suspend > 0 || go == null || go.IsAsset)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    RefreshBehaviour(mb);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Refresh(child.gameObject);
            }
        }

        internal static void RefreshBehaviour(MonoBehaviour mb)
        {
            if (suspend > 0 || mb.destroyed || mb.owner == null || mb.owner.IsAsset)
            {
                return;
            }
            Messages m = MessagesOf(mb.GetType());
            if (mb.owner.activeInHierarchy && !mb.awoken)
            {
                mb.awoken = true;
                Call(mb, m.Awake, null);
            }
            if (mb.destroyed)
            {
                return;
            }
            bool active = mb.owner.activeInHierarchy;
            bool enable = active && mb.enabled;
            if (enable && !mb.enableCalled)
            {
                mb.enableCalled = true;
                Call(mb, m.OnEnable, null);
            }
            else if (!enable && mb.enableCalled)
            {
                mb.enableCalled = false;
                Call(mb, m.OnDisable, null);
            }
            if (!active)
            {
                StopCoroutines(mb, c => true);
            }
        }

        // Destroy

        internal static void DestroyNow(Object obj)
        {
            busy++;
            try
            {
                DestroyOne(obj);
            }
            finally
            {
                busy--;
            }
            if (busy == 0)
            {
                FlushDestroys();
            }
        }

        private static void FlushDestroys()
        {
            busy++;
            try
            {
                while (pendingDestroys.Count > 0)
                {
                    Object[] list = pendingDestroys.ToArray();
                    pendingDestroys.Clear();
                    foreach (Object o in list)
                    {
                        DestroyOne(o);
                    }
                }
            }
            finally
            {
                busy--;
            }
        }

        private static void DestroyOne(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                List<GameObject> all = new List<GameObject>();
                CollectHierarchy(go, all);
                if (go.transform.parent != null)
                {
                    go.transform.parent.children.Remove(go.transform);
                    go.transform.parentTransform = null;
                }
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (mb != null && mb.enableCalled)
                        {
                            mb.enableCalled = false;
                            Call(mb, MessagesOf(mb.GetType()).OnDisable, null);
                        }
                    }
                }
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (mb != null)
                        {
                            EndBehaviour(mb);
                        }
                    }
                }
                foreach (GameObject g in all)
                {
                    g.destroyed = true;
                    foreach (Component c in g.components)
                    {
                        c.destroyed = true;
                    }
                }
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            Component comp = obj as Component;
            if (comp != null)
            {
                MonoBehaviour mb = comp as MonoBehaviour;
                if (mb != null)
                {
                    if (mb.enableCalled)
                    {
                        mb.enableCalled = false;
                        Call(mb, MessagesOf(mb.GetType()).OnDisable, null);
                    }
                    EndBehaviour(mb);
                }
                if (comp.owner != null)
                {
                    comp.owner.components.Remove(comp);
                }
            }
            obj.destroyed = true;
        }

        private static void EndBehaviour(MonoBehaviour mb)
        {
            StopCoroutines(mb, c => true);
            CancelInvokes(mb);
            if (mb.awoken && !mb.destroyed)
            {
                Call(mb, MessagesOf(mb.GetType()).OnDestroy, null);
            }
        }

        private static void CollectHierarchy(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.transform.children)
            {
                CollectHierarchy(child.gameObject, all);
            }
        }

        // Coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                Debug.LogError("Coroutine couldn't be started: the routine is null.");
                return null;
            }
            if (owner.owner == null || !owner.owner.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.owner = owner;
            co.root = routine;
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine co in coroutines)
            {
                if (co.owner == (object)owner && !co.done && match(co))
                {
                    co.done = true;
                }
            }
        }

        // Runs the coroutine until it yields something to wait for, or ends.
        private static void Advance(Coroutine co)
        {
            busy++;
            try
            {
                while (!co.done)
                {
                    IEnumerator top = co.stack.Peek();
                    bool more;
                    try
                    {
                        more = top.MoveNext();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                        co.done = true;
                        break;
                    }
                    if (co.done)
                    {
                        break;
                    }
                    if (!more)
                    {
                        co.stack.Pop();
                        if (co.stack.Count == 0)
                        {
                            co.done = true;
                        }
                        continue;
                    }
                    object y = top.Current;
                    if (y is IEnumerator)
                    {
                        co.stack.Push((IEnumerator)y);
                        continue;
                    }
                    co.wait = y;
                    co.waitFrame = frameCount;
                    if (y is WaitForSeconds)
                    {
                        co.waitUntil = time + ((WaitForSeconds)y).seconds;
                    }
                    break;
                }
            }
            finally
            {
                busy--;
            }
            if (busy == 0)
            {
                FlushDestroys();
            }
        }

        private static bool Ready(Coroutine co)
        {
            object w = co.wait;
            if (w is WaitForEndOfFrame)
            {
                return false;
            }
            if (w is WaitForSeconds)
            {
                return frameCount > co.waitFrame && time >= co.waitUntil - Epsilon;
            }
            if (w is Coroutine)
            {
                return ((Coroutine)w).done;
            }
            if (w is AsyncOperation)
            {
                return ((AsyncOperation)w).isDone;
            }
            return frameCount > co.waitFrame;
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || (co.wait is WaitForEndOfFrame) != endOfFrame)
                {
                    continue;
                }
                if (co.owner.destroyed || co.owner.owner == null || !co.owner.owner.activeInHierarchy)
                {
                    co.done = true;
                    continue;
                }
                if (endOfFrame || Ready(co))
                {
                    Advance(co);
                }
            }
            coroutines.RemoveAll(c => c.done);
        }

        // Invoke

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
        {
            InvokeEntry e = new InvokeEntry();
            e.owner = owner;
            e.method = method;
            e.due = time + delay;
            invokes.Add(e);
        }

        internal static void CancelInvokes(MonoBehaviour owner)
        {
            foreach (InvokeEntry e in invokes)
            {
                if (e.owner == (object)owner)
                {
                    e.cancelled = true;
                }
            }
        }

        private static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (e.cancelled)
                {
                    continue;
                }
                if (e.owner.destroyed)
                {
                    e.cancelled = true;
                    continue;
                }
                if (time < e.due - Epsilon)
                {
                    continue;
                }
                e.cancelled = true;
                MethodInfo m = FindMethod(e.owner.GetType(), e.method);
                if (m == null)
                {
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
                    continue;
                }
                Call(e.owner, m, null);
            }
            invokes.RemoveAll(e => e.cancelled);
        }

        // The frame

        internal static void Step()
        {
            inFrame = true;
            busy++;
            try
            {
                objects.RemoveAll(g => g.destroyed);
                behaviours.RemoveAll(b => b.destroyed);

                // Each frame advances by a fixed step, the inverse of targetFrameRate or 1/60 s
                // when it is unset, where Unity measures real elapsed time; with targetFrameRate
                // 30, deltaTime is 1/30 s times timeScale on every frame.
                float step = Application.targetFrameRate > 0 ? 1f / Application.targetFrameRate : 1f / 60f;
                unscaledDeltaTime = step;
                deltaTime = step * timeScale;
                time += deltaTime;
                unscaledTime += step;
                frameCount++;
                Input.BeginFrame();

                RunStarts();
                foreach (MonoBehaviour mb in behaviours.ToArray())
                {
                    if (mb.started && !mb.destroyed && mb.isActiveAndEnabled && !mb.owner.IsAsset)
                    {
                        Call(mb, MessagesOf(mb.GetType()).Update, null);
                    }
                }
                RunCoroutines(false);
                RunInvokes();
                foreach (MonoBehaviour mb in behaviours.ToArray())
                {
                    if (mb.started && !mb.destroyed && mb.isActiveAndEnabled && !mb.owner.IsAsset)
                    {
                        Call(mb, MessagesOf(mb.GetType()).LateUpdate, null);
                    }
                }
                RunCoroutines(true);
                FlushDestroys();
                StepSceneOperation();
                Input.EndFrame();
            }
            finally
            {
                busy--;
                inFrame = false;
            }
            LoadPendingScenes();
        }

        // Start runs once, before the behaviour's first Update, while it is active and enabled.
        private static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour mb in behaviours.ToArray())
                {
                    if (mb.awoken && !mb.started && !mb.destroyed && mb.isActiveAndEnabled && !mb.owner.IsAsset)
                    {
                        mb.started = true;
                        any = true;
                        IEnumerator routine = Call(mb, MessagesOf(mb.GetType()).Start, null) as IEnumerator;
                        if (routine != null)
                        {
                            StartCoroutine(mb, routine);
                        }
                    }
                }
            }
        }

        // Scenes

        internal static void LoadScene(string name)
        {
            if (inFrame || loadingScene)
            {
                pendingScene = name;
                return;
            }
            // Outside a frame the scene is built before this returns, whereas Unity's
            // SceneManager.LoadScene completes in the next frame; inside a frame the load waits
            // for the end of Step.
            pendingScene = name;
            LoadPendingScenes();
        }

        internal static AsyncOperation LoadSceneAsync(string name)
        {
            AsyncOperation op = new AsyncOperation();
            op.sceneName = name;
            pendingSceneOp = op;
            return op;
        }

        // The async load: progress rises to 0.9, then the scene loads once activation is allowed.
        private static void StepSceneOperation()
        {
            AsyncOperation op = pendingSceneOp;
            if (op == null)
            {
                return;
            }
            if (op.progressValue >= 0.9f && op.allowSceneActivation)
            {
                pendingSceneOp = null;
                completingSceneOp = op;
                pendingScene = op.sceneName;
                return;
            }
            // Progress climbs by a fixed 0.3 per frame, from 0 to 0.3, 0.6 and then 0.9 where it
            // is capped, instead of following real loading work as in Unity.
            op.progressValue = Math.Min(0.9f, op.progressValue + 0.3f);
        }

        private static void LoadPendingScenes()
        {
            while (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadSceneNow(name);
            }
        }

        private static void LoadSceneNow(string name)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered (EngineHost.RegisterScene).");
                return;
            }
            loadingScene = true;
            busy++;
            try
            {
                foreach (GameObject go in LiveObjects())
                {
                    if (go.transform.parent == null && !go.keepOnLoad)
                    {
                        DestroyOne(go);
                    }
                }
                FlushDestroys();
                activeScene = name;
                suspend++;
                try
                {
                    build();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
                finally
                {
                    suspend--;
                }
                foreach (GameObject go in LiveObjects())
                {
                    if (go.transform.parent == null)
                    {
                        Refresh(go);
                    }
                }
                FlushDestroys();
            }
            finally
            {
                busy--;
                loadingScene = false;
            }
            if (completingSceneOp != null && completingSceneOp.sceneName == name)
            {
                completingSceneOp.progressValue = 1f;
                completingSceneOp.done = true;
                completingSceneOp = null;
            }
        }

        // Host calls

        internal static void Quit()
        {
            // Unity also disables and destroys the remaining objects on quitting, sending
            // OnDisable and OnDestroy; here only the pause, focus and quit messages are sent
            // before the prefs are saved.
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.destroyed && mb.awoken && mb.isActiveAndEnabled && !mb.owner.IsAsset)
                {
                    Messages m = MessagesOf(mb.GetType());
                    Call(mb, m.OnApplicationPause, true);
                    Call(mb, m.OnApplicationFocus, false);
                }
            }
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.destroyed && mb.awoken && !mb.owner.IsAsset)
                {
                    Call(mb, MessagesOf(mb.GetType()).OnApplicationQuit, null);
                }
            }
            PlayerPrefs.Save();
        }

        internal static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingDestroys.Clear();
            scenes.Clear();
            prefabs.Clear();
            Resources.Clear();
            activeScene = "";
            pendingScene = null;
            pendingSceneOp = null;
            completingSceneOp = null;
            loadingScene = false;
            time = 0;
            unscaledTime = 0;
            deltaTime = 0f;
            unscaledDeltaTime = 0f;
            frameCount = 0;
            timeScale = 1f;
            busy = 0;
            suspend = 0;
            inFrame = false;
            quitRequested = false;
            Application.targetFrameRate = -1;
            Debug.unityLogger.logEnabled = true;
            PlayerPrefs.ClearCache();
            Input.Clear();
            Screen.Reset();
        }
    }
}
