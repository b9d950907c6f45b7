// Stand-in for the Unity engine (not rebuilt): only the members that the scripts in src/ call, and the
// engine's own part kept plain: a frame step (Start, Update, coroutines), messages that the host's part
// sends as the physics engine would, and scenes loaded by build index. No rendering, no physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        // The host's part registers how each scene is built, by build index.
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly List<(IEnumerator routine, double until, int frame)> waiting = new List<(IEnumerator, double, int)>();
        static double time;
        static int frame, sceneToLoad = -1;

        public static void Reset()
        {
            objects.Clear();
            scenes.Clear();
            waiting.Clear();
            PlayerPrefs.DeleteAll();
            time = frame = 0;
            sceneToLoad = -1;
            Time.timeScale = 1;
            Time.deltaTime = 0;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Application.openedURL = null;
            Application.quit = false;
            EventSystems.EventSystem.current = new EventSystems.EventSystem();
        }

        // Steps frames of dt seconds: Start once, then Update, on each live MonoBehaviour, then the
        // coroutines whose wait is over, then a scene load asked for in the frame.
        public static void Step(int frames = 1, float dt = 1 / 60f)
        {
            for (int f = 0; f < frames; f++)
            {
                frame++;
                Time.deltaTime = dt * Time.timeScale;
                time += Time.deltaTime;
                var behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
                // Only Start and Update are called; Awake, OnEnable, OnDisable, FixedUpdate and
                // LateUpdate, which Unity calls, never run in this stub.
                foreach (var b in behaviours.Where(b => !b.started && Live(b)))
                {
                    b.started = true;
                    Call(b, "Start");
                }
                foreach (var b in behaviours.Where(b => b.started && Live(b)))
                    Call(b, "Update");
                foreach (var w in waiting.Where(w => w.frame < frame && w.until <= time).ToList())
                {
                    waiting.Remove(w);
                    Run(w.routine);
                }
                if (sceneToLoad >= 0)
                {
                    objects.Clear();
                    waiting.Clear();
                    int scene = sceneToLoad;
                    sceneToLoad = -1;
                    scenes[scene]();
                }
            }
        }

        static bool Live(MonoBehaviour b) => b.enabled && b.gameObject.activeInHierarchy;

        internal static void Run(IEnumerator routine)
        {
            // The routine is not tied to its MonoBehaviour, so deactivating the object does not
            // stop it here, though Unity stops the object's coroutines then; only a WaitForSeconds
            // delays it, and any other yielded value, a nested coroutine included, resumes on the
            // next frame.
            if (routine.MoveNext())
                waiting.Add((routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), frame));
        }

        internal static void Call(object target, string method, params object[] args) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(target, args);

        internal static void Load(int scene) => sceneToLoad = scene;
    }

    public class Object
    {
        // Active objects only.
        public static T FindObjectOfType<T>() where T : Object =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        // Active objects only.
        public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        /// <summary>
        /// Any string is accepted as a tag, so one that is not defined gives null in this stub,
        /// where Unity throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);

        // Calls the method of that name on each MonoBehaviour of the object, as the engine's messages do.
        public void SendMessage(string methodName, object value)
        {
            // A message with no receiving method is dropped silently here, while Unity's
            // SendMessage by default logs an error for it.
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
                Engine.Call(b, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Runs the routine to its first yield now; the frame step resumes it.
        public void StartCoroutine(IEnumerator routine) => Engine.Run(routine);

        public static void print(object message) => Console.WriteLine(message);
    }

    public class Transform : Component
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        // A direct child by name.
        public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
        public Transform GetChild(int index) => children[index];

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self)
        {
            var turn = Quaternion.Euler(xAngle, yAngle, zAngle);
            rotation = relativeTo == Space.Self ? rotation * turn : turn * rotation;
        }
    }

    public enum Space { World, Self }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        // Degrees, applied about z, then x, then y.
        public static Quaternion Euler(float x, float y, float z) => Turn(y, 0, 1, 0) * Turn(x, 1, 0, 0) * Turn(z, 0, 0, 1);

        static Quaternion Turn(float degrees, float ax, float ay, float az)
        {
            double half = degrees * Math.PI / 360;
            float s = (float)Math.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
    }

    // Scaled time; even a wait of 0 resumes on a later frame.
    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static string GetString(string key) => values.GetValueOrDefault(key) as string ?? "";
        public static int GetInt(string key) => values.GetValueOrDefault(key) is int i ? i : 0;
        public static void SetString(string key, string value) => values[key] = value;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    // The device's side: the host's part sets the network, and reads what was opened or quit.
    public static class Application
    {
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string openedURL;
        public static bool quit;

        public static void OpenURL(string url)
        {
            openedURL = url;
            Console.WriteLine("Open " + url);
        }

        public static void Quit() => quit = true;
    }

    public class Collider : Component { public bool enabled = true; }
    public class BoxCollider : Collider { }
    public class Rigidbody : Component { public Vector3 velocity; public bool isKinematic; }
    public class AudioSource : Behaviour { public bool mute; }
    public class CanvasGroup : Component { public float alpha = 1; }
    // Art is not rebuilt: a blank placeholder.
    public class Sprite : Object { }

    public class Collision
    {
        public GameObject gameObject;
        public Collision(GameObject other) => gameObject = other;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        /// <summary>
        /// Any parameter name is stored here, while Unity warns when the Animator has no such
        /// parameter.
        /// </summary>
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    public class SerializeField : Attribute { }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1;
        public Sprite sprite;
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0, 1); }
    }

    public class Text : Behaviour { public string text = ""; }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene's objects go at the end of the frame, and the registered scene is built.
        public static void LoadScene(int sceneBuildIndex) => Engine.Load(sceneBuildIndex);
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();
        public GameObject currentSelectedGameObject;
    }
}

// Three scripts only name this namespace of Unity's standard assets.
namespace UnityStandardAssets.Vehicles.Car { }
