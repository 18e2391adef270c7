// Stand-in for the Unity engine: the frame loop, scenes, time, input, the camera, the application
// and saved settings. Engine is the host's side: it registers and opens scenes and runs frames.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool building;
        internal static int frame;
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int sceneToLoad = -1;
        static float fixedTime;
        internal static AsyncOperation loading;

        public const float FrameTime = 1 / 60f;
        public static IReadOnlyList<GameObject> Objects => objects;

        // Adds a scene at the next build index.
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        // Opens a scene and runs its first frame.
        public static void Open(string name)
        {
            Load(SceneIndex(name));
            Frame();
        }

        // A scene object that only serves as the original of copies, like a prefab.
        public static GameObject Prefab(GameObject go)
        {
            foreach (var part in Tree(go)) objects.Remove(part);
            return go;
        }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (var child in go.transform.children)
                foreach (var part in Tree(child.gameObject)) yield return part;
        }

        internal static int SceneIndex(string name) => scenes.FindIndex(s => s.name == name);
        internal static void RequestLoad(int index) => sceneToLoad = index;

        static void Load(int index)
        {
            if (index < 0) throw new ArgumentException("no such scene");
            foreach (var go in objects) go.destroyed = true;
            objects = new List<GameObject>();
            coroutines = new List<Coroutine>();
            Physics2D.Reset();
            loading = null;
            sceneToLoad = -1;
            fixedTime = 0;
            Application.loadedLevel = index;
            building = true;
            scenes[index].build();
            building = false;
            foreach (var go in objects.ToArray())
                if (go.transform.parent == null) Wake(go);
        }

        // Awake and OnEnable for the scripts of an object that has become active, and its children.
        internal static void Wake(GameObject go)
        {
            if (building || !go.activeInHierarchy || !objects.Contains(go)) return;
            foreach (var c in go.components.ToArray())
            {
                if (!c.awoken) { c.awoken = true; Call(c, "Awake", null); }
                if (c is Behaviour b && b.enabled) Call(c, "OnEnable", null);
            }
            foreach (var child in go.transform.children.ToArray()) Wake(child.gameObject);
        }

        internal static void StopCoroutines(GameObject go)
        {
            foreach (var co in coroutines)
                for (var t = co.owner.transform; t != null; t = t.parent)
                    if (t.gameObject == go) co.done = true;
        }

        internal static void Call(Component c, string name, object value)
        {
            var key = (c.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return;
            method.Invoke(c, method.GetParameters().Length == 0 ? null : new[] { value });
        }

        static IEnumerable<MonoBehaviour> Running()
        {
            foreach (var go in objects.ToArray())
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour m && m.enabled && go.activeInHierarchy && !go.destroyed && objects.Contains(go))
                        yield return m;
        }

        // One frame: Start, fixed steps with physics, the mouse, Update, coroutines, then the
        // destroys and the scene load asked for during the frame.
        public static void Frame()
        {
            frame++;
            // Every frame lasts exactly 1/60 s times timeScale here, unlike Unity, where deltaTime
            // is measured.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            if (loading != null) loading.progress = Math.Min(0.9f, loading.progress + 0.1f);
            foreach (var m in Running())
                if (!m.started) { m.started = true; Call(m, "Start", null); }
            fixedTime += Time.deltaTime;
            while (fixedTime >= 0.02f - 1e-5f)
            {
                fixedTime -= 0.02f;
                Time.deltaTime = 0.02f;
                foreach (var m in Running()) if (m.started) Call(m, "FixedUpdate", null);
                Physics2D.Step(0.02f);
                Time.deltaTime = FrameTime * Time.timeScale;
            }
            if (Input.down && Camera.main != null)
                Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition))?.SendMessage("OnMouseDown");
            foreach (var m in Running()) if (m.started) Call(m, "Update", null);
            foreach (var co in coroutines.ToArray())
                if (!co.done && !co.owner.gameObject.destroyed && frame >= co.readyFrame && Time.time >= co.readyTime - 1e-5f) co.Step();
            coroutines.RemoveAll(co => co.done);
            foreach (var go in objects.ToArray())
                if (go.destroyAt <= Time.time)
                    foreach (var part in Tree(go)) { part.destroyed = true; objects.Remove(part); }
            Input.down = Input.up = false;
            Input.key = null;
            if (loading != null && loading.progress >= 0.9f) { loading.isDone = true; sceneToLoad = loading.scene; }
            if (sceneToLoad >= 0) Load(sceneToLoad);
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Frame();
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
        public static float time;
    }

    /// <summary>
    /// Escape is the only key this stub knows, unlike Unity's full KeyCode set.
    /// </summary>
    public enum KeyCode { Escape }

    public static class Input
    {
        public static Vector3 mousePosition;
        static bool held;
        internal static bool down, up;
        internal static KeyCode? key;

        /// <summary>
        /// Only button 0 is tracked here, whereas Unity also reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetKeyDown(KeyCode code) => key == code;

        // The host's side: the pointer at screen pixel x y, the button held or let go, a key pressed.
        public static void SetMouse(float x, float y, bool pressed)
        {
            mousePosition = new Vector3(x, y, 0);
            down |= pressed && !held;
            up |= !pressed && held;
            held = pressed;
        }

        public static void PressKey(KeyCode code) => key = code;
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is fixed at 1280 by 800 in this stub, unlike Unity, where Screen gives the
        /// actual window or display size.
        /// </summary>
        public static int width => 1280;
        public static int height => 800;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>
        /// This returns whatever FindObjectOfType&lt;Camera&gt; gives, without checking the tag,
        /// unlike Unity, which looks for an enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Object.FindObjectOfType<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float aspect = (float)Screen.width / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * orthographicSize * aspect,
                c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
        }
    }

    public class AsyncOperation
    {
        internal int scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        public static void LoadLevel(int index) => Engine.RequestLoad(index);

        public static AsyncOperation LoadLevelAsync(string name) =>
            Engine.loading = new AsyncOperation { scene = Engine.SceneIndex(name) };

        /// <summary>
        /// Quit and OpenURL only print a line here, whereas in Unity Quit closes the player and
        /// OpenURL opens the address.
        /// </summary>
        public static void Quit() => Console.WriteLine("[quit]");
        public static void OpenURL(string url) => Console.WriteLine("[url] " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("[log] " + message);
    }

    // Kept in a plain text file in the working folder, one "key=value" a line.
    public static class PlayerPrefs
    {
        /// <summary>
        /// This stub keeps only ints, in a text file in the working folder, and writes it on every
        /// SetInt. Unity's PlayerPrefs also holds floats and strings in platform storage and writes
        /// it on Save or quit.
        /// </summary>
        const string File = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values()
        {
            if (values != null) return values;
            values = new Dictionary<string, int>();
            if (System.IO.File.Exists(File))
                foreach (var line in System.IO.File.ReadAllLines(File))
                {
                    int eq = line.LastIndexOf('=');
                    if (eq > 0) values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
                }
            return values;
        }

        public static int GetInt(string key) => Values().TryGetValue(key, out int v) ? v : 0;

        public static void SetInt(string key, int value)
        {
            Values()[key] = value;
            var lines = new List<string>();
            foreach (var pair in values) lines.Add(pair.Key + "=" + pair.Value);
            System.IO.File.WriteAllLines(File, lines);
        }

        public static void DeleteAll()
        {
            values = new Dictionary<string, int>();
            System.IO.File.Delete(File);
        }
    }
}
