// Stand-in for the Unity engine (UnityEngine): not Unity, only the members that the game's
// scripts, the example and the tests call, and a small player loop (Engine) in Unity's place.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Copy((GameObject)original, null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.SetParent(parent);
            copy.transform.position = original.transform.position;
            foreach (Component component in original.components.Skip(1))
            {
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.started = false;
                }
                copy.components.Add(clone);
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform);
            }
            return copy;
        }

        /// <summary>
        /// Removes the object and its children at once and leaves the reference usable; Unity
        /// destroys at the end of the frame and makes a destroyed object compare equal to null.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject gameObject = (GameObject)obj;
            foreach (Transform child in gameObject.transform.children.ToArray())
            {
                Destroy(child.gameObject);
            }
            gameObject.transform.SetParent(null);
            Engine.Objects.Remove(gameObject);
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Transform transform => (Transform)components[0];

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        /// <summary>
        /// Only flips the flag; Unity also calls OnEnable or OnDisable here, as it does for
        /// Behaviour.enabled, which is a plain field in this stub.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(g => g.name == name);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(g => g.tag == tag).ToArray();

        internal IEnumerable<GameObject> Tree() =>
            transform.children.Where(c => c.gameObject.activeSelf).SelectMany(c => c.gameObject.Tree()).Prepend(this);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.Tree().SelectMany(g => g.components.OfType<T>()).ToArray();

        public void SendMessage(string methodName)
        {
            foreach (MonoBehaviour behaviour in gameObject.GetComponents<MonoBehaviour>())
            {
                behaviour.Call(methodName);
            }
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        /// <summary>
        /// A plain field: moving a parent leaves its children in place, while in Unity children
        /// follow their parent.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation;
        public Transform parent { get; private set; }
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>
        /// Runs the first step now and each later step once per frame, whatever was yielded; Unity
        /// honours waits such as WaitForSeconds.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                Engine.routines.Add(routine);
            }
        }

        public void Invoke(string methodName, float time) => Engine.invokes.Add((Time.time + time, this, methodName));

        internal void Call(string methodName) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    }

    public class Camera : Behaviour { }
    public struct RaycastHit { }
    public class HideInInspector : Attribute { }
    public struct Quaternion { }
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public enum AudioRolloffMode { Logarithmic, Linear }
    public enum RuntimePlatform { LinuxPlayer, Android }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public override string ToString() => $"({x}, {y}, {z})";
    }

    public struct Color
    {
        public float r, g, b, a;
        public static Color red => new Color(1, 0, 0);

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color Lerp(Color a, Color b, float t) =>
            new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);

        public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
    }

    public class Material
    {
        public Color color = new Color(1, 1, 1);
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public AudioRolloffMode rolloffMode;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, even for a clip that does not loop; Unity clears it
        /// when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }

    public static class Mathf
    {
        public static float PingPong(float t, float length)
        {
            t %= 2 * length;
            return t > length ? 2 * length - t : t;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Each frame is exactly 0.02 s, so time counts frames; in Unity it follows the real frame
        /// length.
        /// </summary>
        public static float time => Engine.frame * Engine.FrameTime;
        public static float timeSinceLevelLoad => (Engine.frame - Engine.levelFrame) * Engine.FrameTime;
    }

    public static class Application
    {
        public static int loadedLevel;
        /// <summary>
        /// A writable field read once from UNITY_PLATFORM; in Unity platform is read-only.
        /// </summary>
        public static RuntimePlatform platform = Environment.GetEnvironmentVariable("UNITY_PLATFORM") == "Android" ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
        public static void LoadLevel(int index) => Engine.pending = index;
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);

        public static void Quit()
        {
            PlayerPrefs.Save();
            Engine.Stopped = true;
        }
    }

    public static class PlayerPrefs
    {
        const string File_name = "PlayerPrefs.txt";
        static Dictionary<string, int> prefs;

        static Dictionary<string, int> Prefs => prefs ??= File.Exists(File_name)
            ? File.ReadAllLines(File_name).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => Prefs[key] = value;
        public static void Save() => File.WriteAllLines(File_name, Prefs.Select(p => p.Key + "=" + p.Value));
        public static void DeleteAll() => prefs = new Dictionary<string, int>();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawLine(Vector3 from, Vector3 to) => Console.WriteLine($"line {from} {to} {color}");
    }

    // The player loop, in Unity's place: the host registers its scene builder, then runs frames.
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        public static Action<int> Builder;
        public static List<GameObject> Objects = new List<GameObject>();
        public static bool Stopped;
        internal static int pending = -1, frame, levelFrame;
        internal static List<(float time, MonoBehaviour target, string method)> invokes = new List<(float, MonoBehaviour, string)>();
        internal static List<IEnumerator> routines = new List<IEnumerator>();

        public static IEnumerable<GameObject> Active() => Objects.Where(g => g.activeInHierarchy);

        public static void Frame()
        {
            if (pending >= 0)
            {
                Objects.Clear();
                invokes.Clear();
                routines.Clear();
                Application.loadedLevel = pending;
                pending = -1;
                levelFrame = frame;
                Builder(Application.loadedLevel);
            }
            for (int i = 0; i < Objects.Count; i++)
            {
                foreach (MonoBehaviour behaviour in Objects[i].GetComponents<MonoBehaviour>())
                {
                    if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                    {
                        // OnEnable and Start run together just before the first Update, and Awake
                        // never runs; Unity calls Awake and OnEnable on load and OnEnable again on
                        // each re-enable.
                        if (!behaviour.started)
                        {
                            behaviour.started = true;
                            behaviour.Call("OnEnable");
                            behaviour.Call("Start");
                        }
                        behaviour.Call("Update");
                    }
                }
            }
            foreach (var invoke in invokes.FindAll(c => c.time <= Time.time))
            {
                invokes.Remove(invoke);
                invoke.target.Call(invoke.method);
            }
            routines.RemoveAll(r => !r.MoveNext());
            frame++;
        }

        public static void DrawGizmos()
        {
            foreach (MonoBehaviour behaviour in Objects.SelectMany(g => g.GetComponents<MonoBehaviour>()))
            {
                behaviour.Call("OnDrawGizmos");
            }
        }
    }
}
