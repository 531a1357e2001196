// Stand-in for the Unity engine (not rebuilt here): objects, components, the player loop that runs
// the game's scripts one frame at a time, scenes, time, saved prefs and the application.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        internal Object Copy() => (Object)MemberwiseClone();

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var clone = original.Clone(null);
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            PlayerLoop.Enable(clone);
            return clone;
        }

        public static T FindObjectOfType<T>() where T : Component => PlayerLoop.Live<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";
        bool active = true;

        /// <summary>A Transform type among the components (RectTransform for UI) replaces the plain one.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Attach((Component)Activator.CreateInstance(components.FirstOrDefault(typeof(Transform).IsAssignableFrom) ?? typeof(Transform)));
            foreach (var type in components.Where(t => !typeof(Transform).IsAssignableFrom(t))) AddComponent(type);
            PlayerLoop.objects.Add(this);
        }

        /// <summary>The active object so named, as in Unity.</summary>
        public static GameObject Find(string name) => PlayerLoop.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// No OnDisable is sent when an object is hidden, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was) PlayerLoop.Enable(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type) => Attach((Component)Activator.CreateInstance(type));
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>Copies this object with its components (field values copied) and children.</summary>
        internal GameObject Clone(Transform parent)
        {
            var clone = new GameObject(name) { tag = tag, active = active };
            // The components are shallow copies, so a clone's script fields still point at the
            // original's objects and children, unlike Unity's Instantiate, which remaps references
            // inside the copied hierarchy to the copies.
            clone.components = components.Select(c => (Component)c.Copy()).ToList();
            foreach (var c in clone.components) c.gameObject = clone;
            clone.transform.children = new List<Transform>();
            clone.transform.parent = null;
            clone.transform.SetParent(parent);
            foreach (var child in transform.children) child.gameObject.Clone(clone.transform);
            return clone;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public new string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Calls the method so named after that many seconds of scaled time.</summary>
        public void Invoke(string methodName, float time) => PlayerLoop.invokes.Add((this, methodName, Time.time + time));
        public void StartCoroutine(IEnumerator routine) => PlayerLoop.Step(new PlayerLoop.Routine { owner = this, steps = routine });
        public static void print(object message) => Console.WriteLine(message);
    }

    public class Transform : Component
    {
        /// <summary>
        /// A plain world position: moving a parent leaves its children where they are, unlike
        /// Unity, where a child's position follows its parent.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal List<Transform> children = new List<Transform>();
        public Transform parent { get; internal set; }

        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * new Vector3(1, 0, 0);
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public class RectTransform : Transform { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1, fixedDeltaTime = 0.02f;
    }

    /// <summary>The engine's frame, which the host calls 60 times a second of its own time.</summary>
    public static class PlayerLoop
    {
        internal class Routine { public MonoBehaviour owner; public IEnumerator steps; public float due; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static List<Routine> routines = new List<Routine>();
        static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static bool building;

        internal static IEnumerable<T> Live<T>() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        internal static object Send(object target, string method, params object[] args) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);

        /// <summary>Runs OnEnable on the object and its active children, unless a scene is being built.</summary>
        internal static void Enable(GameObject target)
        {
            if (building || !target.activeInHierarchy) return;
            foreach (var b in target.components.OfType<MonoBehaviour>().Where(b => b.enabled).ToList()) Send(b, "OnEnable");
            foreach (var child in target.transform.children.ToList()) Enable(child.gameObject);
        }

        internal static void Step(Routine routine)
        {
            routines.Remove(routine);
            if (!routine.steps.MoveNext()) return;
            routine.due = Time.time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
            routines.Add(routine);
        }

        /// <summary>
        /// Awake, FixedUpdate and LateUpdate are never sent, unlike Unity; Start runs in the first
        /// frame a script is live, and every frame gets a deltaTime of exactly timeScale/60.
        /// </summary>
        public static void Frame()
        {
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            Debug.rays.Clear();
            foreach (var b in Live<MonoBehaviour>().Where(b => b.enabled && started.Add(b)))
                if (Send(b, "Start") is IEnumerator routine) b.StartCoroutine(routine);
            foreach (var b in Live<MonoBehaviour>().Where(b => b.enabled && b.gameObject.activeInHierarchy && started.Contains(b)))
                Send(b, "Update");
            foreach (var call in invokes.Where(i => i.due <= Time.time).ToList())
            {
                invokes.Remove(call);
                Send(call.owner, call.method);
            }
            foreach (var routine in routines.ToList())
                if (!routine.owner.gameObject.activeInHierarchy) routines.Remove(routine);
                else if (routine.due <= Time.time) Step(routine);
            LeanTween.Advance();
            Physics.Simulate();
            SceneManager.Finish();
        }

        /// <summary>Drops the old scene's objects and builds the new one's.</summary>
        internal static void Build(Action build)
        {
            objects.Clear();
            invokes.Clear();
            routines.Clear();
            started.Clear();
            building = true;
            build();
            building = false;
            foreach (var root in objects.Where(o => o.transform.parent == null).ToList()) Enable(root);
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> saved;
        static string FileName => Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";

        static Dictionary<string, int> Saved => saved ??= File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Saved.TryGetValue(key, out var value) ? value : 0;
        public static bool HasKey(string key) => Saved.ContainsKey(key);
        public static void SetInt(string key, int value) { Saved[key] = value; Save(); }
        public static void DeleteAll() { Saved.Clear(); Save(); }
        static void Save() => File.WriteAllLines(FileName, saved.Select(p => p.Key + "=" + p.Value));
    }

    public static class Application
    {
        public static event Action quitting;
        public static void OpenURL(string url) => Console.WriteLine("open " + url);
        public static void LoadLevel(string name) => SceneManager.LoadScene(name);

        public static void Quit()
        {
            Console.WriteLine("quit");
            quitting?.Invoke();
        }
    }

    public static class Debug
    {
        /// <summary>The rays drawn in the last frame; there is no renderer to show them.</summary>
        public static readonly List<(Vector3 start, Vector3 direction, Color color)> rays = new List<(Vector3, Vector3, Color)>();
        public static void DrawRay(Vector3 start, Vector3 direction, Color color) => rays.Add((start, direction, color));
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name;
        public int buildIndex;

        public GameObject[] GetRootGameObjects() => PlayerLoop.objects.Where(o => o.transform.parent == null).ToArray();
    }

    public static class SceneManager
    {
        static readonly List<(Scene scene, Action build)> scenes = new List<(Scene, Action)>();
        static (Scene scene, Action build)? pending;
        static Scene active;

        /// <summary>The host's part: a scene of the build, and the code that makes its objects.</summary>
        public static void Register(int buildIndex, string name, Action build)
        {
            scenes.RemoveAll(s => s.scene.buildIndex == buildIndex);
            scenes.Add((new Scene { name = name, buildIndex = buildIndex }, build));
        }

        public static Scene GetActiveScene() => active;
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => pending = scenes.First(s => s.scene.buildIndex == sceneBuildIndex);
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => pending = scenes.First(s => s.scene.name == sceneName);

        /// <summary>A load takes effect at the end of the frame that asked for it.</summary>
        internal static void Finish()
        {
            if (pending is not { } next) return;
            pending = null;
            active = next.scene;
            PlayerLoop.Build(next.build);
        }
    }
}
