// Stand-in for Unity's player loop: the host API (Reset, Step, Run, RegisterScene, After ...) and the frame order:
// Start, FixedUpdate, Update, coroutines, timers, LateUpdate, triggers, OnGUI, end-of-frame coroutines, destroys.
// Unity messages are found by reflection (public or not, inherited) on every Behaviour and cached per type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal enum Msg { Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnGUI, OnDisable, OnDestroy, OnTriggerEnter, OnTriggerEnter2D }

        sealed class Timer { public double due; public bool unscaled; public MonoBehaviour owner; public string method; public Action action; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<AsyncOperation> pendingOps = new List<AsyncOperation>();
        static readonly Dictionary<Type, MethodInfo[]> messages = new Dictionary<Type, MethodInfo[]>();
        static readonly Dictionary<(Type, string), MethodInfo> named = new Dictionary<(Type, string), MethodInfo>();
        static string pendingScene, persistent;
        internal static int frame, wakeSuppressed;
        internal static bool inStep;
        internal static double time, unscaledTime;

        public static string ResourcesPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static RuntimePlatform Platform { get; } = RuntimePlatform.Android;
        // Set by Application.Quit(); the host reads it.
        public static bool QuitRequested { get; internal set; }
        public static IEnumerable<GameObject> AllObjects => objects.Where(g => !g.destroyed).ToArray();

        // A fresh temp folder unless Reset named one.
        public static string PersistentDataPath
        {
            // Unity's persistentDataPath stays the same for an app from run to run. Here each
            // process gets a new folder with a random name, and so does each Reset that names no
            // path, since Reset leaves the path null until it is next read.
            get
            {
                if (persistent == null)
                    Directory.CreateDirectory(persistent = Path.Combine(Path.GetTempPath(), "unity-standin-" + Guid.NewGuid().ToString("N")));
                return persistent;
            }
        }
        internal static string PersistentOrNull => persistent;

        public static void Reset(string persistentDataPath = null)
        {
            // Every object goes as at a scene unload (OnDisable, OnDestroy), kept ones too.
            foreach (var go in objects.ToArray()) if (!go.destroyed && go.transform.parentT is null) DestroyTree(go);
            foreach (var go in objects) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
            objects.Clear(); pendingDestroy.Clear(); timers.Clear(); pendingOps.Clear();
            Coroutine.Reset(); Triggers.Reset(); Time.Reset();
            Physics2D.gravity = new Vector2(0, -9.81f);
            pendingScene = null;
            frame = 0; wakeSuppressed = 0; time = unscaledTime = 0; inStep = false; QuitRequested = false;
            Input.Reset(); GUI.Reset();
            persistent = persistentDataPath;
            if (persistent != null) Directory.CreateDirectory(persistent);
            PlayerPrefs.Load();
        }

        public static void Step(float deltaTime = 1f / 60f)
        {
            if (inStep) throw new InvalidOperationException("Engine.Step called inside a frame");
            inStep = true;
            try
            {
                frame++;
                Time.deltaTime = deltaTime * Time.timeScale;
                time += Time.deltaTime; unscaledTime += deltaTime;
                StartPending();
                // One fixed step per frame, so the fixed step is the frame's step.
                if (Time.deltaTime > 0) { Time.fixedDeltaTime = Time.deltaTime; Pass(Msg.FixedUpdate); }
                Pass(Msg.Update);
                Coroutine.RunAll(false);
                RunTimers();
                Pass(Msg.LateUpdate);
                // Trigger messages come after LateUpdate here. Unity sends them from its physics
                // step, after FixedUpdate and before Update.
                Triggers.Pass();
                GUI.BeginFrame();
                Pass(Msg.OnGUI);
                GUI.EndFrame();
                Coroutine.RunAll(true);
                FlushDestroys();
                if (pendingScene != null) { var s = pendingScene; pendingScene = null; DoLoad(s); }
                Input.EndFrame();
            }
            finally { inStep = false; }
        }

        public static void Run(float seconds, float deltaTime = 1f / 60f)
        {
            for (double end = unscaledTime + seconds - 1e-6; unscaledTime < end;) Step(deltaTime);
        }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        // Host-side timer on the unscaled clock, run inside Step.
        public static void After(float seconds, Action action) { timers.Add(new Timer { due = unscaledTime + seconds, unscaled = true, action = action }); }

        // ---- loop internals ----
        internal static void AfterScaled(float seconds, Action action) { timers.Add(new Timer { due = time + seconds, action = action }); }
        internal static void AddInvoke(MonoBehaviour owner, string method, float delay) { timers.Add(new Timer { due = time + delay, owner = owner, method = method }); }
        internal static void CancelInvoke(MonoBehaviour owner, string method = null) { timers.RemoveAll(t => ReferenceEquals(t.owner, owner) && (method == null || t.method == method)); }
        internal static bool IsInvoking(MonoBehaviour owner, string method) { return timers.Any(t => ReferenceEquals(t.owner, owner) && t.method == method); }

        static void RunTimers()
        {
            var due = timers.Where(t => (t.unscaled ? unscaledTime : time) + 1e-6 >= t.due).OrderBy(t => t.due).ToList();
            foreach (var t in due)
            {
                if (!timers.Remove(t)) continue;   // cancelled by an earlier one
                if (t.action != null)
                {
                    try { t.action(); } catch (Exception e) { Report(e, null, "timer"); }
                }
                else if (!t.owner.destroyed)
                {
                    var m = FindMethod(t.owner.GetType(), t.method);
                    if (m == null) Debug.LogError("Invoke: " + t.owner.GetType().Name + " has no method " + t.method + " without parameters to call");
                    else Call(t.owner, m, null);
                }
            }
        }

        static void StartPending()
        {
            foreach (var go in objects.ToArray())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (var c in go.components.ToArray())
                        if (c.live && !c.started)
                        {
                            c.started = true;
                            if (Send(c, Msg.Start) is IEnumerator e && c is MonoBehaviour mb && mb.live) mb.StartCoroutine(e);
                        }
        }

        static void Pass(Msg m)
        {
            foreach (var go in objects.ToArray())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (var c in go.components.ToArray())
                        if (c.live && c.started) Send(c, m);
        }

        // Unity message lookup: declared on the component's class or a base class below Behaviour.
        internal static object Send(Component c, Msg m, object arg = null)
        {
            if (!(c is Behaviour)) return null;
            var t = c.GetType();
            if (!messages.TryGetValue(t, out var found))
            {
                found = new MethodInfo[11];
                for (int i = 0; i < found.Length; i++) found[i] = Find(t, ((Msg)i).ToString(), i >= (int)Msg.OnTriggerEnter ? 1 : 0);
                messages[t] = found;
            }
            var mi = found[(int)m];
            return mi == null ? null : Call(c, mi, arg == null ? null : new[] { arg });
        }

        internal static MethodInfo FindMethod(Type t, string name)
        {
            if (!named.TryGetValue((t, name), out var m)) named[(t, name)] = m = Find(t, name, 0);
            return m;
        }

        static MethodInfo Find(Type t, string name, int argc)
        {
            for (; t != null && t != typeof(Behaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsAbstract && !m.IsGenericMethodDefinition && m.GetParameters().Length == argc) return m;
            return null;
        }

        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Report(e.InnerException ?? e, target, m.Name); return null; }
        }

        // An exception thrown by a game callback is printed to stderr, and the frame goes on, as in Unity.
        internal static void Report(Exception e, object target, string where)
        {
            Console.Error.WriteLine("Exception in " + (target == null ? "" : target.GetType().Name + ".") + where + ": " + e);
        }

        // ---- lifecycle ----
        internal static void Wake(Component c)
        {
            if (c.awoken || c.destroyed) return;
            c.awoken = true;
            Send(c, Msg.Awake);
            Enable(c);
        }

        internal static void Enable(Component c)
        {
            if (c is Behaviour b && b.on && !b.live && b.awoken && !b.destroyed && b.go.activeInHierarchy)
            {
                b.live = true;
                Send(b, Msg.OnEnable);
            }
        }

        internal static void Disable(Component c)
        {
            if (!c.live) return;
            c.live = false;
            Send(c, Msg.OnDisable);
        }

        // go has just become active in the hierarchy: Awake (first time) and OnEnable down the tree.
        internal static void Activated(GameObject go)
        {
            if (wakeSuppressed > 0 || go.destroyed || !go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                if (!c.awoken) Wake(c); else Enable(c);
            }
            foreach (var ch in go.transform.children.ToArray()) if (ch.go.activeSelf) Activated(ch.go);
        }

        // go has just become inactive in the hierarchy: OnDisable down the tree; its coroutines stop.
        internal static void Deactivated(GameObject go)
        {
            foreach (var c in go.components.ToArray())
            {
                Disable(c);
                if (c is MonoBehaviour mb) Coroutine.StopAll(mb);
            }
            foreach (var ch in go.transform.children.ToArray()) Deactivated(ch.go);
        }

        internal static void FlushDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                var list = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (var o in list) DestroyNow(o);
            }
            objects.RemoveAll(g => g.destroyed);
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed || o.dying) return;
            if (o is GameObject go) { DestroyTree(go); return; }
            if (o is Transform) { Debug.LogError("Destroy: a Transform stays with its object; destroy the GameObject to remove it"); return; }
            if (o is Component c)
            {
                c.dying = true;
                Disable(c);
                if (c.awoken) Send(c, Msg.OnDestroy);
                c.go.components.RemoveAll(x => ReferenceEquals(x, c));
                c.destroyed = true;
                return;
            }
            o.destroyed = true;
        }

        static void DestroyTree(GameObject root)
        {
            var all = new List<GameObject>();
            void Collect(GameObject g) { all.Add(g); foreach (var ch in g.transform.children) Collect(ch.go); }
            Collect(root);
            foreach (var g in all) g.dying = true;
            foreach (var g in all) foreach (var c in g.components.ToArray()) Disable(c);
            foreach (var g in all) foreach (var c in g.components.ToArray()) if (c.awoken && !c.destroyed) Send(c, Msg.OnDestroy);
            root.transform.Detach();
            foreach (var g in all)
            {
                g.destroyed = true;
                foreach (var c in g.components) c.destroyed = true;
            }
        }

        // ---- scenes ----
        // False, with an error in the log, for a name no scene was registered under.
        internal static bool LoadScene(string name, AsyncOperation op)
        {
            if (name == null || !scenes.ContainsKey(name))
            {
                Debug.LogError("no scene is registered as '" + name + "'");
                return false;
            }
            if (op != null) pendingOps.Add(op);
            if (inStep) pendingScene = name;   // loads at the end of this frame, as Unity loads in the next frame
            else DoLoad(name);
            return true;
        }

        static void DoLoad(string name)
        {
            foreach (var go in objects.ToArray())
                if (!go.destroyed && go.transform.parentT is null && !go.keep) DestroyTree(go);
            objects.RemoveAll(g => g.destroyed);
            scenes[name]();
            // Every pending async operation becomes done at once when the next load runs, with no
            // progress in between. In Unity an async scene load can take several frames before
            // isDone turns true.
            foreach (var op in pendingOps) op.isDone = true;
            pendingOps.Clear();
        }
    }
}
