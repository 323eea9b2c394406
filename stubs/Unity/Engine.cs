// Stand-in for the Unity engine (namespace UnityEngine), which is not on these machines: a plain
// replacement that lets the game's scripts run. It holds only the members that src/ and example/
// call, and Host, the host program's side (scenes, frames, input). Nothing is drawn, audio plays
// nothing and rotations are ignored.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// The host program's side: scenes in build order, frames at a fixed step of game time,
    /// coroutines, tweens, delayed destroys and one frame of input. A scene asked for swaps in at
    /// the end of the frame: Awake then, Start and Update from the next frame on.
    /// </summary>
    public static class Host
    {
        public const float step = 1 / 30f;
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static (string name, Action build)[] scenes = { };
        internal static int? pending;
        static bool loading;
        static double now;
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(GameObject go, double at)> doomed = new List<(GameObject, double)>();

        class Routine
        {
            /// <summary>
            /// A routine is dropped only when its owner is destroyed, so it keeps running while the
            /// object is inactive, whereas Unity stops an object's coroutines when it is
            /// deactivated.
            /// </summary>
            public MonoBehaviour owner;
            public IEnumerator it;
            public double until;
            public WWW www;
        }

        /// <summary>Starts anew, as a fresh device: no objects, no saved data; scene 0 opens at the end of the next frame.</summary>
        public static void Boot(params (string name, Action build)[] list)
        {
            foreach (var t in roots.ToList()) Kill(t.gameObject);
            scenes = list;
            pending = 0;
            PlayerPrefs.DeleteAll();
            Time.timeScale = 1;
            AudioListener.volume = 1;
        }

        /// <summary>Takes a prefab out of the scene: an asset, which gets no Awake or Update and which Instantiate copies.</summary>
        public static GameObject Asset(GameObject go)
        {
            roots.Remove(go.transform);
            return go;
        }

        public static void PressKey(KeyCode key) => Input.key = key;

        public static void PressMouse(Vector3 screenPoint)
        {
            Input.mouse = true;
            Input.mousePosition = screenPoint;
        }

        /// <summary>The scene's active objects, the kept ones included, parents before children.</summary>
        public static List<GameObject> Live()
        {
            var list = new List<GameObject>();
            foreach (var r in roots) Visit(r, list);
            return list;
        }

        static void Visit(Transform t, List<GameObject> list)
        {
            if (!t.gameObject.activeSelf) return;
            list.Add(t.gameObject);
            foreach (var c in t.children) Visit(c, list);
        }

        public static void Frame()
        {
            StartAll();
            foreach (var b in Behaviours(Live()))
                if (b && b.started && b.gameObject.activeInHierarchy) Call(b, "Update");
            StartAll();
            float delta = step * Time.timeScale;
            now += delta;
            foreach (var r in routines.ToList())
                if (!r.owner || (r.www != null ? r.www.Wait(step) : now >= r.until - 1e-6) && !Step(r))
                    routines.Remove(r);
            LeanTween.Update(delta);
            foreach (var d in doomed.Where(d => now >= d.at - 1e-6).ToList())
            {
                doomed.Remove(d);
                if (d.go) Kill(d.go);
            }
            Input.key = null;
            Input.mouse = false;
            if (pending is int index) Open(index);
        }

        static void Open(int index)
        {
            pending = null;
            foreach (var t in roots.Where(t => !t.gameObject.kept).ToList()) Kill(t.gameObject);
            Application.loadedLevel = index;
            Application.loadedLevelName = scenes[index].name;
            loading = true;
            scenes[index].build();
            loading = false;
            foreach (var t in roots.ToList()) Wake(t.gameObject);
        }

        static IEnumerable<MonoBehaviour> Behaviours(List<GameObject> objects) =>
            objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static void StartAll()
        {
            foreach (var b in Behaviours(Live()))
                if (b && !b.started && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Call(b, "Start");
                }
        }

        /// <summary>Runs Awake once for each behaviour of a live, active object and its children.</summary>
        internal static void Wake(GameObject go)
        {
            var root = go.transform;
            while (root.parent != null) root = root.parent;
            if (loading || !go.activeInHierarchy || !roots.Contains(root)) return;
            var list = new List<GameObject>();
            Visit(go.transform, list);
            foreach (var b in Behaviours(list))
                if (!b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
        }

        static void Call(MonoBehaviour b, string name) =>
            b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                ?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);

        internal static void Run(MonoBehaviour owner, IEnumerator it)
        {
            var r = new Routine { owner = owner, it = it };
            if (Step(r)) routines.Add(r);
        }

        /// <summary>Runs a coroutine to its next yield; false when it has ended.</summary>
        static bool Step(Routine r)
        {
            if (!r.it.MoveNext()) return false;
            r.www = r.it.Current as WWW;
            r.until = now + (r.it.Current is WaitForSeconds w ? w.seconds : 0);
            return true;
        }

        internal static void Doom(GameObject go, float delay) => doomed.Add((go, now + delay));

        internal static void Kill(GameObject go)
        {
            (go.transform.parent?.children ?? roots).Remove(go.transform);
            void Mark(Transform t)
            {
                t.gameObject.destroyed = true;
                foreach (var c in t.gameObject.components) c.destroyed = true;
                foreach (var k in t.children) Mark(k);
            }
            Mark(go.transform);
        }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>False for null and for destroyed objects, as in Unity.</summary>
        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        public static GameObject Instantiate(GameObject original) =>
            Instantiate(original, original.transform.position, Quaternion.identity);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var go = Copy(original, null);
            go.name += "(Clone)";
            go.transform.position = position;
            Host.Wake(go);
            return go;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            var go = new GameObject(original.name) { tag = original.tag, active = original.active };
            if (parent != null) go.transform.parent = parent;
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localScale = original.transform.localScale;
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                // This is a shallow copy: arrays and references to objects inside the prefab stay
                // shared with the original. Unity's Instantiate gives the clone its own serialized
                // arrays and repoints internal references at the clone.
                var k = (Component)c.MemberwiseClone();
                k.gameObject = go;
                if (k is MonoBehaviour b) b.awoken = b.started = false;
                go.components.Add(k);
            }
            foreach (var child in original.transform.children) Copy(child.gameObject, go.transform);
            return go;
        }

        /// <summary>Destroys the object and its children after delay seconds of game time, at the end of a frame.</summary>
        public static void Destroy(GameObject obj, float delay = 0) => Host.Doom(obj, delay);

        public static void DontDestroyOnLoad(GameObject target) => target.kept = true;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.roots.Add(transform);
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only Awake runs here, through Wake; Unity also calls OnEnable and OnDisable when an
        /// object's active state changes.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            Host.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            Host.Wake(this);
            return c;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() where T : class =>
            GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        /// <summary>
        /// A tag that no live object carries gives null here, an undefined tag included, whereas
        /// Unity throws for an undefined tag.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Host.Live().FirstOrDefault(g => g.tag == tag);

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            // Only public methods are found, and every component is tried; Unity's SendMessage
            // calls non-public methods too, and only on MonoBehaviours.
            foreach (var c in components.ToList()) c.GetType().GetMethod(methodName)?.Invoke(c, new[] { value });
        }
    }

    public enum SendMessageOptions { DontRequireReceiver }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        /// <summary>
        /// Writes to standard output, whereas Unity sends the message to its log as Debug.Log does.
        /// </summary>
        public static void print(object message) => Console.WriteLine(message);

        /// <summary>Runs the routine to its first yield now, then on from each WaitForSeconds (game time) or WWW (when done).</summary>
        public void StartCoroutine(IEnumerator routine) => Host.Run(this, routine);
    }

    /// <summary>Position and scale only; setting the parent keeps the local values.</summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => parentTransform;
            // Unity's parent setter keeps the world position and changes the local values; here
            // only the parent and the child lists change.
            set
            {
                (parentTransform?.children ?? Host.roots).Remove(this);
                parentTransform = value;
                (value?.children ?? Host.roots).Add(this);
            }
        }

        internal Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);
            set
            {
                if (parent == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 d = value - parent.position, s = parent.lossyScale;
                localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public Transform FindChild(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    /// <summary>Rotations are ignored here: nothing is drawn.</summary>
    public struct Quaternion
    {
        public static Quaternion identity => default;

        public static Quaternion Euler(Vector3 euler) => default;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1, 1, 1);
        public static Color black => new Color(0, 0, 0);
        public static Color gray => new Color(0.5f, 0.5f, 0.5f);
    }

    public static class Mathf
    {
        public static int Abs(int value) => Math.Abs(value);

        public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);

        /// <summary>From min up to, not including, max.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        /// <summary>Scales game time (waits, tweens, delayed destroys), not frames.</summary>
        public static float timeScale = 1;
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        /// <summary>
        /// Always LinuxPlayer here; Unity reports the platform the game actually runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }

        /// <summary>The scene swaps at the end of this frame, or of the next one when asked between frames.</summary>
        public static void LoadLevel(int index) => Host.pending = index;

        public static void LoadLevel(string name) => LoadLevel(Array.FindIndex(Host.scenes, s => s.name == name));
    }

    public enum KeyCode { Escape }

    /// <summary>What the host pressed for this one frame.</summary>
    public static class Input
    {
        internal static KeyCode? key;
        internal static bool mouse;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(KeyCode k) => key == k;

        public static bool GetMouseButtonDown(int button) => mouse && button == 0;
    }

    /// <summary>Saved data, kept in memory.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0) => prefs.TryGetValue(key, out var v) && v is float f ? f : defaultValue;

        public static void SetInt(string key, int value) => prefs[key] = value;

        public static void SetFloat(string key, float value) => prefs[key] = value;

        public static bool HasKey(string key) => prefs.ContainsKey(key);

        public static void DeleteAll() => prefs.Clear();
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Gives the machine name here; Unity gives an identifier derived from the device.
        /// </summary>
        public static string deviceUniqueIdentifier => Environment.MachineName;
    }

    public class Material : Object { }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    /// <summary>Plays nothing.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public bool playOnAwake = true;

        public void Play() { }

        public void PlayOneShot(AudioClip clip) { }
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    /// <summary>A box centred on its object, size scaled by the object's world scale.</summary>
    public class BoxCollider : Component
    {
        public Vector3 size = Vector3.one;
    }

    /// <summary>An orthographic camera looking along +z onto a 600×1000 pixel screen.</summary>
    public class Camera : Component
    {
        const float width = 600, height = 1000;
        public float aspect = width / height;
        const float orthographicSize = 5;

        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position + new Vector3(
            (position.x / width * 2 - 1) * orthographicSize * aspect, (position.y / height * 2 - 1) * orthographicSize));

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var d = position - transform.position;
            return new Vector3((d.x / (orthographicSize * aspect) + 1) / 2 * width, (d.y / orthographicSize + 1) / 2 * height, d.z);
        }
    }

    public struct Ray
    {
        public Vector3 origin;

        public Ray(Vector3 origin) => this.origin = origin;
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        /// <summary>Hits the nearest active box collider under the ray's origin.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            float nearest = float.MaxValue;
            foreach (var c in Host.Live().SelectMany(g => g.components.OfType<BoxCollider>()))
            {
                Vector3 p = c.transform.position, e = Vector3.Scale(c.transform.lossyScale, c.size) * 0.5f;
                // Unlike Unity's Raycast, the ray has no direction or length. Only x and y are
                // tested against each box, rotations are ignored, and nearest means smallest z
                // because the camera looks along +z.
                if (Math.Abs(ray.origin.x - p.x) <= e.x && Math.Abs(ray.origin.y - p.y) <= e.y && p.z < nearest)
                {
                    nearest = p.z;
                    hit.transform = c.transform;
                }
            }
            return hit.transform != null;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>A real HTTP GET through HttpClient, which honours the http_proxy setting; done when it succeeds or fails.</summary>
    public class WWW
    {
        readonly Task task;

        public WWW(string url) => task = Get(url);

        static async Task Get(string url)
        {
            try
            {
                using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
                (await client.GetAsync(url)).Dispose();
            }
            catch (Exception) { }
        }

        /// <summary>Gives the request up to one frame's time; true when it is done.</summary>
        internal bool Wait(float seconds) => task.Wait(TimeSpan.FromSeconds(seconds));
    }

    /// <summary>There is no Android runtime here; the game calls these only on Android.</summary>
    public class AndroidJavaObject
    {
        public AndroidJavaObject() => throw new NotSupportedException("no Android runtime");

        public void Call(string methodName, params object[] args) { }

        public T Call<T>(string methodName, params object[] args) => default;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }

        public T GetStatic<T>(string fieldName) => default;
    }
}
