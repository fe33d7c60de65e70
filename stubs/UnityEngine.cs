// Stand-in for the Unity engine (UnityEngine): objects, components, transforms and behaviours,
// with only the members that src/ and example/ call. Engine.cs runs them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Engine.Clone(original, position, rotation);
        }

        /// <summary>Deferred to the end of the frame, as Unity does.</summary>
        public static void Destroy(Object obj)
        {
            Engine.destroyed.Add(obj);
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool active = true;
        internal bool inScene;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.Register(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy)
            {
                Engine.Activate(this, value);
            }
        }

        public T GetComponent<T>() where T : class
        {
            foreach (var c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return null;
        }

        public Component[] GetComponents() => components.ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            // Only adds the component: no Awake or OnEnable is sent here, whereas Unity sends them
            // at once to a new MonoBehaviour on an active object.
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        /// <summary>The first active object of the loaded scene with this tag, or null.</summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            return Engine.objects.Find(g => g.tag == tag && g.activeInHierarchy);
        }

        /// <summary>The first active object of the loaded scene with this name, or null.</summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.Find(g => g.name == name && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        /// <summary>The copy that Instantiate makes: state that must not be shared is renewed.</summary>
        internal virtual Component CloneFor(GameObject owner)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }
    }

    /// <summary>
    /// Keeps the world position; children move with their parent. Rotation and scale are kept but
    /// do not turn or scale the children.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        Vector3 world;
        Transform up;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            get => world;
            set => Move(value - world);
        }

        void Move(Vector3 delta)
        {
            world += delta;
            foreach (var child in children)
            {
                child.Move(delta);
            }
        }

        public Transform parent
        {
            get => up;
            set
            {
                up?.children.Remove(this);
                up = value;
                value?.children.Add(this);
            }
        }

        public void Translate(Vector3 translation) => position += translation;

        /// <summary>
        /// Angles just add up and are not wrapped into 0..360 as Unity's eulerAngles are, nor
        /// composed as rotations.
        /// </summary>
        public void Rotate(float x, float y, float z) => rotation.eulerAngles += new Vector3(x, y, z);

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get => on;
            set
            {
                if (on != value)
                {
                    on = value;
                    if (gameObject.activeInHierarchy)
                    {
                        Engine.Send(this, value ? "OnEnable" : "OnDisable");
                    }
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal List<Engine.Routine> routines = new List<Engine.Routine>();

        public void StartCoroutine(string methodName) => Engine.StartCoroutine(this, methodName);

        internal override Component CloneFor(GameObject owner)
        {
            var c = (MonoBehaviour)base.CloneFor(owner);
            c.started = false;
            c.routines = new List<Engine.Routine>();
            return c;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    /// <summary>Keeps its parameters: bools, floats and triggers.</summary>
    public class Animator : Behaviour
    {
        public Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        /// <summary>
        /// A trigger stays true until ResetTrigger; in Unity a transition that uses it also clears
        /// it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
        public void ResetTrigger(string name) => parameters[name] = false;

        internal override Component CloneFor(GameObject owner)
        {
            var c = (Animator)base.CloneFor(owner);
            c.parameters = new Dictionary<string, object>(parameters);
            return c;
        }
    }

    /// <summary>Silent: records what it plays.</summary>
    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        public float volume = 1;
        public int plays;
        public AudioClip lastShot;
        public bool paused;

        public void Play()
        {
            plays++;
            paused = false;
        }

        /// <summary>
        /// The delay is ignored: the play counts at once.
        /// </summary>
        public void PlayDelayed(float delay) => Play();
        public void Pause() => paused = true;
        public void UnPause() => paused = false;

        /// <summary>
        /// volumeScale is ignored; the clip is only recorded.
        /// </summary>
        public void PlayOneShot(AudioClip shot, float volumeScale)
        {
            plays++;
            lastShot = shot;
        }
    }

    /// <summary>Orthographic.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float height = 2 * orthographicSize;
            float width = height * Screen.width / Screen.height;
            Vector3 at = transform.position;
            return new Vector3(at.x + (position.x - 0.5f) * width, at.y + (position.y - 0.5f) * height, at.z + position.z);
        }
    }

    public static class Time
    {
        public static float deltaTime => Engine.step;
        public static float time => Engine.frame * Engine.step;
    }

    public enum TouchPhase
    {
        Began,
        Ended
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>Set by the host for one frame.</summary>
    public static class Input
    {
        public static readonly HashSet<string> held = new HashSet<string>();
        public static Touch[] touches = new Touch[0];
        public static int touchCount => touches.Length;
        public static bool GetButtonDown(string buttonName) => held.Contains(buttonName);
        public static bool GetKeyDown(string name) => held.Contains(name);
    }

    /// <summary>A dictionary of ints and strings; the host loads it from a file and saves it.</summary>
    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, object> prefs = new SortedDictionary<string, object>(StringComparer.Ordinal);

        public static int GetInt(string key) => prefs.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static string GetString(string key) => prefs.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();

        /// <summary>One line a key: the key, i or s, the value, tab-separated.</summary>
        public static IEnumerable<string> Lines()
        {
            foreach (var p in prefs)
            {
                yield return p.Key + "\t" + (p.Value is int ? "i" : "s") + "\t" + p.Value;
            }
        }

        public static void Load(IEnumerable<string> lines)
        {
            foreach (var line in lines)
            {
                var f = line.Split('\t', 3);
                prefs[f[0]] = f[1] == "i" ? int.Parse(f[2]) : f[2];
            }
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);

        /// <summary>0 to 1, both included.</summary>
        public static float value => random.Next(0, (1 << 24) + 1) / (float)(1 << 24);

        /// <summary>min included, max excluded.</summary>
        public static int Range(int min, int max) => min < max ? random.Next(min, max) : min;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum SystemLanguage
    {
        English,
        French
    }

    public static class Application
    {
        /// <summary>
        /// Read from the LANG environment variable, French when it starts with fr and English
        /// otherwise; Unity reads the operating system's language and knows many more.
        /// </summary>
        public static SystemLanguage systemLanguage =>
            (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("fr") ? SystemLanguage.French : SystemLanguage.English;

        public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL " + url);
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1280 by 720, where Unity reports the real screen or window size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public enum TextAnchor
    {
        UpperLeft
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    /// <summary>Keeps the labels drawn in the last frame's OnGUI.</summary>
    public static class GUI
    {
        public static readonly List<string> labels = new List<string>();

        /// <summary>
        /// Position and style are ignored; only the text is recorded.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) => labels.Add(text);
    }
}
