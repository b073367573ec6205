// Stand-in for the Unity engine (UnityEngine): time, input set by the host, the application and
// its scenes, resources registered by the host, PlayerPrefs in a plain file, physics queries on
// plain boxes, and the enums the scripts use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Most calls store a request or a value for the host to read instead of acting on the machine:
    /// scene loads, opened links and quitting are noted, and Debug.Log lines are kept in the host's
    /// log.
    /// </summary>
    public enum RuntimePlatform { OSXWebPlayer, WindowsWebPlayer, IPhonePlayer, Android, LinuxPlayer }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public enum KeyCode { Escape, R }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public static class Time
    {
        internal static float scale = 1, now;

        public static float deltaTime { get { return Host.step * scale; } }
        public static float time { get { return now; } }
        public static float timeScale { get { return scale; } set { scale = value; } }
    }

    public static class Application
    {
        /// <summary>Host side: what the player runs on; a build for phones sets IPhonePlayer or Android.</summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

        /// <summary>Host side: the scene loaded last.</summary>
        public static string loadedLevelName { get; internal set; } = "";

        public static void LoadLevel(string name)
        {
            Debug.Log("[LoadLevel] " + name);
            Host.pendingLevel = name;
            if (!Host.inFrame) Host.FinishLoad();
        }

        /// <summary>
        /// OpenURL and Quit only note the request for the host; no browser opens and the program
        /// keeps running, unlike Unity.
        /// </summary>
        public static void OpenURL(string url) { Host.openedUrls.Add(url); Debug.Log("[OpenURL] " + url); }

        public static void Quit() { Host.quitRequested = true; Debug.Log("[Quit]"); }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            string line = message == null ? "Null" : message.ToString();
            Host.log.Add(line);
            if (Host.echoLog) Console.WriteLine(line);
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 1024 by 768, where Unity reports the real window.
        /// </summary>
        public static int width { get { return 1024; } }
        public static int height { get { return 768; } }
        public static bool lockCursor { get; set; }
    }

    public struct Touch
    {
        internal Vector2 pos;
        internal TouchPhase touchPhase;

        /// <summary>Host side: a finger at a pixel (origin bottom left).</summary>
        public Touch(Vector2 position, TouchPhase phase) { pos = position; touchPhase = phase; }

        public Vector2 position { get { return pos; } }
        public TouchPhase phase { get { return touchPhase; } }
    }

    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<string> held = new HashSet<string>();
        internal static readonly HashSet<string> down = new HashSet<string>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static Touch[] touchList = new Touch[0];

        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }
        public static bool GetButton(string buttonName) { return held.Contains(buttonName); }
        public static bool GetButtonDown(string buttonName) { return down.Contains(buttonName); }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static int touchCount { get { return touchList.Length; } }
        public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Host.prefabs.TryGetValue(path, out GameObject go) ? go : null; }
    }

    /// <summary>Kept in a plain file, a line a key: key, kind (i, f or s) and value, tab separated.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;
        private static string loadedFrom;

        /// <summary>Host side: where the file is; the setting UNITY_PLAYERPREFS, else PlayerPrefs.txt here.</summary>
        public static string path = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? "PlayerPrefs.txt";

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != path)
                {
                    values = new Dictionary<string, string>();
                    loadedFrom = path;
                    if (File.Exists(path))
                        foreach (string line in File.ReadAllLines(path))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                        }
                }
                return values;
            }
        }

        private static string Get(string key, char kind)
        {
            return Values.TryGetValue(key, out string v) && v.Length > 1 && v[0] == kind ? v.Substring(2) : null;
        }

        private static void Set(string key, char kind, string value)
        {
            // Each set rewrites the whole file at once, where Unity saves on quit or on
            // PlayerPrefs.Save; newlines in a value become spaces here, so a stored string can
            // come back changed.
            Values[key] = kind + "\t" + value.Replace("\n", " ");
            File.WriteAllLines(path, values.Select(p => p.Key + "\t" + p.Value));
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key) { string v = Get(key, 'i'); return v == null ? 0 : int.Parse(v, CultureInfo.InvariantCulture); }
        public static float GetFloat(string key) { string v = Get(key, 'f'); return v == null ? 0 : float.Parse(v, CultureInfo.InvariantCulture); }
        public static string GetString(string key) { return Get(key, 's') ?? ""; }
        public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, 's', value); }

        /// <summary>Host side: forgets every key and removes the file.</summary>
        public static void DeleteAll()
        {
            values = new Dictionary<string, string>();
            loadedFrom = path;
            if (File.Exists(path)) File.Delete(path);
        }
    }

    public static class Physics
    {
        private static IEnumerable<Collider> Colliders()
        {
            return Host.SceneObjects().Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<Collider>());
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Colliders().Where(c => Vector3.Distance(c.ClosestPoint(position), position) <= radius).ToArray();
        }

        /// <summary>The nearest box the ray enters (slab test).</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float best = float.MaxValue;
            foreach (Collider c in Colliders())
            {
                float d = Entry(ray, c.Min, c.Max);
                if (d >= 0 && d < best) { best = d; hitInfo.collider = c; hitInfo.distance = d; }
            }
            return hitInfo.collider != null;
        }

        private static float Entry(Ray ray, Vector3 min, Vector3 max)
        {
            float near = 0, far = float.MaxValue;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-7f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return -1;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return -1;
            }
            // A ray that starts inside a box hits it at distance 0, whereas Unity's Raycast does
            // not report colliders that contain the origin.
            return near;
        }
    }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Coroutine : YieldInstruction
    {
        internal readonly Stack<System.Collections.IEnumerator> stack = new Stack<System.Collections.IEnumerator>();
        internal MonoBehaviour owner;
        internal object waitingOn;
        internal float resumeAt;
        internal bool done;
        internal int startedFrame;
    }
}
