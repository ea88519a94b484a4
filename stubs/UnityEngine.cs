// Stand-in for the Unity engine: only the members the scripts in src/ call, and Engine, which the
// start (host/) uses to load scenes and run frames. It renders nothing and simulates no physics:
// what the ball meets is told by the start.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Not a Unity class: the scene, the frame loop and the screen's messages.</summary>
    static class Engine
    {
        internal static string[] sceneNames;
        internal static Action<string> build;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<(MonoBehaviour script, string method, float due, int frame)> invokes = new List<(MonoBehaviour, string, float, int)>();
        /// <summary>Lines for the next screen: opened URLs, ads and clips played.</summary>
        internal static readonly List<string> said = new List<string>();
        internal static int level, frame, loadedAt;
        internal static int? pending;
        internal static float time;
        internal static bool quit;

        /// <summary>The first component of the type on each object of the scene that has one.</summary>
        internal static IEnumerable<T> All<T>() where T : Component => objects.Select(g => g.GetComponent<T>()).Where(c => c != null);

        /// <summary>Drops the scene's objects and Invokes, builds the scene and starts its scripts in the order they were added.</summary>
        internal static void Load(int index)
        {
            objects.Clear();
            behaviours.Clear();
            invokes.Clear();
            pending = null;
            level = index;
            loadedAt = frame;
            build(sceneNames[index]);
            foreach (var script in behaviours.ToArray()) script.Call("Start");
        }

        /// <summary>One frame of the given real seconds: Update, the Invokes due, then a scene that was asked for.</summary>
        internal static void Frame(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            foreach (var script in behaviours.ToArray())
                if (script.enabled && script.gameObject.activeInHierarchy) script.Call("Update");
            foreach (var call in invokes.ToArray())
            {
                // An Invoke asked for in this frame runs in a later one, even with a delay of 0.
                if (call.due > time || call.frame == frame) continue;
                invokes.Remove(call);
                call.script.Call(call.method);
            }
            Input.escape = Input.fire1Down = Input.fire1Up = false;
            if (pending is int next) Load(next);
        }
    }

    public static class Application
    {
        public static int loadedLevel => Engine.level;
        public static string loadedLevelName => Engine.sceneNames[Engine.level];
        public static void LoadLevel(int index) => Engine.pending = index;
        public static void LoadLevel(string name) => LoadLevel(Array.IndexOf(Engine.sceneNames, name));
        public static void OpenURL(string url) => Engine.said.Add("open " + url);
        public static void Quit() => Engine.quit = true;
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static bool escape, fire1Down, fire1Up;
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && escape;
        public static bool GetButtonDown(string buttonName) => buttonName == "Fire1" && fire1Down;
        public static bool GetButtonUp(string buttonName) => buttonName == "Fire1" && fire1Up;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public int layer;
        readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour script) Engine.behaviours.Add(script);
            return component;
        }

        /// <summary>Calls the named method, private too, on each script of this object that has it.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var script in components.OfType<MonoBehaviour>().ToArray()) script.Call(methodName, value);
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Transform parent { get; private set; }
        public void SetParent(Transform p) => parent = p;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Console.Error.WriteLine(message);

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time, Engine.frame));

        internal void Call(string method, params object[] args) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }

    public class Collision
    {
        public GameObject gameObject { get; }
        internal Collision(GameObject other) => gameObject = other;
    }

    public enum RigidbodyConstraints { None, FreezeAll }

    public enum ForceMode { Impulse }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public Vector3 velocity;
        RigidbodyConstraints frozen;

        public RigidbodyConstraints constraints
        {
            get => frozen;
            set
            {
                frozen = value;
                if (value == RigidbodyConstraints.FreezeAll) velocity = new Vector3();
            }
        }

        /// <summary>An impulse on a body of mass 1: the force is added to the velocity.</summary>
        public void AddForce(Vector3 force, ForceMode mode) => velocity = velocity + force;
        public void AddTorque(float x, float y, float z) { }
    }

    public struct Ray { }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public struct LayerMask
    {
        static readonly string[] names = { "Default", "stop" };
        public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
        public static int GetMask(params string[] layerNames) => layerNames.Aggregate(0, (mask, n) => mask | 1 << NameToLayer(n));
    }

    public static class Physics
    {
        /// <summary>Hits the collider of the first shown object whose layer is in the mask; the ray itself is not traced.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit { collider = Engine.All<Collider>().FirstOrDefault(c => c.gameObject.activeInHierarchy && (layerMask & 1 << c.gameObject.layer) != 0) };
            return hitInfo.collider != null;
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.All<Camera>().FirstOrDefault(c => c.gameObject.activeInHierarchy);
        public float nearClipPlane = 0.3f;
        public Ray ScreenPointToRay(Vector3 position) => new Ray();
        /// <summary>A fixed mapping: a hundred screen pixels to a world unit, z kept.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => new Vector3(position.x / 100, position.y / 100, position.z);
    }

    public class AudioClip
    {
        public string name;
    }

    public class AudioSource : Behaviour
    {
        internal string state = "stopped";
        public void Play() => state = "playing";
        public void Pause() => state = "paused";

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (enabled) Engine.said.Add("plays " + clip.name);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}
