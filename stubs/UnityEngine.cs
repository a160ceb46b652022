// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.EventSystems,
// UnityEngine.SceneManagement). The engine is not rebuilt: this is a plain player loop with the
// members the game's scripts call, and a few levers (Host, Input, Screen, the recorded calls) that
// a host or a test uses in place of the editor, the renderer and the device.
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
        internal bool destroyed;

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        /// <summary>
        /// Only a GameObject can be copied here, and any other Object fails the cast; Unity's
        /// Instantiate also copies a component together with its object.
        /// </summary>
        public static Object Instantiate(Object original) => ((GameObject)original).Clone();

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = (original as GameObject).Clone();
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy as T;
        }

        /// <summary>
        /// A component passed in fails the cast here, whereas Unity keeps that component's object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        public static T[] FindObjectsOfType<T>() where T : Object =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, inScene, active = true;

        public GameObject(string name = "New Game Object") : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            AddComponent<Transform>();
            if (inScene)
                Enter();
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => inScene && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// This matches the exact name only; Unity's Find also takes a path with slashes.
        /// </summary>
        public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (activeInHierarchy && component is MonoBehaviour behaviour)
                behaviour.Activate(true);
            return component;
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy)
                Activate(!was);
        }

        // Awake and OnEnable, or OnDisable, for this object and the children that follow it.
        void Activate(bool on)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
                behaviour.Activate(on);
            foreach (Transform child in transform.children.ToArray().Where(c => c.gameObject.active))
                child.gameObject.Activate(on);
        }

        /// <summary>
        /// A name that no script has is ignored silently; Unity's default logs an error when
        /// nothing receives the message.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
                behaviour.Send(methodName);
        }

        internal GameObject Clone()
        {
            GameObject copy = Copy(null);
            copy.Enter();
            return copy;
        }

        GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name + (parent == null ? "(Clone)" : ""), false) { active = active };
            copy.transform.SetParent(parent);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            // Components are shallow copies, so their fields still point at the original's
            // objects; Unity points references inside the copied hierarchy at the copy.
            copy.components.AddRange(components.Skip(1).Select(c => c.CopyTo(copy)));
            foreach (Transform child in transform.children)
                child.gameObject.Copy(copy.transform);
            return copy;
        }

        // Puts the object and its children in the running scene, as Unity does on creation.
        void Enter()
        {
            foreach (GameObject g in Tree())
            {
                g.inScene = true;
                all.Add(g);
            }
            if (activeInHierarchy)
                Activate(true);
        }

        internal void Destroy()
        {
            if (activeInHierarchy)
                Activate(false);
            foreach (GameObject g in Tree())
            {
                g.destroyed = true;
                g.inScene = false;
                g.components.ForEach(c => c.destroyed = true);
                all.Remove(g);
            }
        }

        IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            if (copy is MonoBehaviour behaviour)
                behaviour.awoken = behaviour.started = false;
            return copy;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Quaternion rotation;

        public Transform parent { get; private set; }
        public int childCount => children.Count;

        public Vector3 position
        {
            // World position only adds the parents' positions and ignores their rotation and
            // scale, which Unity applies.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = world;
        }

        public Transform GetChild(int index) => children[index];
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal bool Live => !destroyed && enabled && gameObject.activeInHierarchy;

        internal void Activate(bool on)
        {
            if (on && !awoken)
            {
                awoken = true;
                Send("Awake");
            }
            if (enabled)
                Send(on ? "OnEnable" : "OnDisable");
        }

        // Scripts' messages are found by name, private ones too, as Unity does.
        internal object Send(string methodName, params object[] args) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Host.Step(new Host.Routine { owner = this, body = routine });
            return new Coroutine();
        }

        public Coroutine StartCoroutine(string methodName, object value) => StartCoroutine((IEnumerator)Send(methodName, value));

        public void Invoke(string methodName, float time) =>
            Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, due = Time.time + time });

        public void CancelInvoke(string methodName) => Host.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
    }

    public class Coroutine { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AsyncOperation
    {
        public bool isDone;
        internal string scene;
    }

    // The player loop's host: one call runs one frame.
    public static class Host
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public Func<bool> ready;
        }

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
        }

        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        public static int frameCount;

        // Scene loads asked for last frame, Start once before the first Update, Update, then due
        // invokes and coroutines.
        public static void Frame(float deltaTime = 0.02f)
        {
            frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (AsyncOperation load in loads.ToArray())
            {
                loads.Remove(load);
                SceneManager.LoadScene(load.scene);
                load.isDone = true;
            }
            MonoBehaviour[] live = Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled).ToArray();
            foreach (MonoBehaviour behaviour in live.Where(b => !b.started && b.Live))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            foreach (MonoBehaviour behaviour in live.Where(b => b.Live))
                behaviour.Send("Update");
            foreach (Invocation invocation in invokes.Where(i => i.due <= Time.time).ToArray())
            {
                invokes.Remove(invocation);
                if (invocation.owner)
                    invocation.owner.Send(invocation.method);
            }
            foreach (Routine routine in routines.ToArray())
            {
                routines.Remove(routine);
                // A routine is dropped once its owner is disabled, not only when its object goes
                // inactive; in Unity, disabling the script leaves its coroutines running.
                if (routine.owner.Live && routine.ready())
                    Step(routine);
                else if (routine.owner.Live)
                    routines.Add(routine);
            }
            Input.touches.Clear();
            Input.keysDown.Clear();
        }

        internal static void Step(Routine routine)
        {
            if (!routine.body.MoveNext())
                return;
            object wait = routine.body.Current;
            int frame = frameCount;
            float due = Time.time + (wait is WaitForSeconds seconds ? seconds.seconds : 0f);
            // Any yield other than WaitForSeconds and AsyncOperation waits one frame, so yielding
            // a started Coroutine does not wait for it to end as it does in Unity.
            routine.ready = wait is AsyncOperation operation ? () => operation.isDone : () => frameCount > frame && Time.time >= due;
            routines.Add(routine);
        }

        // A new run: no objects, no time, nothing asked of the device.
        public static void Reset()
        {
            foreach (GameObject g in GameObject.all.Where(g => g.transform.parent == null).ToArray())
                g.Destroy();
            routines.Clear();
            invokes.Clear();
            loads.Clear();
            frameCount = 0;
            Time.time = 0f;
            SceneManager.active = new Scene { name = "" };
            Application.openedURLs.Clear();
            Application.quitRequested = false;
            Input.touches.Clear();
            Input.keysDown.Clear();
        }
    }

    public static class Time
    {
        public static float deltaTime, time;
    }

    public enum KeyCode { Escape }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position, deltaPosition;
    }

    // The host sets the touches and keys of one frame; they clear when it ends.
    public static class Input
    {
        public static readonly List<Touch> touches = new List<Touch>();
        public static readonly List<KeyCode> keysDown = new List<KeyCode>();

        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1f, 1f);

        /// <summary>
        /// The collider is an axis-aligned box of the given size centred on the position, ignoring
        /// scale, rotation and offset.
        /// </summary>
        public bool OverlapPoint(Vector2 point) =>
            Math.Abs(point.x - transform.position.x) <= size.x / 2 && Math.Abs(point.y - transform.position.y) <= size.y / 2;
    }

    public static class Physics2D
    {
        public static Collider2D OverlapPoint(Vector2 point) =>
            Object.FindObjectsOfType<Collider2D>().FirstOrDefault(c => c.enabled && c.OverlapPoint(point));
    }

    public class Camera : Behaviour
    {
        public float aspect;
        /// <summary>
        /// This returns the first camera found, with no check of the MainCamera tag that Unity
        /// uses.
        /// </summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault();
        /// <summary>
        /// Screen and world coordinates are the same here, while Unity projects through the camera.
        /// Taps must therefore be given in world units, as (0, -3) for an object at (0, -3).
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class Animator : Behaviour
    {
        public readonly List<string> triggers = new List<string>();
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        /// <summary>
        /// Triggers and bools are only recorded; no state machine or animation runs.
        /// </summary>
        public void SetTrigger(string name) => triggers.Add(name);
        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool isPlaying;

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AudioListener : Behaviour { }

    public class Renderer : Behaviour
    {
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class ParticleSystem : Component { }

    public class Texture2D : Object
    {
        public int width, height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        // A 1x1 PNG: the renderer is not rebuilt, so pictures are blank placeholders.
        internal static readonly byte[] blankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4//8/AAX+Av4N70a4AAAAAElFTkSuQmCC");
    }

    public class Sprite : Object
    {
        public Texture2D texture;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
    }

    public struct Rect
    {
        /// <summary>
        /// The values are discarded, unlike Unity's Rect, which keeps them.
        /// </summary>
        public Rect(float x, float y, float width, float height) { }
    }

    // Reads a local path (relative to the program) or file:// URL in place of the network.
    public class WWW
    {
        readonly string path;

        public WWW(string url) => path = Path.Combine(AppContext.BaseDirectory, url.Replace("file://", ""));

        public string text => File.ReadAllText(path);
        public byte[] bytes => File.ReadAllBytes(path);

        // Width and height from the PNG's header.
        public void LoadImageIntoTexture(Texture2D texture)
        {
            byte[] png = bytes;
            texture.width = png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19];
            texture.height = png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23];
        }
    }

    public static class Resources
    {
        // The prefab's art isn't written: a blank placeholder object of that name, outside the scene.
        public static Object Load(string path) => new GameObject(path, false);
    }

    public static class ScreenCapture
    {
        /// <summary>
        /// The file is written at once, whereas Unity captures the screen at the end of the frame.
        /// </summary>
        public static void CaptureScreenshot(string filename) =>
            File.WriteAllBytes(Application.persistentDataPath + filename, Texture2D.blankPng);
    }

    public enum ScreenOrientation { Portrait, Landscape }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080, sleepTimeout;
        public static ScreenOrientation orientation;
    }

    public static class Application
    {
        // Laid out as on an Android device: a device folder holding Android/data/<app>/files.
        public static readonly string persistentDataPath = Directory.CreateDirectory(
            Path.Combine(Path.GetTempPath(), "android-device", "Android", "data", "com.game.app", "files")).FullName;
        public static int targetFrameRate;
        public static readonly List<string> openedURLs = new List<string>();
        public static bool quitRequested;

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
            openedURLs.Add(url);
        }

        /// <summary>
        /// Quit only sets the flag, and frames keep running.
        /// </summary>
        public static void Quit() => quitRequested = true;
    }

    // Saved to a file under persistentDataPath, which the next run reads back.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs;
        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.txt");

        static Dictionary<string, object> Prefs => prefs ??= !File.Exists(FilePath) ? new Dictionary<string, object>()
            : File.ReadAllLines(FilePath).Select(l => l.Split('\t', 3)).ToDictionary(l => l[0], l => l[1] == "i" ? int.Parse(l[2]) : (object)l[2]);

        public static int GetInt(string key) => Prefs.GetValueOrDefault(key) is int number ? number : 0;
        public static string GetString(string key) => Prefs.GetValueOrDefault(key) as string ?? "";
        public static void SetInt(string key, int value) => Prefs[key] = value;
        public static void SetString(string key, string value) => Prefs[key] = value;
        public static bool HasKey(string key) => Prefs.ContainsKey(key);

        /// <summary>
        /// Values live in memory until Save; Unity also writes them when the application quits,
        /// which Quit here does not.
        /// </summary>
        public static void Save() =>
            File.WriteAllLines(FilePath, Prefs.Select(p => p.Key + "\t" + (p.Value is int ? "i" : "s") + "\t" + p.Value));

        public static void DeleteAll()
        {
            Prefs.Clear();
            File.Delete(FilePath);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    }

    public static class Mathf
    {
        public static float Floor(float f) => MathF.Floor(f);
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public struct Quaternion { }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3();
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 toTarget = target - current;
            return toTarget.magnitude <= maxDistanceDelta ? target : current + toTarget * (maxDistanceDelta / toTarget.magnitude);
        }

        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => 0;
        /// <summary>
        /// Coordinates print as plain floats, as (2, 3, 0), while Unity formats two decimals, as
        /// (2.00, 3.00, 0.00).
        /// </summary>
        public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
    }

    // The Android device's stand-in: the activity, its package manager (answering only for the
    // packages installed here) and the gallery plug-in, which records the paths it refreshes.
    public class AndroidJavaObject
    {
        public static readonly HashSet<string> installedPackages = new HashSet<string>();
        public static readonly List<string> galleryRefreshed = new List<string>();

        public AndroidJavaObject(string className) { }

        public T Call<T>(string methodName, params object[] args) =>
            methodName == "getLaunchIntentForPackage" && !installedPackages.Contains((string)args[0]) ? default(T) : (T)(object)new AndroidJavaObject(methodName);

        public void CallStatic(string methodName, params object[] args)
        {
            if (methodName == "GalleryRefresh")
                galleryRefreshed.Add((string)args[1]);
        }

        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject(fieldName);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    // Scenes are not written: a load records the active scene and drops the objects that
    // DontDestroyOnLoad did not keep; the host builds the next scene's objects.
    public static class SceneManager
    {
        internal static Scene active = new Scene { name = "" };

        public static Scene GetActiveScene() => active;
        /// <summary>
        /// A scene loaded by index has an empty name, and one loaded by name has buildIndex -1;
        /// Unity fills in both.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => Load(new Scene { name = "", buildIndex = sceneBuildIndex });
        public static void LoadScene(string sceneName) => Load(new Scene { name = sceneName, buildIndex = -1 });

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation operation = new AsyncOperation { scene = sceneName };
            Host.loads.Add(operation);
            return operation;
        }

        static void Load(Scene scene)
        {
            Debug.Log("Scene loaded: " + scene.name + " " + scene.buildIndex);
            // Objects are destroyed at once, inside the call, whereas Unity's LoadScene finishes
            // in the next frame.
            foreach (GameObject g in GameObject.all.Where(g => g.transform.parent == null && !g.kept).ToArray())
                g.Destroy();
            active = scene;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite, overrideSprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
