// Stand-in for the Unity engine's player loop, and the host's side of it: the host registers the
// scenes' builders, feeds input and contacts, and runs frames of 0.02 s.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 0.02f;
        /// <summary>The scenes' builders, in build order.</summary>
        public static readonly List<(string name, Action build)> Scenes = new List<(string, Action)>();
        public static bool Quit;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static Scene scene = new Scene { buildIndex = -1 };
        static int? pendingScene;
        static float time;
        static readonly List<(MonoBehaviour target, string method, float due, float repeat)> invokes = new List<(MonoBehaviour, string, float, float)>();
        static List<GameObject> pressed = new List<GameObject>();

        /// <summary>The active objects of the loaded scene and those kept with DontDestroyOnLoad.</summary>
        public static IEnumerable<GameObject> Active => objects.Where(o => o.activeInHierarchy && !o.Root.prefab).ToList();

        /// <summary>The components of type T on the active objects, in scene order.</summary>
        internal static IEnumerable<T> Components<T>() => Active.SelectMany(o => o.components).OfType<T>();

        /// <summary>A prefab: an object kept out of the scene, for Instantiate to copy.</summary>
        public static GameObject Prefab(string name) => new GameObject(name) { prefab = true };

        public static void Press(Vector3 point) => Input.Set(point, true, false, true);
        public static void Release(Vector3 point) => Input.Set(point, false, true, false);
        public static void Key(KeyCode key) => Input.key = key;

        /// <summary>
        /// Sends a contact (OnTriggerEnter2D/Stay2D/Exit2D or OnCollisionEnter2D) to both objects, with the
        /// other's collider; only when both are active and have an enabled collider.
        /// </summary>
        public static bool Contact(string message, GameObject a, GameObject b)
        {
            Collider2D colliderA = EnabledCollider(a), colliderB = EnabledCollider(b);
            if (colliderA == null || colliderB == null) return false;
            bool collision = message == "OnCollisionEnter2D";
            a.Send(message, collision ? new Collision2D { collider = colliderB } : colliderB);
            b.Send(message, collision ? new Collision2D { collider = colliderA } : colliderA);
            return true;
        }

        static Collider2D EnabledCollider(GameObject o) =>
            o && o.activeInHierarchy ? o.components.OfType<Collider2D>().FirstOrDefault(c => c.enabled) : null;

        internal static void Schedule(MonoBehaviour target, string method, float delay, float repeat) =>
            invokes.Add((target, method, time + delay, repeat));

        internal static void Load(int buildIndex, string name)
        {
            if (buildIndex < 0 || buildIndex >= Scenes.Count)
                Console.WriteLine($"[error] Scene '{name}' couldn't be loaded because it has not been added to the build settings");
            else
                pendingScene = buildIndex;
        }

        /// <summary>One frame: Start for new scripts, mouse messages, Update, then the Invokes that are due and a scene load.</summary>
        public static void Frame()
        {
            StartScripts();
            var scripts = Components<MonoBehaviour>().Where(b => b.started).ToList();
            if (Input.GetMouseButtonDown(0))
            {
                pressed = Active.Where(o => EnabledCollider(o) != null).ToList();
                foreach (GameObject o in pressed) o.Send("OnMouseDown");
            }
            if (Input.GetMouseButtonUp(0))
            {
                foreach (GameObject o in pressed.Where(o => o && o.activeInHierarchy)) o.Send("OnMouseUp");
                pressed.Clear();
            }
            foreach (MonoBehaviour b in scripts.Where(Runs)) b.Call("Update");
            time += Time.deltaTime;
            RunInvokes();
            if (pendingScene is int index) LoadNow(index);
            Input.Set(Input.mousePosition, false, false, Input.GetMouseButton(0));
            Input.key = KeyCode.None;
        }

        static bool Runs(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

        static void StartScripts()
        {
            foreach (MonoBehaviour b in Components<MonoBehaviour>().Where(b => !b.started && Runs(b)))
            {
                b.started = true;
                b.Call("Start");
            }
        }

        static void RunInvokes()
        {
            while (true)
            {
                invokes.RemoveAll(i => !i.target);
                var due = invokes.Where(i => i.due <= time + FrameTime / 100).OrderBy(i => i.due).ToList();
                if (due.Count == 0) return;
                var next = due[0];
                invokes.Remove(next);
                if (next.repeat > 0) invokes.Add((next.target, next.method, next.due + next.repeat, next.repeat));
                next.target.Call(next.method);
            }
        }

        static void LoadNow(int index)
        {
            pendingScene = null;
            foreach (GameObject o in objects.Where(o => !o.Root.kept).ToList()) Object.Destroy(o);
            scene = new Scene { name = Scenes[index].name, buildIndex = index };
            int first = objects.Count;
            Scenes[index].build();
            foreach (GameObject o in objects.Skip(first).Where(o => o.transform.parent == null).ToList()) o.Wake();
            StartScripts();
        }

        /// <summary>Empties the engine: no scene, no objects, no Invokes, time and input at rest.</summary>
        public static void Reset()
        {
            foreach (GameObject o in objects.ToList()) Object.Destroy(o);
            Scenes.Clear();
            invokes.Clear();
            pendingScene = null;
            scene = new Scene { buildIndex = -1 };
            time = 0;
            Time.timeScale = 1;
            Quit = false;
            Input.Set(new Vector3(), false, false, false);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime => Host.FrameTime * timeScale;
    }

    public enum KeyCode { None, Escape, Delete }

    /// <summary>The pointer is given in world units; a button or key is down or up in the one frame after the host's call.</summary>
    public static class Input
    {
        public static Vector3 mousePosition { get; private set; }
        static bool down, up, held;
        internal static KeyCode key;

        internal static void Set(Vector3 point, bool isDown, bool isUp, bool isHeld)
        {
            mousePosition = point;
            down = isDown;
            up = isUp;
            held = isHeld;
        }

        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetKeyDown(KeyCode keyCode) => keyCode == key;
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static void SetInt(string key, int value) => values[key] = value;
        public static int GetInt(string key) => values.TryGetValue(key, out object value) && value is int i ? i : 0;
        public static void SetString(string key, string value) => values[key] = value;
        public static string GetString(string key) => values.TryGetValue(key, out object value) ? value as string ?? "" : "";
        public static void DeleteAll() => values.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine($"[log] {message}");
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine($"[browser] opens {url}");

        public static void Quit()
        {
            Console.WriteLine("[quit] the game closes");
            Host.Quit = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => Host.scene;
        public static void LoadScene(string sceneName) => Host.Load(Host.Scenes.FindIndex(s => s.name == sceneName), sceneName);
        public static void LoadScene(int sceneBuildIndex) => Host.Load(sceneBuildIndex, "#" + sceneBuildIndex);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    /// <summary>The host calls onClick for a player's click while the button is interactable.</summary>
    public class Button : Behaviour
    {
        public bool interactable = true;
        public Action onClick;
    }
}

namespace UnityEngine.Advertisements
{
    /// <summary>Stand-in for the ad service: no network call, it prints what a player would see.</summary>
    public static class Advertisement
    {
        public static void Show() => Console.WriteLine("[ad] an advertisement is shown");
    }
}
