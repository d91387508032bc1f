// Stand-in for the Unity engine: the host's side (scenes registered in code, the frame loop,
// coroutines, cloning) and the static services the scripts call: Time, Input, Screen,
// Application, PlayerPrefs, Debug and Gizmos. No renderer, no editor.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>What the host drives: registers scenes, boots, feeds input and runs frames.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static bool building;
        static int pendingLevel = -1;

        /// <summary>One fixed step (PlayerController asks for 30 frames a second).</summary>
        public const float Step = 1f / 30f;
        /// <summary>Where Debug.Log, sounds, URLs, scene loads and quit are printed.</summary>
        public static Action<string> Output = Console.WriteLine;
        public static bool QuitRequested { get; internal set; }
        public static int loadedLevel { get; private set; }
        public static int frameCount { get; private set; }

        public static void AddScene(string name, Action build)
        {
            if (!scenes.Any(s => s.name == name)) scenes.Add((name, build));
        }

        internal static int SceneIndex(string name) => scenes.FindIndex(s => s.name == name);
        internal static int SceneCount => scenes.Count;

        /// <summary>Starts as a new run of the program would: fresh time, input, prefs and physics, then scene 0.</summary>
        public static void Boot()
        {
            // Random is seeded with 1 on every boot, so each run repeats. Unity seeds it
            // differently at each start.
            Random.InitState(1);
            Time.timeScale = 1;
            Input.Reset();
            PlayerPrefs.Reload();
            QuitRequested = false;
            frameCount = 0;
            pendingLevel = -1;
            Load(0);
        }

        internal static void RequestLoad(int index) => pendingLevel = index;

        static void Load(int index)
        {
            objects.Clear();
            coroutines.Clear();
            Physics.Reset();
            loadedLevel = index;
            Output("scene: " + scenes[index].name);
            building = true;
            try { scenes[index].build(); }
            finally { building = false; }
            foreach (var go in objects.ToList())
                if (go.activeInHierarchy)
                    foreach (var b in go.components.OfType<MonoBehaviour>().ToList()) if (!b.awoken) Wake(b);
        }

        /// <summary>One frame: input, Start, physics, Update, coroutines, LateUpdate, OnGUI.
        /// beforeUpdate runs where NGUI would handle its clicks.</summary>
        public static void Frame(Action beforeUpdate = null)
        {
            Input.BeginFrame();
            RunStarts();
            // Physics advances exactly one step of deltaTime each frame. Unity runs physics in
            // FixedUpdate steps of fixedDeltaTime, which may be zero, one or several per frame.
            Physics.Simulate(Time.deltaTime);
            RunStarts();
            beforeUpdate?.Invoke();
            Send("Update");
            RunCoroutines();
            Send("LateUpdate");
            Send("OnGUI");
            frameCount++;
            if (pendingLevel >= 0)
            {
                int level = pendingLevel;
                pendingLevel = -1;
                Load(level);
            }
        }

        /// <summary>Objects of the scene by name, active or not, for the host and its tests.</summary>
        public static GameObject Find(string name) => objects.FirstOrDefault(g => g.name == name);
        public static IEnumerable<GameObject> All => objects;

        static IEnumerable<MonoBehaviour> Live() => objects.Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

        static void RunStarts()
        {
            foreach (var b in Live())
                if (b.awoken && !b.started && b.enabled && b.go.activeInHierarchy)
                {
                    b.started = true;
                    b.Send("Start");
                }
        }

        static void Send(string message)
        {
            foreach (var b in Live())
                if (b.started && b.enabled && b.go.activeInHierarchy) b.Send(message);
        }

        static void RunCoroutines()
        {
            foreach (var c in coroutines.ToList())
            {
                if (c.done || c.frame == frameCount) continue;
                if (c.wait >= 0)
                {
                    c.wait -= Time.deltaTime;
                    if (c.wait > 1e-6f) continue;
                }
                c.frame = frameCount;
                c.Step();
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void Register(GameObject go) => objects.Add(go);

        internal static void Wake(Component c)
        {
            if (building || !(c is MonoBehaviour b)) return;
            if (!b.awoken)
            {
                b.awoken = true;
                b.Send("Awake");
            }
            if (b.enabled && b.go.activeInHierarchy) b.Send("OnEnable");
        }

        static void WakeObject(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            Physics.Forget(go);
            foreach (var c in go.components.ToList()) Wake(c);
        }

        internal static void Activated(GameObject go)
        {
            if (building) return;
            foreach (var t in go.transform.SelfAndDescendants().ToList()) WakeObject(t.gameObject);
        }

        internal static void Deactivated(GameObject go)
        {
            foreach (var c in coroutines)
                if (!c.owner.go.activeInHierarchy) c.done = true;
        }

        internal static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            var c = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            c.activeSelf = src.activeSelf;
            map[src] = c;
            map[src.transform] = c.transform;
            c.transform.localPosition = src.transform.localPosition;
            c.transform.localRotation = src.transform.localRotation;
            c.transform.localScale = src.transform.localScale;
            if (parent != null) c.transform.SetParentLocal(parent);
            foreach (var comp in src.components.Where(x => !(x is Transform)))
            {
                var n = (Component)Activator.CreateInstance(comp.GetType());
                n.go = c;
                c.components.Add(n);
                map[comp] = n;
            }
            foreach (var child in src.transform.children.ToList()) CloneTree(child.gameObject, c.transform, map);
            return c;
        }

        /// <summary>Copies the serialized fields, pointing references into the template at the clone.</summary>
        internal static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public |
                                              System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                {
#pragma warning disable SYSLIB0050 // [NonSerialized] marks the engine's own bookkeeping, as Unity's serializer reads it
                    if (f.IsNotSerialized || f.IsInitOnly) continue;
#pragma warning restore SYSLIB0050
                    object v = f.GetValue(from);
                    if (v is Object o && map.TryGetValue(o, out var m)) v = m;
                    else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        var copy = (Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out var me)) copy.SetValue(me, i);
                        v = copy;
                    }
                    f.SetValue(to, v);
                }
        }

        internal static void Error(Exception e)
        {
            var where = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            Output("error: " + e.GetType().Name + ": " + e.Message + " " + where);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// deltaTime is the fixed 1/30 step times timeScale, whatever the real frame took. In Unity
        /// it is the measured length of the last frame.
        /// </summary>
        public static float deltaTime => Engine.Step * timeScale;
    }

    public enum KeyCode { None, Escape, UpArrow, DownArrow, LeftArrow, RightArrow, Space, LeftControl, RightControl, W, A, S, D }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>(), next = new HashSet<KeyCode>();
        static bool mouse, mouseBefore, mouseNext;
        static Vector3 positionNext;

        /// <summary>Host side: the state the next frame sees.</summary>
        public static void SetKey(KeyCode key, bool down) { if (down) next.Add(key); else next.Remove(key); }
        public static void SetMouse(bool down, Vector3 position) { mouseNext = down; positionNext = position; }

        internal static void Reset()
        {
            held.Clear(); before.Clear(); next.Clear();
            mouse = mouseBefore = mouseNext = false;
        }

        internal static void BeginFrame()
        {
            before = held;
            held = new HashSet<KeyCode>(next);
            mouseBefore = mouse;
            mouse = mouseNext;
            mousePosition = positionNext;
        }

        public static Vector3 mousePosition { get; private set; }
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && before.Contains(key);
        /// <summary>
        /// Only button 0 is tracked, and any other button always reads false. Unity also reports
        /// the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouse && !mouseBefore;
        public static bool GetMouseButtonUp(int button) => button == 0 && !mouse && mouseBefore;
    }

    public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

    public static class Screen
    {
        /// <summary>
        /// The screen is always 960 by 640 here. Unity reports the real window or display size.
        /// </summary>
        public static int width => 960;
        public static int height => 640;
        public static ScreenOrientation orientation { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; }
        public static bool autorotateToLandscapeRight { get; set; }
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        public static int targetFrameRate { get; set; }
        /// <summary>
        /// This always reads LinuxPlayer. Unity reports the platform the player actually runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static int loadedLevel => Engine.loadedLevel;

        /// <summary>Drops the current scene and builds that one at the end of the frame.</summary>
        public static void LoadLevel(int index)
        {
            if (index < 0 || index >= Engine.SceneCount) Debug.Log("Level " + index + " couldn't be loaded");
            else Engine.RequestLoad(index);
        }

        public static void LoadLevel(string name)
        {
            int index = Engine.SceneIndex(name);
            if (index < 0) Debug.Log("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
            else Engine.RequestLoad(index);
        }

        public static void Quit()
        {
            // This only raises the flag the host loop checks and prints quit. Unity shuts the
            // player down, and ignores Quit in the editor.
            Engine.QuitRequested = true;
            Engine.Output("quit");
        }

        /// <summary>
        /// The URL is printed rather than opened, as Unity would.
        /// </summary>
        public static void OpenURL(string url) => Engine.Output("open: " + url);
    }

    /// <summary>Integers kept in a text file, one key=value a line, saved on each change. The file is
    /// PLAYERPREFS_PATH, else playerprefs.txt in the working directory.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Only integers are kept, and the file is rewritten on every SetInt and DeleteAll. Unity
        /// also stores floats and strings, and writes to disk on quit or on PlayerPrefs.Save.
        /// </summary>
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string Path => Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") is string p && p != "" ? p : "playerprefs.txt";

        internal static void Reload()
        {
            values.Clear();
            if (!File.Exists(Path)) return;
            foreach (var line in File.ReadAllLines(Path))
            {
                int eq = line.IndexOf('=');
                if (eq > 0 && int.TryParse(line.Substring(eq + 1), out int v)) values[line.Substring(0, eq)] = v;
            }
        }

        static void Save() => File.WriteAllLines(Path, values.Select(kv => kv.Key + "=" + kv.Value));

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) { values[key] = value; Save(); }
        public static void DeleteAll() { values.Clear(); Save(); }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Output(message?.ToString() ?? "Null");
    }

    /// <summary>Editor drawing: does nothing here.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
    }
}
