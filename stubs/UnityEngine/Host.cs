// Stand-in for the Unity engine (not the engine itself): the frame loop that drives the scripts
// (Awake/OnEnable/Start/Update/OnDisable/OnDestroy, Invoke, coroutines, physics messages), time, input and
// the screen. The example host (start/) and the tests call EngineHost; the scripts never do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs the scripts one frame at a time. Frame handles queued destroys, advances Time, calls
    /// Start on scripts not yet started, steps Physics, calls Update, fires due Invoke entries,
    /// then steps coroutines, with WaitForEndOfFrame ones last, and ends by rebuilding dirty
    /// graphics and handling destroys again. GameObject, MonoBehaviour and Cloner add to the shared
    /// lists of objects, behaviours, coroutines and invokes. BeginScene and EndScene hold Awake and
    /// OnEnable back while a scene is built. The first Reset only records the scripts' static
    /// fields, and each later Reset puts those values back.
    /// </summary>
    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<(Object obj, float due)> destroyQueue = new List<(Object, float)>();
        /// <summary>While true, added components and activated objects get no callbacks (scene building).</summary>
        internal static bool loading;
        /// <summary>Exceptions thrown by the scripts: logged and kept, and the game goes on, as in the engine.</summary>
        public static readonly List<string> errors = new List<string>();

        /// <summary>Clears every object, time, input and cached data: a new process, as far as the scripts can tell.</summary>
        public static void Reset()
        {
            // The last scene's objects are gone: they compare equal to null from now on.
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            ResetStatics();
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            errors.Clear();
            loading = false;
            Time.Reset();
            Input.Reset();
            Screen.width = 1080;
            Screen.height = 1920;
            Application.Reset();
            PlayerPrefs.Reload();
            Resources.ClearCache();
            Physics.Reset();
            AudioListener.volume = 1f;
            UI.Graphic.ClearDirty();
        }

        static List<(FieldInfo field, object value)> initialStatics;

        /// <summary>The static fields of the scripts and stand-ins go back to their first values (collections
        /// to new empty ones), as in a new process.</summary>
        static void ResetStatics()
        {
            if (initialStatics == null)
            {
                initialStatics = new List<(FieldInfo, object)>();
                foreach (Type t in typeof(EngineHost).Assembly.GetTypes())
                {
                    if (t.ContainsGenericParameters || (t.Namespace ?? "").StartsWith("UnityEngine")) continue;
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!f.IsInitOnly && !f.IsLiteral) initialStatics.Add((f, f.GetValue(null)));
                    }
                }
                return;
            }
            foreach (var (f, v) in initialStatics)
            {
                f.SetValue(null, v is ICollection ? Activator.CreateInstance(v.GetType()) : v);
            }
        }

        /// <summary>Scene building: objects made until EndScene get no callbacks.</summary>
        public static void BeginScene() { loading = true; }

        /// <summary>Loads the built scene: Awake then OnEnable for every active script, in creation order.</summary>
        public static void EndScene()
        {
            loading = false;
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.destroyed && mb.gameObject.activeInHierarchy) Activate(mb);
            }
        }

        /// <summary>One frame of dt seconds (scaled by Time.timeScale for the game).</summary>
        public static void Frame(float dt = 1f / 60f)
        {
            // What a command destroyed between frames (a button press, which the engine handles inside a
            // frame) is gone before this frame starts or updates anything.
            ProcessDestroys();
            Time.Advance(dt);
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (Runs(mb) && !mb.started) StartBehaviour(mb);
            }
            // Physics.Step runs once per frame with the frame's deltaTime, and this loop never
            // sends FixedUpdate or LateUpdate. Unity calls FixedUpdate on a fixed timestep and
            // LateUpdate after every Update.
            if (Time.deltaTime > 0) Physics.Step();
            if (Input.mouseDownThisFrame) Physics.MouseDown(Input.mousePosition);
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (Runs(mb) && mb.started) CallNamed(mb, "Update");
            }
            RunInvokes();
            RunCoroutines(false);
            RunCoroutines(true);
            UI.Graphic.RebuildDirty();
            ProcessDestroys();
            Input.EndFrame();
        }

        /// <summary>Runs frames at 60 per second for the given seconds.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds * 60f);
            for (int i = 0; i < frames; i++) Frame(1f / 60f);
        }

        public static void ApplicationQuit()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.destroyed && mb.gameObject.activeInHierarchy) CallNamed(mb, "OnApplicationQuit");
            }
        }

        static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.awoken && mb.gameObject.activeInHierarchy; }

        static void StartBehaviour(MonoBehaviour mb)
        {
            mb.started = true;
            MethodInfo m = Callbacks.Find(mb.GetType(), "Start");
            if (m == null) return;
            object result = Call(mb, m, null);
            if (result is IEnumerator e) mb.StartCoroutine(e);
        }

        // ---- activation --------------------------------------------------------------------------------

        internal static void Activate(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                CallNamed(mb, "Awake");
            }
            if (mb.enabled && !mb.onEnableCalled && !mb.destroyed && mb.gameObject.activeInHierarchy) Enable(mb);
        }

        internal static void Enable(MonoBehaviour mb)
        {
            mb.onEnableCalled = true;
            CallNamed(mb, "OnEnable");
            if (mb is UI.Graphic g) g.SetVerticesDirty();
        }

        internal static void Disable(MonoBehaviour mb)
        {
            if (!mb.onEnableCalled) return;
            mb.onEnableCalled = false;
            CallNamed(mb, "OnDisable");
        }

        /// <summary>An object became active or inactive in the hierarchy: its scripts and those below it get
        /// Awake/OnEnable, or OnDisable with their coroutines stopped.</summary>
        internal static void ActiveChanged(GameObject go, bool active)
        {
            if (loading) return;
            if (active)
            {
                if (!go.activeInHierarchy) return;
                foreach (Component c in go.components.ToArray())
                {
                    if (!go.activeInHierarchy) return;
                    if (c is MonoBehaviour mb && !mb.destroyed) Activate(mb);
                }
                foreach (Transform child in go.transform.children.ToArray())
                {
                    if (child.gameObject.selfActive) ActiveChanged(child.gameObject, true);
                }
            }
            else
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour mb && !mb.destroyed)
                    {
                        Disable(mb);
                        StopCoroutines(mb, null);
                    }
                }
                foreach (Transform child in go.transform.children.ToArray())
                {
                    if (child.gameObject.selfActive) ActiveChanged(child.gameObject, false);
                }
            }
        }

        // ---- destroy -----------------------------------------------------------------------------------

        internal static void QueueDestroy(Object obj, float t)
        {
            if (obj == null) return;
            destroyQueue.Add((obj, Time.time + t));
        }

        static void ProcessDestroys()
        {
            for (int guard = 0; guard < 100; guard++)
            {
                var due = destroyQueue.Where(d => d.due <= Time.time).ToList();
                if (due.Count == 0) return;
                foreach (var d in due) destroyQueue.Remove(d);
                foreach (var d in due) DestroyNow(d.obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) ActiveChanged(go, false);
                foreach (Transform t in go.transform.SelfAndDescendants().ToList())
                {
                    foreach (Component c in t.gameObject.components.ToArray()) DestroyComponent(c, false);
                }
                foreach (Transform t in go.transform.SelfAndDescendants().ToList())
                {
                    t.gameObject.destroyed = true;
                    objects.Remove(t.gameObject);
                }
                if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb && c.gameObject.activeInHierarchy) Disable(mb);
                DestroyComponent(c, true);
            }
        }

        static void DestroyComponent(Component c, bool detach)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb, null);
                invokes.RemoveAll(i => i.target == mb);
                if (mb.awoken) CallNamed(mb, "OnDestroy");
                behaviours.Remove(mb);
            }
            c.destroyed = true;
            if (detach) c.gameObject.components.Remove(c);
        }

        // ---- invokes -----------------------------------------------------------------------------------

        internal sealed class InvokeEntry
        {
            public MonoBehaviour target;
            public string method;
            public float due;
            public float repeat;
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (!invokes.Contains(e) || e.due > Time.time) continue;
                if (e.target.destroyed) { invokes.Remove(e); continue; }
                if (e.repeat > 0) e.due += e.repeat;
                else invokes.Remove(e);
                MethodInfo m = Callbacks.Find(e.target.GetType(), e.method);
                if (m != null) Call(e.target, m, null);
            }
        }

        // ---- coroutines --------------------------------------------------------------------------------

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || !coroutines.Contains(c)) continue;
                if (c.owner.destroyed) { Finish(c); continue; }
                object w = c.waiting;
                bool isEnd = w is WaitForEndOfFrame;
                if (isEnd != endOfFrame || c.startedFrame == Time.frameCount && !isEnd) continue;
                if (!Ready(c)) continue;
                Step(c);
            }
        }

        static bool Ready(Coroutine c)
        {
            object w = c.waiting;
            if (w == null || w is WaitForEndOfFrame) return true;
            if (w is WaitForSeconds ws) return Time.time >= c.waitStart + ws.seconds;
            if (w is WaitUntil wu) return wu.predicate();
            if (w is Coroutine inner) return inner.done;
            return true;
        }

        /// <summary>Runs the coroutine to its next yield (or its end).</summary>
        internal static void Step(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception ex)
            {
                Report(c.owner, "coroutine", ex);
                more = false;
            }
            if (c.done) return;
            if (!more) { Finish(c); return; }
            object y = c.routine.Current;
            if (y is IEnumerator nested) y = c.owner.StartCoroutine(nested);
            c.waiting = y;
            c.waitStart = Time.time;
            c.startedFrame = Time.frameCount;
        }

        static void Finish(Coroutine c)
        {
            c.done = true;
            coroutines.Remove(c);
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == owner && (which == null || which(c))).ToList()) Finish(c);
        }

        // ---- calling scripts ---------------------------------------------------------------------------

        internal static void CallNamed(MonoBehaviour mb, string method)
        {
            MethodInfo m = Callbacks.Find(mb.GetType(), method);
            if (m != null && m.GetParameters().Length == 0) Call(mb, m, null);
        }

        internal static object Call(MonoBehaviour target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException ex)
            {
                Report(target, m.Name, ex.InnerException ?? ex);
                return null;
            }
        }

        internal static void Report(MonoBehaviour target, string where, Exception ex)
        {
            string line = ex.GetType().Name + " in " + target.GetType().Name + "." + where + ": " + ex.Message;
            errors.Add(line + "\n" + ex.StackTrace);
            Console.Error.WriteLine(line);
        }
    }

    /// <summary>Finds a script's methods by name, private ones included, as the engine's messages do.</summary>
    static class Callbacks
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out MethodInfo found)) return found;
            MethodInfo m = null;
            for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1)
                    .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            }
            return cache[(type, name)] = m;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitUntil
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal object waiting;
        internal float waitStart;
        internal int startedFrame;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started, onEnableCalled;

        public Coroutine StartCoroutine(IEnumerator routine) { return Begin(routine, null); }
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Callbacks.Find(GetType(), methodName);
            return m == null ? null : Begin((IEnumerator)m.Invoke(this, null), methodName);
        }

        Coroutine Begin(IEnumerator routine, string methodName)
        {
            var c = new Coroutine { owner = this, routine = routine, methodName = methodName };
            EngineHost.coroutines.Add(c);
            // Runs at once up to its first yield, as the engine does.
            EngineHost.Step(c);
            return c;
        }

        public void StopCoroutine(IEnumerator routine) { EngineHost.StopCoroutines(this, c => c.routine == routine); }
        public void StopCoroutine(string methodName) { EngineHost.StopCoroutines(this, c => c.methodName == methodName); }

        /// <summary>Calls the named method after time seconds of scaled time.</summary>
        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineHost.invokes.Add(new EngineHost.InvokeEntry { target = this, method = methodName, due = Time.time + time, repeat = repeatRate });
        }
        public void CancelInvoke(string methodName) { EngineHost.invokes.RemoveAll(i => i.target == this && i.method == methodName); }
        public bool IsInvoking(string methodName) { return EngineHost.invokes.Any(i => i.target == this && i.method == methodName); }

        public static void print(object message) { Debug.Log(message); }
    }

    public static class Time
    {
        public static float deltaTime { get; private set; }
        /// <summary>
        /// This is the same value as deltaTime, unlike Unity, which smooths it over recent frames.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float time { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;

        internal static void Reset()
        {
            deltaTime = time = 0f;
            frameCount = 0;
            timeScale = 1f;
        }

        internal static void Advance(float dt)
        {
            frameCount++;
            // deltaTime is dt times timeScale with no upper cap, so Frame(1f) moves time on by a
            // full second. Unity limits deltaTime to Time.maximumDeltaTime.
            deltaTime = dt * timeScale;
            time += deltaTime;
        }
    }

    /// <summary>
    /// Only these two keys exist here, unlike Unity's full key list.
    /// </summary>
    public enum KeyCode { None, Escape }

    /// <summary>Fed by the host: the finger (mouse button 0) and keys.</summary>
    public static class Input
    {
        public static Vector3 mousePosition { get; private set; }
        static bool held;
        internal static bool mouseDownThisFrame;
        static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

        /// <summary>
        /// The host only ever presses button 0, so buttons 1 and 2 always read false, unlike Unity,
        /// which reports the other mouse buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDownThisFrame; }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

        /// <summary>Host: the finger touches (or moves to) a screen point.</summary>
        public static void HostPointer(Vector3 screenPoint)
        {
            if (!held) mouseDownThisFrame = true;
            held = true;
            mousePosition = screenPoint;
        }
        /// <summary>Host: the finger leaves the screen.</summary>
        public static void HostRelease() { held = false; }
        /// <summary>Host: a key is released in the next frame.</summary>
        public static void HostKeyUp(KeyCode key) { keysUp.Add(key); }

        internal static void EndFrame()
        {
            mouseDownThisFrame = false;
            keysUp.Clear();
        }
        internal static void Reset()
        {
            EndFrame();
            held = false;
            mousePosition = new Vector3(0, 0, 0);
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        /// <summary>
        /// The value is only stored and changes nothing, unlike Unity, where setting it changes
        /// whether the device may sleep.
        /// </summary>
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }
}
