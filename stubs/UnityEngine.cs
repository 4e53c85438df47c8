// A plain stand-in for the Unity engine (UnityEngine, its UI, AI and SceneManagement namespaces, and
// TextMeshPro), which cannot run here and no registry serves. It holds only the members that src/
// calls, plus what the engine does for them: the frame loop, coroutines, scene loading and prefab
// cloning. There is no physics or rendering: the host delivers contacts with SendMessage, and a
// flat floor at y = 0 stands in for the levels' geometry.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);
        static Quaternion Axis(Vector3 a, float degrees)
        {
            float half = degrees * MathF.PI / 360f, s = MathF.Sin(half);
            return new Quaternion(a.x * s, a.y * s, a.z * s, MathF.Cos(half));
        }
        // Degrees, applied about z, then x, then y.
        public static Quaternion Euler(float x, float y, float z) => Axis(Vector3.up, y) * Axis(Vector3.right, x) * Axis(Vector3.forward, z);
        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);
        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
        public static Quaternion LookRotation(Vector3 forward) =>
            Euler(-MathF.Asin(forward.y / forward.magnitude) * 180f / MathF.PI, MathF.Atan2(forward.x, forward.z) * 180f / MathF.PI, 0);
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
            return new Vector3(r.x, r.y, r.z);
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public enum KeyCode { Space }
    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static bool visible;
        public static CursorLockMode lockState;
    }

    public static class Application
    {
        // The host stops when told.
        public static event Action quitting;
        public static void Quit() => quitting?.Invoke();
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
    }

    public static class Physics
    {
        // The only ground is the floor at y = 0.
        public static bool CheckSphere(Vector3 position, float radius, int layerMask) => position.y - radius <= 0;
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<object> down = new HashSet<object>();
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButtonDown(int button) => down.Contains(button);

        // Host side: an axis holds until it is changed; a key or button is down for the next frame only.
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        public static void PressKey(KeyCode key) => down.Add(key);
        public static void PressMouseButton(int button) => down.Add(button);
        internal static void EndFrame() => down.Clear();
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        static T Get<T>(string key, T defaultValue) => prefs.TryGetValue(key, out var value) && value is T t ? t : defaultValue;
        public static float GetFloat(string key, float defaultValue) => Get(key, defaultValue);
        public static int GetInt(string key, int defaultValue) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue) => Get(key, defaultValue);
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
    }

    public class Object
    {
        // The object and its children leave the scene at the end of the frame.
        public static void Destroy(GameObject obj)
        {
            foreach (var t in obj.transform.Tree()) t.gameObject.destroyed = true;
        }

        // A live copy: fields that point into the original's hierarchy point into the copy's.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // The copy's scripts wait for the next frame to run Awake, unlike Unity, which calls
            // Awake inside Instantiate.
            var map = new Dictionary<Object, Object>();
            foreach (var t in original.transform.Tree())
            {
                var copy = new GameObject(t.gameObject.name) { tag = t.gameObject.tag };
                copy.SetActive(t.gameObject.activeSelf);
                if (t != original.transform) copy.transform.parent = (Transform)map[t.parent];
                copy.transform.localPosition = t.localPosition;
                copy.transform.localRotation = t.localRotation;
                map[t.gameObject] = copy;
                map[t] = copy.transform;
                foreach (var c in t.gameObject.components.Skip(1)) map[c] = copy.AddComponent(c.GetType());
            }
            foreach (var (from, to) in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                for (var type = from.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var value = field.GetValue(from);
                        if (value is Object o) field.SetValue(to, map.TryGetValue(o, out var mapped) ? mapped : o);
                        else if (field.FieldType.IsValueType || value is string || value is Array) field.SetValue(to, value);
                    }
            var root = (GameObject)map[original];
            root.transform.position = position;
            root.transform.rotation = rotation;
            return root;
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        bool active = true;
        public string name;
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        internal Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Calls the method of that name, of any visibility, on every script of this object.
        public void SendMessage(string methodName, object value)
        {
            // A method name no component has is silently ignored, unlike Unity, whose default
            // RequireReceiver option logs an error.
            foreach (var c in components.ToList()) Engine.Call(c, methodName, value);
        }

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => scene.Where(g => g.tag == tag && !g.destroyed && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        Vector3 local;
        Quaternion localRot = Quaternion.identity;
        Transform up;
        readonly List<Transform> children = new List<Transform>();
        public bool hasChanged;

        // Keeps the world position and rotation, as the children follow their parent from then on.
        public Transform parent
        {
            get => up;
            set
            {
                var p = position;
                var r = rotation;
                up?.children.Remove(this);
                up = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }
        public Vector3 localPosition { get => local; set { local = value; hasChanged = true; } }
        public Quaternion localRotation { get => localRot; set { localRot = value; hasChanged = true; } }
        public Vector3 position
        {
            get => up == null ? local : up.position + up.rotation * local;
            set => localPosition = up == null ? value : Quaternion.Inverse(up.rotation) * (value - up.position);
        }
        public Quaternion rotation
        {
            get => up == null ? localRot : up.rotation * localRot;
            set => localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value;
        }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
        public void Rotate(Vector3 eulers) => localRotation = localRot * Quaternion.Euler(eulers);
        internal IEnumerable<Transform> Tree() => children.SelectMany(c => c.Tree()).Prepend(this);
    }

    public class MonoBehaviour : Component
    {
        // Runs to the first yield at once; the rest runs in the frames after.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, routine = routine };
            Engine.Step(coroutine);
            return coroutine;
        }

        public static void print(object message) => Console.WriteLine(message);
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float wait;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class ScriptableObject : Object { }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute { }

    public class Collider : Component { }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// The velocity is only stored and nothing moves the object, unlike Unity, where physics
        /// moves a non-kinematic body by it.
        /// </summary>
        public Vector3 velocity;
    }

    public class CharacterController : Collider
    {
        // Does not sink below the floor at y = 0.
        public void Move(Vector3 motion)
        {
            // Meets no colliders and returns nothing, unlike Unity, which stops the move at
            // colliders and returns CollisionFlags.
            var p = transform.position + motion;
            if (p.y < 0) p.y = 0;
            transform.position = p;
        }
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
    }

    // Host side: the engine's player loop, and prefabs.
    public static class Engine
    {
        static readonly List<Coroutine> coroutines = new List<Coroutine>();

        internal static void Call(Component c, string method, params object[] args) =>
            c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);

        internal static void Step(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext()) return;
            // Any yielded value but WaitForSeconds, a nested Coroutine included, resumes after one
            // frame, unlike Unity, which waits for a nested coroutine to finish.
            coroutine.wait = coroutine.routine.Current is WaitForSeconds w ? w.seconds : 0;
            coroutines.Add(coroutine);
        }

        // One frame: Awake, then Start, for scripts new to the scene, Update for all, the
        // coroutines started before this frame whose wait is over, and at the end the destroyed
        // objects go and a scene loads.
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            var waiting = coroutines.ToList();
            var live = GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList();
            foreach (var c in live.Where(c => !c.awoken)) { c.awoken = true; Call(c, "Awake"); }
            foreach (var c in live.Where(c => !c.started)) { c.started = true; Call(c, "Start"); }
            foreach (var c in live) Call(c, "Update");
            foreach (var coroutine in waiting.Where(coroutines.Contains))
            {
                // Coroutines stop only when their object is destroyed, unlike Unity, which also
                // stops them when the object is deactivated.
                if (coroutine.owner.gameObject.destroyed) coroutines.Remove(coroutine);
                else if ((coroutine.wait -= deltaTime) <= 1e-5f) { coroutines.Remove(coroutine); Step(coroutine); }
            }
            GameObject.scene.RemoveAll(g => g.destroyed);
            Input.EndFrame();
            if (SceneManagement.SceneManager.next == null) return;
            foreach (var g in GameObject.scene) g.destroyed = true;
            GameObject.scene.Clear();
            coroutines.Clear();
            SceneManagement.SceneManager.Load();
        }

        // Takes an object and its children out of the scene: a prefab, only copied by Instantiate.
        public static GameObject Prefab(GameObject obj)
        {
            foreach (var t in obj.transform.Tree()) GameObject.scene.Remove(t.gameObject);
            return obj;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static Scene active;
        internal static string next;

        // Told at the end of the frame that loads a scene, once the old scene's objects are gone,
        // so that the host can fill the new one.
        public static event Action<Scene> sceneLoaded;
        /// <summary>
        /// The handler gets the Scene alone, unlike Unity's sceneLoaded, which also passes a
        /// LoadSceneMode.
        /// </summary>
        public static void LoadScene(string sceneName) => next = sceneName;
        public static Scene GetActiveScene() => active;

        internal static void Load()
        {
            active = new Scene { name = next };
            next = null;
            sceneLoaded?.Invoke(active);
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float maxValue, value;
    }

    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.AI
{
    // Walks its object straight toward the destination at speed; there is no navigation mesh.
    public class NavMeshAgent : Component
    {
        public float speed;
        Vector3 destination;
        bool hasDestination;

        public bool SetDestination(Vector3 target)
        {
            // Always returns true, unlike Unity, which returns false when the destination request
            // fails.
            destination = target;
            hasDestination = true;
            return true;
        }

        void Update()
        {
            var way = destination - transform.position;
            float step = speed * Time.deltaTime, distance = way.magnitude;
            if (hasDestination && distance > 0) transform.position = step >= distance ? destination : transform.position + way * (step / distance);
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text = "";
    }
}
