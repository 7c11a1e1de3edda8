// Stand-in for the engine's modules (UnityEngine): physics as spheres, camera, screen, time,
// random, input, application, JSON, audio, animation, textures and the immediate-mode GUI, which
// is kept as a record of what each OnGUI pass drew.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }

    /// <summary>A world sphere: center is local to the object, radius is not scaled.</summary>
    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal int id;
        internal Vector3 worldCenter { get { return transform.TransformPoint(center); } }
    }

    public class Collider2D : Component { }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }

    /// <summary>
    /// Rays and triggers between spheres. As in a project whose queries do not hit triggers,
    /// Raycast passes through trigger colliders and through a sphere that holds its origin.
    /// </summary>
    public static class Physics
    {
        static readonly List<Component> bodies = new List<Component>();
        static readonly HashSet<(int, int)> touching = new HashSet<(int, int)>();
        static int nextId;

        internal static void Clear() { bodies.Clear(); touching.Clear(); }

        internal static void Add(Component c)
        {
            if (c is SphereCollider s) s.id = ++nextId;
            if (c is SphereCollider || c is Rigidbody || c is Rigidbody2D) bodies.Add(c);
        }

        static IEnumerable<SphereCollider> Spheres()
        {
            bodies.RemoveAll(b => b.destroyed);
            return bodies.OfType<SphereCollider>().Where(s => s.gameObject.activeInHierarchy).ToList();
        }

        internal static void Step(float dt)
        {
            foreach (Component b in bodies.ToList())
            {
                if (b.destroyed || !b.gameObject.activeInHierarchy) continue;
                // Bodies only move by their velocity here, with no gravity, drag or collision
                // response, while a Unity Rigidbody or Rigidbody2D falls under gravity by default.
                if (b is Rigidbody r) b.transform.position += r.velocity * dt;
                if (b is Rigidbody2D r2) b.transform.position += (Vector3)r2.velocity * dt;
            }
            var spheres = Spheres().Select(s => (s, c: s.worldCenter)).ToList();
            var now = new HashSet<(int, int)>();
            var entered = new List<(SphereCollider, SphereCollider)>();
            for (int i = 0; i < spheres.Count; i++)
                for (int j = i + 1; j < spheres.Count; j++)
                {
                    var (a, ca) = spheres[i];
                    var (b, cb) = spheres[j];
                    // Unlike Unity, a trigger pair here needs no Rigidbody on either object, and
                    // only OnTriggerEnter is raised, with no Stay or Exit message afterwards.
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger)) continue;
                    float r = a.radius + b.radius;
                    float dx = ca.x - cb.x, dy = ca.y - cb.y, dz = ca.z - cb.z;
                    if (dx * dx + dy * dy + dz * dz >= r * r) continue;
                    var key = a.id < b.id ? (a.id, b.id) : (b.id, a.id);
                    now.Add(key);
                    if (!touching.Contains(key)) entered.Add((a, b));
                }
            touching.Clear();
            touching.UnionWith(now);
            foreach (var (a, b) in entered)
            {
                Tell(a, b);
                Tell(b, a);
            }
        }

        static void Tell(Collider self, Collider other)
        {
            if (self.destroyed || other.destroyed) return;
            foreach (MonoBehaviour m in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (m.awoken && m.gameObject.activeInHierarchy) Engine.Send(m, "OnTriggerEnter", other);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float best = float.MaxValue;
            foreach (SphereCollider s in Spheres())
            {
                if (s.isTrigger) continue;
                Vector3 oc = origin - s.worldCenter;
                float c = Vector3.Dot(oc, oc) - s.radius * s.radius;
                if (c <= 0) continue;
                float b = Vector3.Dot(oc, d), disc = b * b - c;
                if (disc < 0) continue;
                float t = -b - (float)Math.Sqrt(disc);
                if (t < 0 || t > maxDistance || t >= best) continue;
                best = t;
                hitInfo = new RaycastHit { collider = s, point = origin + d * t };
            }
            return hitInfo.collider != null;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        public static Camera main
        {
            get
            {
                return Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
                    .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
            }
        }

        /// <summary>Pinhole projection: pixels with y up from the bottom, z the depth along forward.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float f = Screen.height * 0.5f / (float)Math.Tan(fieldOfView * Math.PI / 360.0);
            return new Vector3(Screen.width * 0.5f + p.x * f / p.z, Screen.height * 0.5f + p.y * f / p.z, p.z);
        }
    }

    /// <summary>As in the engine, a component's constructor and field initializers may not read the screen.</summary>
    public static class Screen
    {
        /// <summary>
        /// These stay fixed at 1920 by 1080 until the host sets them, while Unity reports the real
        /// window or display size.
        /// </summary>
        static int w = 1920, h = 1080;
        public static int width { get { return Read(w, "width"); } set { w = value; } }
        public static int height { get { return Read(h, "height"); } set { h = value; } }

        static int Read(int value, string name)
        {
            if (Engine.constructing) throw new InvalidOperationException("Screen." + name + " may not be read in a component's constructor or field initializer; read it in Awake or Start");
            return value;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public static class Random
    {
        /// <summary>
        /// The generator is seeded with 0, so every run gives the same sequence unless InitState is
        /// called, while Unity seeds from an arbitrary value at startup.
        /// </summary>
        static System.Random rng = new System.Random(0);
        public static void InitState(int seed) { rng = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        /// <summary>
        /// This never returns max, because NextDouble stays below 1, while Unity's float Range can
        /// return max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
    }

    public enum KeyCode
    {
        None, A, F, M, S,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        F1, F2, F3, F4, F5, F12,
        Delete, LeftArrow, RightArrow, UpArrow, DownArrow, Comma, Period, Equals, Minus
    }

    public enum TouchPhase { Began, Moved }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    /// <summary>Keys, axes, buttons and touches, all set by the host through Engine for one frame.</summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<string> buttonsDown = new HashSet<string>();
        internal static readonly List<Touch> touches = new List<Touch>();

        internal static void Clear() { down.Clear(); held.Clear(); axes.Clear(); EndFrame(); }
        internal static void EndFrame() { down.Clear(); buttonsDown.Clear(); touches.Clear(); }

        static KeyCode Code(string name) { return Enum.TryParse(name, true, out KeyCode k) ? k : KeyCode.None; }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        /// <summary>
        /// A name that does not parse as a KeyCode reads here as not pressed, while Unity throws
        /// for an unknown key name.
        /// </summary>
        public static bool GetKeyDown(string name) { return GetKeyDown(Code(name)); }
        public static bool GetKey(KeyCode key) { return held.Contains(key) || down.Contains(key); }
        public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0f; }
        public static bool GetButtonDown(string name) { return buttonsDown.Contains(name); }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
    }

    public enum RuntimePlatform { WindowsEditor, WindowsPlayer, Android, IPhonePlayer }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsEditor;
        public static bool isEditor { get; set; } = true;
        /// <summary>The folder for saved data; the host sets it.</summary>
        public static string persistentDataPath { get; set; } = ".";
    }

    public static class JsonUtility
    {
        /// <summary>
        /// With these options, public properties are serialized too and private [SerializeField]
        /// fields are skipped, unlike Unity's JsonUtility, which serializes only public and
        /// [SerializeField] fields.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
        public static T FromJson<T>(string json)
        {
            try { return JsonSerializer.Deserialize<T>(json, options); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message, e); }
        }
    }

    /// <summary>A named blank.</summary>
    public class Texture : Object
    {
        public Texture(string name) { this.name = name; }
    }

    /// <summary>A named blank.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool isPlaying;
        /// <summary>
        /// This only sets the flag, and nothing here clears it, while Unity plays the clip and
        /// isPlaying turns false when a non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public class Animator : Behaviour
    {
        /// <summary>The state last played.</summary>
        public string state;
        /// <summary>
        /// This only records the name, and no animation state is evaluated.
        /// </summary>
        public void Play(string stateName) { state = stateName; }
    }

    public enum FontStyle { Normal, Bold, BoldAndItalic }
    public enum ScaleMode { StretchToFill }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public bool richText;
        public int fontSize;
        public FontStyle fontStyle;
        public GUIStyleState normal = new GUIStyleState();
        /// <summary>An estimate: half the font size a character, 1.2 font sizes high.</summary>
        public Vector2 CalcSize(GUIContent content) { return new Vector2((content.text ?? "").Length * fontSize * 0.5f, fontSize * 1.2f); }
    }

    public class GUIContent
    {
        public string text;
        public GUIContent(string text) { this.text = text; }
    }

    /// <summary>
    /// Immediate-mode GUI as a record: each call of a pass is kept with its Rect and its text or
    /// texture name. Button is true when the host's click of this frame falls inside it (one
    /// button takes a click); RepeatButton while the host holds the pointer inside it.
    /// </summary>
    public static class GUI
    {
        public sealed class Item
        {
            public string kind;
            public Rect rect;
            public string text;
        }

        internal static List<Item> record = new List<Item>();
        static List<Item> pass = new List<Item>();
        internal static Vector2? click, pointer;

        internal static void Clear() { record = new List<Item>(); pass = new List<Item>(); click = null; pointer = null; }
        internal static void Begin() { pass = new List<Item>(); }
        internal static void End() { record = pass; click = null; }
        internal static Item Find(string name) { return record.LastOrDefault(i => i.text == name && i.kind.EndsWith("Button")); }

        /// <summary>
        /// Calls are recorded whenever they happen, while Unity throws when GUI functions are
        /// called outside OnGUI, and the style argument is never used.
        /// </summary>
        static void Add(string kind, Rect rect, string text) { pass.Add(new Item { kind = kind, rect = rect, text = text }); }

        public static bool Button(Rect position, Texture image, GUIStyle style)
        {
            Add("Button", position, image?.name);
            if (click.HasValue && position.Contains(click.Value)) { click = null; return true; }
            return false;
        }

        public static bool RepeatButton(Rect position, Texture image, GUIStyle style)
        {
            Add("RepeatButton", position, image?.name);
            return pointer.HasValue && position.Contains(pointer.Value);
        }

        public static void Label(Rect position, string text, GUIStyle style) { Add("Label", position, text); }
        public static void Label(Rect position, Texture image, GUIStyle style) { Add("Label", position, image?.name); }
        public static void DrawTexture(Rect position, Texture image) { Add("DrawTexture", position, image?.name); }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { DrawTexture(position, image); }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { DrawTexture(position, image); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName); }
    }
}

// Scripts import these namespaces but use nothing from them.
namespace UnityEngine.UI { internal static class Namespace { } }
namespace UnityEngine.Events { internal static class Namespace { } }
