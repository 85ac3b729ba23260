// Stand-in for the engine (not the engine itself): the loop that plays the engine's part. It loads the
// levels the host registers, sends the life-cycle messages by reflection in the engine's order, runs
// invokes and coroutines on scaled time, and takes the input the host sets for each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(Object obj, float due)> doomed = new List<(Object, float)>();
        static readonly List<(string name, Action build)> levels = new List<(string, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        static string nextLevel;
        internal static AsyncOperation loading;

        public static readonly List<string> Logged = new List<string>();
        public static TextWriter LogOut = Console.Error;
        public static bool QuitRequested;

        public static void Log(string line)
        {
            Logged.Add(line);
            LogOut.WriteLine(line);
        }

        // Levels are numbered in the order they are added, as in the build settings.
        public static void AddLevel(string name, Action build) => levels.Add((name, build));

        public static void Load(string name)
        {
            int index = levels.FindIndex(l => l.name == name);
            if (index < 0) throw new ArgumentException("no level named " + name);
            // Objects are only marked destroyed, and neither OnDisable nor OnDestroy is sent. The
            // engine sends both to the scripts of a level it unloads.
            foreach (var g in objects)
            {
                g.destroyed = true;
                foreach (var c in g.components) c.destroyed = true;
            }
            objects.Clear();
            invokes.Clear();
            routines.Clear();
            doomed.Clear();
            Physics.touching.Clear();
            loading = null;
            nextLevel = null;
            EventSystems.EventSystem.current.currentSelectedGameObject = null;
            Application.loadedLevelName = name;
            Application.loadedLevel = index;
            Time.timeSinceLevelLoad = 0;
            building = true;
            try { levels[index].build(); }
            finally { building = false; }
            foreach (var g in objects.ToList())
                if (g.activeInHierarchy) Activated(g);
            Log("level loaded: " + name);
        }

        internal static void Request(string name) => nextLevel = nextLevel ?? name;
        internal static string LevelName(int index) => levels[index].name;

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames && !QuitRequested; i++) RunFrame();
        }

        // Steps frames for so many seconds of frame time (60 frames a second).
        public static void Run(float seconds) => Step(Mathf.RoundToInt(seconds * 60));

        // Steps frames until the condition holds; false when it did not within the seconds given.
        public static bool RunUntil(Func<bool> condition, float seconds)
        {
            for (int i = 0; i < seconds * 60; i++)
            {
                if (condition()) return true;
                Step();
            }
            return condition();
        }

        // A click: the button becomes the selected object and the handler its OnClick names is called.
        public static void Click(GameObject button, Action onClick)
        {
            if (!button.activeInHierarchy) throw new InvalidOperationException(button.name + " is not showing");
            var b = button.GetComponent<UI.Button>();
            if (b != null && !b.interactable) throw new InvalidOperationException(button.name + " is not interactable");
            EventSystems.EventSystem.current.currentSelectedGameObject = button;
            onClick();
        }

        // A press is held for one frame and let go in the next.
        public static void Hold(KeyCode key) => Input.keys.Add(key);
        public static void Release(KeyCode key) => Input.keys.Remove(key);
        public static void Press(KeyCode key) { Hold(key); Step(); Release(key); Step(); }
        public static void HoldButton(string button) => Input.buttons.Add(button);
        public static void ReleaseButton(string button) => Input.buttons.Remove(button);
        public static void PressButton(string button) { HoldButton(button); Step(); ReleaseButton(button); Step(); }
        public static void SetAxis(string axis, float value) => Input.axes[axis] = value;
        public static void SetTouches(params Touch[] touches) { Input.touches.Clear(); Input.touches.AddRange(touches); }
        public static void SetJoysticks(params string[] names) => Input.joysticks = names;
        public static void SetMouseButton(int button, bool held) => Input.mouse[button] = held;
        public static void SetAcceleration(Vector3 value) => Input.acceleration = value;
        public static void ClearInput() => Input.Clear();

        // Points PlayerPrefs at another file, read afresh.
        public static void UsePrefs(string path) => PlayerPrefs.Use(path);

        static void RunFrame()
        {
            // Every frame counts as exactly 1/60 s scaled by timeScale, and realtimeSinceStartup
            // also moves by 1/60 s, whereas the engine measures the time that really passed. At
            // timeScale 0.5, for example, deltaTime is always 1/120.
            Time.deltaTime = Time.timeScale / 60f;
            Time.timeSinceLevelLoad += Time.deltaTime;
            Time.realtimeSinceStartup += 1 / 60f;
            var live = LiveBehaviours();
            foreach (var m in live)
                if (!m.started && m.enabled && m.live)
                {
                    m.started = true;
                    Call(m, "Start");
                }
            Physics.Simulate();
            foreach (var m in live)
                if (m.started && m.enabled && m.live) Call(m, "Update");
            RunInvokes();
            RunCoroutines();
            foreach (var m in LiveBehaviours())
                if (m.started && m.enabled && m.live) Call(m, "LateUpdate");
            foreach (var m in LiveBehaviours())
                if (m.started && m.enabled && m.live) Call(m, "OnGUI");
            foreach (var d in doomed.Where(d => d.due <= Time.timeSinceLevelLoad).ToList())
            {
                doomed.Remove(d);
                Remove(d.obj);
            }
            Input.EndFrame();
            if (loading != null && nextLevel == null)
            {
                // Progress is faked. It rises by 0.3 a frame up to 0.9 (0, 0.3, 0.6, 0.9), and on
                // the frame after it reaches 0.9 the operation is done and the level loads. The
                // engine's progress follows the real loading instead.
                if (loading.progress >= 0.9f)
                {
                    loading.progress = 1;
                    loading.isDone = true;
                    nextLevel = loading.levelName;
                }
                else loading.progress = Mathf.Min(0.9f, loading.progress + 0.3f);
            }
            if (nextLevel != null) Load(nextLevel);
        }

        static List<MonoBehaviour> LiveBehaviours() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => !m.destroyed).ToList();

        static void RunInvokes()
        {
            foreach (var i in invokes.Where(i => i.due <= Time.timeSinceLevelLoad).OrderBy(i => i.due).ToList())
            {
                if (!invokes.Remove(i) || !i.owner) continue;
                Call(i.owner, i.method);
            }
        }

        static void RunCoroutines()
        {
            foreach (var r in routines.ToList())
            {
                if (!routines.Contains(r)) continue;
                // Only WaitForSeconds and AsyncOperation hold a coroutine back. Anything else
                // yielded, including the Coroutine from a nested StartCoroutine, resumes it the
                // next frame, whereas the engine waits for that nested coroutine to finish.
                bool ready = r.waiting is WaitForSeconds ? Time.timeSinceLevelLoad >= r.resumeAt
                    : r.waiting is AsyncOperation op ? op.isDone : true;
                if (ready) Advance(r);
            }
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var r = new Coroutine { owner = owner };
            r.stack.Push(routine);
            routines.Add(r);
            Advance(r);
            return r;
        }

        static void Advance(Coroutine r)
        {
            while (r.stack.Count > 0)
            {
                bool moved;
                try { moved = r.stack.Peek().MoveNext(); }
                catch (Exception e)
                {
                    Report(r.owner, "coroutine", e);
                    break;
                }
                if (!moved)
                {
                    r.stack.Pop();
                    continue;
                }
                var current = r.stack.Peek().Current;
                if (current is IEnumerator nested)
                {
                    r.stack.Push(nested);
                    continue;
                }
                r.waiting = current;
                if (current is WaitForSeconds w) r.resumeAt = Time.timeSinceLevelLoad + w.seconds;
                return;
            }
            routines.Remove(r);
        }

        internal static object Call(MonoBehaviour target, string method, params object[] args)
        {
            var m = Method(target.GetType(), method);
            if (m == null) return null;
            try { return m.Invoke(target, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Report(target, method, e.InnerException); return null; }
        }

        // As on the engine, a script's exception is written to the log and the frame goes on.
        static void Report(MonoBehaviour target, string method, Exception e) =>
            Log("exception in " + target.GetType().Name + "." + method + ": " + e.GetType().Name + ": " + e.Message);

        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            MethodInfo m = null;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return methods[(type, name)] = m;
        }

        // Sends a physics message to every script on the object, enabled or not, as the engine does.
        internal static void SendAll(GameObject g, string message, object arg)
        {
            foreach (var m in g.components.OfType<MonoBehaviour>().ToList())
                if (!m.destroyed && g.activeInHierarchy) Call(m, message, arg);
        }

        internal static void Wake(Component c)
        {
            if (building || !(c is MonoBehaviour m) || m.destroyed) return;
            if (!m.awoken)
            {
                m.awoken = true;
                Call(m, "Awake");
            }
            if (m.enabled && !m.live && m.gameObject.activeInHierarchy)
            {
                m.live = true;
                Call(m, "OnEnable");
            }
        }

        internal static void Sleep(MonoBehaviour m, bool deactivated)
        {
            if (deactivated)
            {
                invokes.RemoveAll(i => i.owner == m);
                routines.RemoveAll(r => r.owner == m);
            }
            if (m.live)
            {
                m.live = false;
                Call(m, "OnDisable");
            }
        }

        static IEnumerable<GameObject> Tree(GameObject g, bool activeOnly)
        {
            yield return g;
            foreach (var c in g.transform.Children.ToList())
                if (!activeOnly || c.gameObject.activeSelf)
                    foreach (var d in Tree(c.gameObject, activeOnly)) yield return d;
        }

        internal static void Activated(GameObject g)
        {
            if (building) return;
            foreach (var o in Tree(g, true).ToList())
                foreach (var c in o.components.ToList())
                    if (o.activeInHierarchy) Wake(c);
        }

        internal static void Deactivated(GameObject g)
        {
            foreach (var o in Tree(g, true).ToList())
                foreach (var m in o.components.OfType<MonoBehaviour>().ToList())
                    Sleep(m, true);
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj) doomed.Add((obj, Time.timeSinceLevelLoad + t));
        }

        static void Remove(Object obj)
        {
            if (!obj) return;
            // Destroying a script sends OnDisable through Sleep but never OnDestroy, which the
            // engine sends to every script it destroys.
            if (obj is Component c)
            {
                if (c is MonoBehaviour m) Sleep(m, true);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            var g = (GameObject)obj;
            if (g.activeInHierarchy) Deactivated(g);
            foreach (var o in Tree(g, false).ToList())
            {
                o.destroyed = true;
                foreach (var c2 in o.components) c2.destroyed = true;
                objects.Remove(o);
            }
            g.transform.parent = null;
        }

        internal static GameObject Clone(GameObject source, Transform parent)
        {
            var copy = new GameObject(parent == null ? source.name + "(Clone)" : source.name) { tag = source.tag, layer = source.layer };
            copy.SetActive(source.activeSelf);
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (var c in source.components.Skip(1))
            {
                // This is a shallow copy, so fields that point into the source hierarchy still
                // point at the originals. The engine's Instantiate redirects such references to
                // the matching clones.
                var twin = (Component)c.MemberwiseCopy();
                if (twin is MonoBehaviour m) m.awoken = m.live = m.started = false;
                copy.Attach(twin);
            }
            foreach (var child in source.transform.Children.ToList()) Clone(child.gameObject, copy.transform);
            return copy;
        }

        static object MemberwiseCopy(this Object o) =>
            typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, null);
    }
}
