// Stand-in for the part of the Unity engine that the game's scripts use: objects, components and
// their hierarchy, Instantiate and Destroy, input, time, and the frame loop that Unity runs
// (Start, Update, coroutines, 2D gravity, application messages). Unity is not on these machines;
// a host (example/) builds the scene and drives it through Engine.Frame and Engine.Send.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var clone = (GameObject)Instantiate(original, (Transform)null);
            clone.transform.position = position;
            return clone;
        }

        /// <summary>
        /// Clones a GameObject with its children and components under parent. Public fields are
        /// copied, and those that point at parts of the original point at the clone's own parts.
        /// </summary>
        public static Object Instantiate(Object original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            var clone = Copy((GameObject)original, parent, map);
            clone.name = original.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                foreach (var field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    var value = field.GetValue(pair.Key);
                    field.SetValue(pair.Value, value is Object part && map.TryGetValue(part, out var own) ? own : value);
                }
            }
            return clone;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name);
            copy.transform.parent = parent;
            copy.transform.position = original.transform.position;
            copy.SetActive(original.activeSelf);
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var component in original.components.Skip(1))
            {
                map[component] = copy.AddComponent(component.GetType());
            }
            foreach (var child in original.transform.children.ToList())
            {
                Copy(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        /// <summary>
        /// Removes a GameObject from the scene; it runs no more.
        /// </summary>
        public static void Destroy(Object obj)
        {
            var gameObject = (GameObject)obj;
            gameObject.destroyed = true;
            (gameObject.transform.parent?.children ?? Engine.roots).Remove(gameObject.transform);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        /// <summary>
        /// A new object is a root of the running scene, as in Unity.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            AddComponent(typeof(Transform));
            Engine.roots.Add(transform);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(System.Type type)
        {
            var component = (Component)System.Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var component = t.GetComponent<T>();
                if (component != null) return component;
            }
            return default;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 position;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                (parentTransform?.children ?? Engine.roots).Remove(this);
                parentTransform = value;
                (value?.children ?? Engine.roots).Add(this);
            }
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool simulated = true;
    }

    public class MonoBehaviour : Component
    {
        static readonly Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();
        internal bool started;
        internal readonly List<IEnumerator> coroutines = new List<IEnumerator>();

        /// <summary>
        /// Writes to standard error, as a player log.
        /// </summary>
        public static void print(object message) => System.Console.Error.WriteLine(message);

        /// <summary>
        /// Runs the routine up to its first yield now, then a step each frame after Update.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) coroutines.Add(routine);
        }

        internal void Call(string message, object[] args)
        {
            var key = (GetType(), message);
            if (!methods.TryGetValue(key, out var method))
            {
                methods[key] = method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            method?.Invoke(this, args);
        }
    }

    /// <summary>
    /// The host's side: the running scene's root objects and what Unity does each frame.
    /// </summary>
    public static class Engine
    {
        public static readonly List<Transform> roots = new List<Transform>();
        const float gravity = -9.81f;

        static IEnumerable<GameObject> Active(IEnumerable<Transform> level) =>
            level.Where(t => t.gameObject.activeSelf).SelectMany(t => Active(t.children).Prepend(t.gameObject));

        /// <summary>
        /// The components of type T on active objects, in scene order.
        /// </summary>
        public static List<T> Live<T>() => Active(roots).SelectMany(g => g.components.OfType<T>()).ToList();

        /// <summary>
        /// Runs one frame of deltaTime seconds with the given keys pressed down in it: Start for
        /// behaviours that have not started, gravity, Update, then a step of each coroutine.
        /// </summary>
        public static void Frame(float deltaTime, params KeyCode[] keys)
        {
            Time.deltaTime = deltaTime;
            Input.keysDown = keys;
            var behaviours = Live<MonoBehaviour>();
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start", null);
            }
            foreach (var body in Live<Rigidbody2D>().Where(b => b.simulated))
            {
                body.velocity.y += gravity * deltaTime;
                body.transform.position.x += body.velocity.x * deltaTime;
                body.transform.position.y += body.velocity.y * deltaTime;
            }
            foreach (var behaviour in behaviours.Where(b => b.gameObject.activeInHierarchy))
            {
                behaviour.Call("Update", null);
            }
            foreach (var behaviour in behaviours.Where(b => b.gameObject.activeInHierarchy))
            {
                behaviour.coroutines.RemoveAll(routine => !routine.MoveNext());
            }
            Input.keysDown = new KeyCode[0];
        }

        /// <summary>
        /// Sends an application message, such as OnApplicationQuit, to every active behaviour.
        /// </summary>
        public static void Send(string message, params object[] args)
        {
            foreach (var behaviour in Live<MonoBehaviour>())
            {
                behaviour.Call(message, args);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public enum KeyCode { A }

    public static class Input
    {
        internal static KeyCode[] keysDown = new KeyCode[0];

        public static bool GetKeyDown(KeyCode key) => System.Array.IndexOf(keysDown, key) >= 0;
    }

    public enum RuntimePlatform { Android, IPhonePlayer, LinuxPlayer, OSXPlayer, WindowsPlayer }

    public static class Application
    {
        public static RuntimePlatform platform =>
            System.OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
            : System.OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
    }
}
