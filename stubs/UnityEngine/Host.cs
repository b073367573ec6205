// Stand-in for the Unity engine (UnityEngine): the host side that Unity's player is. It holds the
// scene, runs one frame a call in Unity's order (Awake, OnEnable and Start before a component's
// first Update, then FixedUpdate, Update, coroutines and invokes, LateUpdate, OnGUI, destroys and
// a pending LoadLevel), takes input, clicks and typed text, keeps what the GUI drew, and holds the
// prefabs for Resources.Load and a builder for each scene that Application.LoadLevel may load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Seconds of game time a frame at timeScale 1.</summary>
        public static float step = 0.02f;
        /// <summary>Whether Debug.Log also writes to stdout.</summary>
        public static bool echoLog = true;
        public static int frameCount;
        public static readonly List<string> log = new List<string>();
        /// <summary>Exceptions the scripts threw; Unity logs them and goes on.</summary>
        public static readonly List<Exception> errors = new List<Exception>();
        public static readonly List<string> openedUrls = new List<string>();
        public static bool quitRequested;
        /// <summary>What OnGUI drew in the last frame.</summary>
        public static List<GuiRecord> drawn = new List<GuiRecord>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static List<GuiRecord> guiBuilding = new List<GuiRecord>();
        internal static MonoBehaviour guiOwner;
        internal static Vector2? click, mouseHeld;
        internal static string typed = "";
        internal static string pendingLevel;
        internal static bool inFrame;

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float next, rate;
        }

        /// <summary>Empties the world: scene, prefabs, scene builders, time, input and records.</summary>
        public static void Reset()
        {
            objects.Clear(); destroyQueue.Clear(); prefabs.Clear(); scenes.Clear(); coroutines.Clear(); invokes.Clear();
            log.Clear(); errors.Clear(); openedUrls.Clear(); drawn = new List<GuiRecord>(); guiBuilding = new List<GuiRecord>();
            quitRequested = false; pendingLevel = null; inFrame = false; frameCount = 0;
            click = null; mouseHeld = null; typed = "";
            Time.now = 0; Time.scale = 1; step = 0.02f;
            Input.axes.Clear(); Input.held.Clear(); Input.down.Clear(); Input.keysDown.Clear(); Input.touchList = new Touch[0];
            Screen.lockCursor = false;
            Application.platform = RuntimePlatform.LinuxPlayer; Application.loadedLevelName = "";
            GUI.guiColor = Color.white; GUI.guiMatrix = new Matrix4x4(); GUI.depth = 0; GUI.skin = null;
            Random.rng = new System.Random(1);
        }

        /// <summary>Makes the object and its children an asset that Resources.Load(path) returns.</summary>
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            MarkAsset(prefab);
            prefabs[path] = prefab;
        }

        private static void MarkAsset(GameObject go)
        {
            go.isAsset = true;
            foreach (Transform child in go.transform.children) MarkAsset(child.gameObject);
        }

        /// <summary>The builder that creates a scene's objects when Application.LoadLevel(name) loads it.</summary>
        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        public static IEnumerable<GameObject> SceneObjects()
        {
            return objects.Where(go => !go.isAsset && !go.destroyed).ToList();
        }

        // ---------------------------------------------------------------- input

        public static void SetAxis(string axis, float value) { Input.axes[axis] = value; }

        /// <summary>Holds a button down from the next frame on; it counts as pressed in that frame.</summary>
        public static void HoldButton(string button) { if (Input.held.Add(button)) Input.down.Add(button); }

        public static void ReleaseButton(string button) { Input.held.Remove(button); }

        /// <summary>A button pressed and let go within the next frame.</summary>
        public static void PressButton(string button) { Input.down.Add(button); }

        public static void PressKey(KeyCode key) { Input.keysDown.Add(key); }

        public static void SetTouches(params Touch[] touches) { Input.touchList = touches; }

        /// <summary>A mouse click at a GUI point (origin top left) in the next frame.</summary>
        public static void Click(float x, float y) { click = new Vector2(x, y); }

        /// <summary>Clicks the middle of the control with this text that the last frame drew.</summary>
        public static void Click(string text)
        {
            GuiRecord r = drawn.LastOrDefault(d => d.text == text && d.kind != "Box" && d.kind != "DrawTexture");
            if (r == null) throw new InvalidOperationException("No control \"" + text + "\" was drawn; drawn: " + string.Join(", ", drawn.Select(d => d.text).Where(t => t != null)));
            Click(r.rect.x + r.rect.width / 2, r.rect.y + r.rect.height / 2);
        }

        /// <summary>Holds the mouse down at a GUI point, for RepeatButton; null lets go.</summary>
        public static void HoldMouse(Vector2? point) { mouseHeld = point; }

        /// <summary>Text the next TextField drawn takes, as typed on a keyboard.</summary>
        public static void Type(string text) { typed += text; }

        /// <summary>The texts of the controls the last frame drew, of one kind or of all.</summary>
        public static List<string> Texts(string kind = null)
        {
            return drawn.Where(d => d.text != null && (kind == null || d.kind == kind)).Select(d => d.text).ToList();
        }

        // ---------------------------------------------------------------- frames

        public static void Frames(int count) { for (int i = 0; i < count; i++) Step(); }

        /// <summary>Runs frames for this many seconds of game time (counted at timeScale 1).</summary>
        public static void Run(float seconds) { Frames((int)Math.Ceiling(seconds / step - 1e-4)); }

        /// <summary>Runs frames until the condition holds; false if it never did within the seconds.</summary>
        public static bool RunUntil(Func<bool> condition, float seconds)
        {
            for (int i = 0; i < (int)Math.Ceiling(seconds / step); i++)
            {
                if (condition()) return true;
                Step();
            }
            return condition();
        }

        public static void Step()
        {
            inFrame = true;
            frameCount++;
            Time.now += Time.deltaTime;
            StartPending();
            // FixedUpdate runs exactly once per frame here, unlike Unity, which runs it once for
            // each fixed timestep that has passed, possibly none in a frame.
            Phase("FixedUpdate");
            Phase("Update");
            RunCoroutines();
            RunInvokes();
            Phase("LateUpdate");
            foreach (GameObject cam in SceneObjects().Where(go => go.activeInHierarchy && go.GetComponent<Camera>() != null))
                foreach (string m in new[] { "OnPreRender", "OnPostRender" })
                    foreach (MonoBehaviour mb in cam.components.OfType<MonoBehaviour>().Where(b => b.enabled && b.started).ToList()) Call(mb, m, null);
            guiBuilding = new List<GuiRecord>();
            // OnGUI runs once per frame here, unlike Unity, which calls it at least twice per
            // frame (a layout and a repaint event) and again for each input event. Code in OnGUI
            // therefore runs fewer times in this stub than in Unity.
            Phase("OnGUI", true);
            guiOwner = null;
            drawn = guiBuilding;
            click = null;
            ProcessDestroys();
            inFrame = false;
            if (pendingLevel != null) FinishLoad();
            Input.down.Clear();
            Input.keysDown.Clear();
        }

        private static List<MonoBehaviour> Live()
        {
            return SceneObjects().Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(mb => !mb.destroyed && mb.enabled).ToList();
        }

        /// <summary>
        /// Awake and OnEnable are deferred until the start of the next frame here, unlike Unity,
        /// which calls them as soon as an object is created or activated. Only Start's place,
        /// before the component's first Update, matches Unity.
        /// </summary>
        private static void StartPending()
        {
            for (int pass = 0; pass < 20; pass++)
            {
                List<MonoBehaviour> pending = Live().Where(mb => !mb.started).ToList();
                if (pending.Count == 0) return;
                foreach (MonoBehaviour mb in pending)
                {
                    if (mb.IsGone || !mb.gameObject.activeInHierarchy || !mb.enabled || mb.started) continue;
                    if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake", null); }
                    if (!mb.enableSent) { mb.enableSent = true; Call(mb, "OnEnable", null); }
                    mb.started = true;
                    Call(mb, "Start", null);
                }
            }
        }

        private static void Phase(string method, bool gui = false)
        {
            foreach (MonoBehaviour mb in Live())
            {
                if (!mb.started || mb.IsGone || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
                if (gui) guiOwner = mb;
                Call(mb, method, null);
            }
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done) continue;
                if (c.owner.IsGone) { c.done = true; continue; }
                if (c.startedFrame == frameCount) continue;
                if (c.waitingOn is WaitForSeconds && Time.time < c.resumeAt - 1e-5f) continue;
                if (c.waitingOn is Coroutine && !((Coroutine)c.waitingOn).done) continue;
                if (c.waitingOn is WWW) ((WWW)c.waitingOn).Wait(TimeSpan.FromSeconds(15));
                Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        private static void RunInvokes()
        {
            foreach (Invocation inv in invokes.ToList())
            {
                if (inv.owner.IsGone) { invokes.Remove(inv); continue; }
                if (!inv.owner.gameObject.activeInHierarchy) continue;
                while (Time.time >= inv.next - 1e-5f && invokes.Contains(inv))
                {
                    Call(inv.owner, inv.method, null);
                    if (inv.rate <= 0) invokes.Remove(inv);
                    inv.next += Math.Max(inv.rate, step);
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, startedFrame = frameCount };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        private static void Advance(Coroutine c)
        {
            c.waitingOn = null;
            while (c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Report(e, c.owner, "coroutine"); c.stack.Clear(); break; }
                if (!moved) { c.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
                if (y is Coroutine && ((Coroutine)y).done) continue;
                c.waitingOn = y;
                if (y is WaitForSeconds) c.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
                return;
            }
            c.done = true;
        }

        // ---------------------------------------------------------------- messages

        private static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            return Methods(type, name).FirstOrDefault(m => m.GetParameters().Length == parameters);
        }

        private static MethodInfo[] Methods(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo[] found;
            if (!methodCache.TryGetValue(key, out found))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name && m.GetParameters().Length <= 1));
                methodCache[key] = found = list.ToArray();
            }
            return found;
        }

        /// <summary>Calls the named method as Unity's messages do: with the value if it takes one,
        /// else with none; a returned IEnumerator runs as a coroutine. False if it has no such method.</summary>
        internal static bool Call(Component target, string method, object value)
        {
            MethodInfo[] candidates = Methods(target.GetType(), method);
            if (candidates.Length == 0) return false;
            MethodInfo m = candidates.FirstOrDefault(c => c.GetParameters().Length == 1 && (value == null || c.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
                ?? candidates.FirstOrDefault(c => c.GetParameters().Length == 0);
            if (m == null)
            {
                Debug.Log("Failed to call function " + method + " of class " + target.GetType().Name + ": the value " + value + " is not of its parameter's type");
                return false;
            }
            try
            {
                object result = m.Invoke(target, m.GetParameters().Length == 1 ? new[] { value } : null);
                if (result is IEnumerator && target is MonoBehaviour) StartCoroutine((MonoBehaviour)target, (IEnumerator)result);
            }
            catch (TargetInvocationException e) { Report(e.InnerException, target, method); }
            return true;
        }

        private static void Report(Exception e, Component where, string method)
        {
            errors.Add(e);
            Debug.Log(e.GetType().Name + ": " + e.Message + " (" + where.GetType().Name + "." + method + ")\n" + e.StackTrace);
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                if (mb.awoken && mb.enabled) EnabledChanged(mb, nowActive);
            if (!nowActive)
                foreach (Coroutine c in coroutines.Where(c => c.owner.gameObject == go)) c.done = true;
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, nowActive);
        }

        internal static void EnabledChanged(MonoBehaviour mb, bool value)
        {
            if (!mb.awoken || mb.enableSent == value) return;
            mb.enableSent = value;
            Call(mb, value ? "OnEnable" : "OnDisable", null);
        }

        // ---------------------------------------------------------------- destroys and scenes

        private static void ProcessDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                Object o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                // Destroying sends OnDisable but never OnDestroy, unlike Unity, which calls
                // OnDestroy on each script of a destroyed component or object.
                if (o is GameObject) DestroyTree((GameObject)o);
                else if (o is Component && !o.destroyed)
                {
                    if (o is MonoBehaviour) EnabledChanged((MonoBehaviour)o, false);
                    o.destroyed = true;
                    ((Component)o).gameObject.components.Remove((Component)o);
                }
                else o.destroyed = true;
            }
        }

        private static void DestroyTree(GameObject go)
        {
            if (go.destroyed) return;
            if (go.activeInHierarchy)
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) EnabledChanged(mb, false);
            foreach (Transform child in go.transform.children.ToList()) DestroyTree(child.gameObject);
            go.destroyed = true;
            if (go.transform.parent != null && !go.transform.parent.gameObject.destroyed) go.transform.parent.children.Remove(go.transform);
            objects.Remove(go);
        }

        internal static void FinishLoad()
        {
            string name = pendingLevel;
            pendingLevel = null;
            Application.loadedLevelName = name;
            foreach (GameObject go in SceneObjects().Where(o => o.transform.parent == null && !o.keepOnLoad)) DestroyTree(go);
            Action build;
            if (scenes.TryGetValue(name, out build)) build();
        }
    }
}
