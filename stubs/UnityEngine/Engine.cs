// Stand-in for the Unity player loop (headless engine stand-in): Engine (Reset/Step/Run), lifecycle messages by reflection, coroutines, Invoke, deferred Destroy, scene roots.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameStep = 0.02f;
        public static string ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static GameObject[] DontDestroyOnLoadRoots { get { return ddolScene.roots.ToArray(); } }

        internal sealed class SceneData
        {
            public readonly string name;
            public readonly List<GameObject> roots = new List<GameObject>();
            public SceneData(string name) { this.name = name; }
        }
        internal static SceneData activeScene = new SceneData("");
        internal static readonly SceneData ddolScene = new SceneData("DontDestroyOnLoad");
        internal static string pendingScene;

        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();
        private sealed class InvokeEntry { public MonoBehaviour mb; public string method; public double due; }
        private static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        private const double Eps = 1e-5;

        // ---- public driving API ----
        public static void Reset()
        {
            var roots = new List<GameObject>(activeScene.roots);
            roots.AddRange(ddolScene.roots);
            foreach (GameObject root in roots) DestroyNow(root);
            activeScene = new SceneData("");
            ddolScene.roots.Clear();
            behaviours.Clear(); coroutines.Clear(); pendingDestroy.Clear(); invokes.Clear();
            pendingScene = null;
            Time.ResetClock();
            Input.ResetState();
            PlayerPrefs.Load();
            Resources.ClearCache();
            // Random gets a fixed seed, so each run repeats the same sequence; Unity seeds it from
            // an arbitrary value at startup instead.
            Random.InitState(0);
        }

        public static void Run(float seconds)
        {
            int n = (int)Math.Round(seconds / FrameStep);
            for (int i = 0; i < n; i++) Step();
        }

        public static void Step()
        {
            Time.BeginFrame();
            Input.BeginFrame();
            foreach (MonoBehaviour mb in behaviours.ToArray()) Ready(mb);
            while (Time.fixedTimeD + Time.fixedDeltaTime <= Time.timeD + Eps)
            {
                Time.fixedTimeD += Time.fixedDeltaTime;
                Time.inFixed = true;
                Broadcast("FixedUpdate");
                Physics2D.Simulate(Time.fixedDeltaTime);
                Time.inFixed = false;
            }
            Broadcast("Update");
            RunCoroutines(false);
            RunInvokes();
            DG.Tweening.DOTween.ManualUpdate(Time.deltaTime, Time.unscaledDeltaTime);
            Broadcast("LateUpdate");
            RunCoroutines(true);
            RunDestroys();
            if (pendingScene != null) { string s = pendingScene; pendingScene = null; LoadSceneNow(s); }
            behaviours.RemoveAll(b => b.destroyed);
        }

        // ---- messages ----
        private static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();

        // The named instance method with argCount parameters, any visibility, declared on the type or a base script class.
        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (methodCache.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(Object); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argCount) { found = m; break; }
            methodCache[key] = found;
            return found;
        }

        // Runs a message; an exception is logged (as Unity does) and the loop goes on. A returned IEnumerator runs as a coroutine.
        internal static void Call(Object target, MethodInfo m, object[] args)
        {
            try
            {
                object r = m.Invoke(target, args);
                // Any message that returns an IEnumerator is started as a coroutine here, Awake
                // included, while Unity does not run Awake as a coroutine.
                if (r is IEnumerator e && target is MonoBehaviour mb) StartCoroutine(mb, e, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
            }
        }

        internal static bool Send(Object target, string message)
        {
            MethodInfo m = FindMethod(target.GetType(), message, 0);
            if (m != null) Call(target, m, null);
            return m != null;
        }

        // For Physics2D's trigger messages and GameObject.SendMessage: every MonoBehaviour on go, enabled or not.
        public static bool SendMessage(GameObject go, string method, object arg)
        {
            bool any = false;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                MethodInfo m = FindMethod(c.GetType(), method, 1);
                if (m != null) { any = true; Call(c, m, new[] { arg }); }
                else if ((m = FindMethod(c.GetType(), method, 0)) != null) { any = true; Call(c, m, null); }
            }
            return any;
        }

        private static bool Ready(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.enabledValue || !mb.go.activeInHierarchy) return false;
            if (!mb.started)
            {
                mb.started = true;
                Send(mb, "Start");
                if (mb.destroyed || !mb.enabledValue || !mb.go.activeInHierarchy) return false;
            }
            return true;
        }

        private static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (Ready(mb)) Send(mb, message);
        }

        // ---- activation ----
        internal static void ChangeHierarchy(GameObject go, Action change)
        {
            bool was = go.activeInHierarchy;
            change();
            bool now = go.activeInHierarchy;
            if (was == now) return;
            if (now) Activate(go); else Deactivate(go);
        }

        // Awake then OnEnable, component by component, then the active children.
        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed || !go.activeInHierarchy) continue;
                if (!mb.awoken)
                {
                    mb.awoken = true;
                    behaviours.Add(mb);
                    Send(mb, "Awake");
                }
                if (mb.enabledValue && !mb.onEnabled && !mb.destroyed && go.activeInHierarchy) { mb.onEnabled = true; Send(mb, "OnEnable"); }
            }
            foreach (Transform child in go.tr.children.ToArray())
                if (child.go.activeInHierarchy) Activate(child.go);
        }

        private static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb)) continue;
                StopCoroutines(mb);
                if (mb.onEnabled) { mb.onEnabled = false; Send(mb, "OnDisable"); }
            }
            foreach (Transform child in go.tr.children.ToArray())
                if (child.go.activeSelfValue && !child.go.destroyed) Deactivate(child.go);
        }

        internal static void SetEnabled(Behaviour b, bool value)
        {
            if (b.enabledValue == value) return;
            b.enabledValue = value;
            if (!(b is MonoBehaviour mb) || !mb.awoken || mb.destroyed || !mb.go.activeInHierarchy) return;
            if (value && !mb.onEnabled) { mb.onEnabled = true; Send(mb, "OnEnable"); }
            else if (!value && mb.onEnabled) { mb.onEnabled = false; Send(mb, "OnDisable"); }
        }

        internal static Component CreateComponent(GameObject go, Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = go;
            go.components.Add(c);
            return c;
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || typeof(Transform).IsAssignableFrom(type))
            {
                Debug.LogError("AddComponent: can't add " + type + " to " + go.name);
                return null;
            }
            Component c = CreateComponent(go, type);
            if (c is MonoBehaviour mb && go.activeInHierarchy)
            {
                mb.awoken = true;
                behaviours.Add(mb);
                Send(mb, "Awake");
                if (mb.enabledValue && !mb.onEnabled && !mb.destroyed && go.activeInHierarchy) { mb.onEnabled = true; Send(mb, "OnEnable"); }
            }
            return c;
        }

        // ScriptableObjects get Awake and OnEnable when created or loaded.
        internal static void AwakeAsset(Object asset)
        {
            Send(asset, "Awake");
            Send(asset, "OnEnable");
        }

        // ---- destroy ----
        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (Object.IsNull(obj)) return;
            pendingDestroy.Add(new KeyValuePair<Object, double>(obj, Time.Now + t));
        }

        private static void RunDestroys()
        {
            var due = pendingDestroy.FindAll(p => p.Value <= Time.timeD + Eps);
            pendingDestroy.RemoveAll(p => p.Value <= Time.timeD + Eps);
            foreach (var p in due) DestroyNow(p.Key);
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            if (obj is GameObject go) DestroyGameObject(go);
            else if (obj is Transform) Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    StopCoroutines(mb);
                    if (mb.onEnabled) { mb.onEnabled = false; Send(mb, "OnDisable"); }
                    if (mb.awoken) Send(mb, "OnDestroy");
                }
                c.destroyed = true;
                if (c.go != null) c.go.components.Remove(c);
            }
            else
            {
                if (obj is ScriptableObject) { Send(obj, "OnDisable"); Send(obj, "OnDestroy"); }
                obj.destroyed = true;
            }
        }

        private static void DestroyGameObject(GameObject go)
        {
            if (go.activeInHierarchy) Deactivate(go);
            var all = new List<GameObject>();
            CollectHierarchy(go, all);
            foreach (GameObject g in all)
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Send(mb, "OnDestroy");
            foreach (GameObject g in all)
            {
                g.destroyed = true;
                foreach (Component c in g.components)
                {
                    c.destroyed = true;
                    if (c is MonoBehaviour mb) StopCoroutines(mb);
                }
            }
            if (go.tr.parentT != null) { go.tr.parentT.children.Remove(go.tr); go.tr.parentT = null; }
            else if (go.rootScene != null) { go.rootScene.roots.Remove(go); go.rootScene = null; }
        }

        internal static void CollectHierarchy(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.tr.children.ToArray()) CollectHierarchy(child.go, all);
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
        {
            if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
            if (mb.destroyed || !mb.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = mb, methodName = methodName, routine = routine };
            c.stack.Push(routine);
            mb.coroutines.Add(c);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        // Runs the coroutine up to its next wait; nested enumerators run on its own stack.
        private static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(c); return; }
                if (c.done) return;
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { Finish(c); return; }
                    continue;
                }
                object y = top.Current;
                c.frame = Time.frameCount;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                if (y is Coroutine child)
                {
                    if (child.done) continue;
                    c.wait = Coroutine.Wait.Child;
                    child.waiters.Add(c);
                    return;
                }
                if (y is WaitForSeconds w) { c.wait = Coroutine.Wait.Seconds; c.until = Time.Now + w.seconds; return; }
                if (y is WaitForEndOfFrame) { c.wait = Coroutine.Wait.EndOfFrame; return; }
                if (y is AsyncOperation op) { c.wait = Coroutine.Wait.Async; c.op = op; return; }
                c.wait = Coroutine.Wait.Frame;
                return;
            }
        }

        private static void Finish(Coroutine c)
        {
            if (c.done) return;
            c.done = true;
            c.owner.coroutines.Remove(c);
            coroutines.Remove(c);
            foreach (Coroutine w in c.waiters.ToArray())
                if (!w.done && w.wait == Coroutine.Wait.Child) Advance(w);
            c.waiters.Clear();
        }

        internal static void StopCoroutine(Coroutine c) { Finish(c); }

        private static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine c in mb.coroutines.ToArray()) Finish(c);
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            int frame = Time.frameCount;
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                bool go;
                if (endOfFrame) go = c.wait == Coroutine.Wait.EndOfFrame;
                else if (c.frame >= frame) go = false;
                else if (c.wait == Coroutine.Wait.Frame) go = true;
                else if (c.wait == Coroutine.Wait.Seconds) go = Time.timeD + Eps >= c.until;
                else if (c.wait == Coroutine.Wait.Async) go = c.op.isDone;
                else go = false;
                if (!go) continue;
                if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { Finish(c); continue; }
                Advance(c);
            }
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour mb, string method, float time)
        {
            invokes.Add(new InvokeEntry { mb = mb, method = method, due = Time.Now + time });
        }

        private static void RunInvokes()
        {
            var due = invokes.FindAll(i => i.due <= Time.timeD + Eps);
            invokes.RemoveAll(i => i.due <= Time.timeD + Eps);
            foreach (InvokeEntry i in due)
            {
                if (i.mb.destroyed) continue;
                MethodInfo m = FindMethod(i.mb.GetType(), i.method, 0);
                if (m == null) Debug.LogError("Trying to Invoke method: " + i.mb.GetType().Name + "." + i.method + " couldn't be called.");
                else Call(i.mb, m, null);
            }
        }

        // ---- scenes and roots ----
        internal static void AddRoot(GameObject go, SceneData scene)
        {
            go.rootScene = scene;
            scene.roots.Add(go);
        }

        internal static void MoveToDontDestroyOnLoad(GameObject root)
        {
            if (root.rootScene == null || root.rootScene == ddolScene) return;
            root.rootScene.roots.Remove(root);
            AddRoot(root, ddolScene);
        }

        internal static List<GameObject> WorldRoots()
        {
            var roots = new List<GameObject>(activeScene.roots);
            roots.AddRange(ddolScene.roots);
            return roots;
        }

        // Every object of the loaded scenes, depth first; inactive subtrees only when asked.
        internal static List<GameObject> WorldObjects(bool includeInactive)
        {
            var all = new List<GameObject>();
            foreach (GameObject root in WorldRoots()) Walk(root, includeInactive, all);
            return all;
        }
        private static void Walk(GameObject go, bool includeInactive, List<GameObject> all)
        {
            if (!includeInactive && !go.activeSelfValue) return;
            all.Add(go);
            foreach (Transform child in go.tr.children) Walk(child.go, includeInactive, all);
        }

        // Destroys the scene's roots (DontDestroyOnLoad roots stay) and builds the roots of Resources/Scenes/<name>.json.
        private static void LoadSceneNow(string name)
        {
            string file = Path.Combine(ResourcesRoot, "Scenes", name + ".json");
            if (!File.Exists(file))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return;
            }
            foreach (GameObject root in activeScene.roots.ToArray()) DestroyNow(root);
            activeScene = new SceneData(name);
            Serializer.LoadScene(file, activeScene);
        }

        // ---- Instantiate ----
        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null) return Serializer.CloneAsset(original);
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = Serializer.CloneHierarchy(src, map);
            clone.name = src.name + "(Clone)";
            if (parent != null)
            {
                clone.tr.lp = src.tr.lp; clone.tr.lr = src.tr.lr; clone.tr.ls = src.tr.ls;
                if (worldPositionStays)
                {
                    clone.tr.lp = parent.InverseTransformPoint(src.tr.position);
                    clone.tr.lr = Quaternion.Inverse(parent.rotation) * src.tr.rotation;
                }
                ChangeHierarchy(clone, () => clone.tr.Reparent(parent));
            }
            else
            {
                clone.tr.lp = src.tr.position; clone.tr.lr = src.tr.rotation; clone.tr.ls = src.tr.lossyScale;
                if (position.HasValue) { clone.tr.lp = position.Value; clone.tr.lr = rotation.Value; }
                ChangeHierarchy(clone, () => AddRoot(clone, activeScene));
            }
            return map[original];
        }
    }
}
