// Stand-in for the engine's host loop (UnityEngine): a plain, headless player that sends the
// scripts' messages, keeps time, invokes, destroys, copies objects and loads scenes. The host
// (example/ and tests/) drives it through this class: scene builders, prefabs, frames, input and
// clicks on the recorded GUI.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FixedStep = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly Dictionary<GameObject, float> destroys = new Dictionary<GameObject, float>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int building;
        static float fixedTime;
        static string pendingScene;

        /// <summary>Seconds of scaled time since the last Reset.</summary>
        public static float time { get; private set; }
        /// <summary>The scene last loaded.</summary>
        public static string scene { get; private set; }

        /// <summary>Clears the world, time, input and the GUI record; scene builders stay registered.</summary>
        public static void Reset()
        {
            foreach (GameObject o in objects.ToList()) Remove(o);
            objects.Clear(); behaviours.Clear(); invokes.Clear(); destroys.Clear();
            Physics.Clear(); Input.Clear(); GUI.Clear();
            time = 0; fixedTime = 0; pendingScene = null; scene = null;
            Time.deltaTime = 0; Time.timeScale = 1;
            Screen.width = 1920; Screen.height = 1080;
            Application.platform = RuntimePlatform.WindowsEditor; Application.isEditor = true;
            Advertisements.Advertisement.testResult = Advertisements.ShowResult.Finished;
        }

        public static void Register(string sceneName, Action build) { builders[sceneName] = build; }

        /// <summary>Loads a scene now: objects not kept by DontDestroyOnLoad go, the builder runs, then Awake.</summary>
        public static void Load(string sceneName)
        {
            if (!builders.TryGetValue(sceneName, out Action build))
            {
                Console.Error.WriteLine("Engine: no scene named " + sceneName + "; nothing loaded");
                return;
            }
            foreach (GameObject o in objects.Where(o => o.transform.parent == null && !o.keep).ToList()) Remove(o);
            scene = sceneName;
            Build(build);
        }

        /// <summary>Runs code that creates objects as a scene holds them: Awake comes once all exist.</summary>
        public static void Build(Action build)
        {
            building++;
            try { build(); } finally { building--; }
            AwakeAll();
        }

        /// <summary>Keeps an object out of the scene, as a prefab that scripts copy with Instantiate.</summary>
        public static GameObject Prefab(GameObject g) { g.isPrefab = true; return g; }

        /// <summary>
        /// Unlike Unity's player loop, no LateUpdate message is sent, and the fixed steps in one
        /// frame have no cap like Unity's Time.maximumDeltaTime, so a long dt runs every fixed step
        /// it covers.
        /// </summary>
        public static void Frame(float dt = 1f / 60f)
        {
            float step = dt * Time.timeScale;
            time += step;
            Time.deltaTime = step;
            foreach (MonoBehaviour b in Live(false))
                if (!b.started) { b.started = true; Send(b, "Start"); }
            fixedTime += step;
            while (fixedTime >= FixedStep - 1e-5f)
            {
                fixedTime -= FixedStep;
                Time.deltaTime = FixedStep;
                foreach (MonoBehaviour b in Live(true)) Send(b, "FixedUpdate");
                Physics.Step(FixedStep);
            }
            Time.deltaTime = step;
            foreach (MonoBehaviour b in Live(true)) Send(b, "Update");
            foreach (var i in invokes.Where(i => i.due <= time).ToList())
            {
                invokes.Remove(i);
                if (!i.target.destroyed) Send(i.target, i.method);
            }
            GUI.Begin();
            foreach (MonoBehaviour b in Live(true)) Send(b, "OnGUI");
            GUI.End();
            Input.EndFrame();
            foreach (var d in destroys.Where(d => d.Value <= time).ToList()) { destroys.Remove(d.Key); Remove(d.Key); }
            if (pendingScene != null) { string s = pendingScene; pendingScene = null; Load(s); }
        }

        /// <summary>Plays frames for the given seconds.</summary>
        public static void Run(float seconds, float dt = 1f / 60f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += dt) Frame(dt);
        }

        /// <summary>Plays frames until the condition holds, at most maxSeconds; tells whether it held.</summary>
        public static bool Until(Func<bool> condition, float maxSeconds, float dt = 1f / 60f)
        {
            for (float t = 0; t < maxSeconds; t += dt)
            {
                if (condition()) return true;
                Frame(dt);
            }
            return condition();
        }

        // ---- input set by the host for the next frame ----
        public static void Press(KeyCode key) { Input.down.Add(key); }
        public static void Hold(KeyCode key, bool held) { if (held) Input.held.Add(key); else Input.held.Remove(key); }
        public static void Axis(string name, float value) { Input.axes[name] = value; }
        public static void PressButton(string name) { Input.buttonsDown.Add(name); }
        public static void Touch(Touch touch) { Input.touches.Add(touch); }

        /// <summary>Clicks, in the next frame, the centre of the button last drawn with this text or texture.</summary>
        public static bool Click(string name)
        {
            GUI.Item item = GUI.Find(name);
            if (item == null) return false;
            GUI.click = item.rect.center;
            return true;
        }

        /// <summary>Holds the pointer on the button last drawn with this name; null lets go.</summary>
        public static bool HoldPointer(string name)
        {
            GUI.Item item = name == null ? null : GUI.Find(name);
            GUI.pointer = item?.rect.center;
            return name == null || item != null;
        }

        /// <summary>What the last OnGUI pass drew.</summary>
        public static IReadOnlyList<GUI.Item> gui { get { return GUI.record; } }

        // ---- the engine's part ----
        internal static void Register(MonoBehaviour m)
        {
            behaviours.Add(m);
            if (building == 0 && m.gameObject.activeInHierarchy) { m.awoken = true; Send(m, "Awake"); }
        }

        internal static void AwakeTree(GameObject g)
        {
            if (building == 0 && g.activeInHierarchy) AwakeAll();
        }

        static void AwakeAll()
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (!b.awoken && !b.destroyed && b.gameObject.activeInHierarchy) { b.awoken = true; Send(b, "Awake"); }
        }

        static IEnumerable<MonoBehaviour> Live(bool started)
        {
            return behaviours.ToArray().Where(b => b.awoken && (!started || b.started) && !b.destroyed && b.gameObject.activeInHierarchy);
        }

        internal static void Send(MonoBehaviour b, string name, params object[] args)
        {
            if (b.destroyed) return;
            Type type = b.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
                methods[(type, name)] = m;
            }
            m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static void ScheduleInvoke(MonoBehaviour b, string name, float delay) { invokes.Add((b, name, time + delay)); }

        internal static void ScheduleDestroy(GameObject g, float delay)
        {
            float due = time + delay;
            destroys[g] = destroys.TryGetValue(g, out float d) ? Math.Min(d, due) : due;
        }

        internal static void RequestLoad(string sceneName) { pendingScene = sceneName; }

        /// <summary>While a component's constructor and field initializers run, the screen may not be read.</summary>
        internal static bool constructing { get; private set; }

        internal static Component Create(Type type)
        {
            constructing = true;
            try { return (Component)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.CreateInstance | BindingFlags.DoNotWrapExceptions, null, null, null); }
            finally { constructing = false; }
        }

        /// <summary>
        /// Unlike Unity, a destroyed object's scripts get no OnDisable or OnDestroy message.
        /// </summary>
        static void Remove(GameObject g)
        {
            if (g.destroyed) return;
            foreach (Transform child in g.transform.children.ToList()) Remove(child.gameObject);
            g.destroyed = true;
            foreach (Component c in g.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour m) behaviours.Remove(m);
            }
            g.transform.parent?.children.Remove(g.transform);
            objects.Remove(g);
            destroys.Remove(g);
        }

        internal static GameObject Copy(GameObject source, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            building++;
            GameObject copy;
            try
            {
                copy = Clone(source, null, map);
                copy.name = source.name + "(Clone)";
                foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                    CopyFields(pair.Key, pair.Value, map);
            }
            finally { building--; }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            AwakeAll();
            return copy;
        }

        static GameObject Clone(GameObject g, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(g.name) { tag = g.tag };
            if (!g.activeSelf) copy.SetActive(false);
            copy.transform.parent = parent;
            copy.transform.localPosition = g.transform.localPosition;
            copy.transform.localRotation = g.transform.localRotation;
            map[g] = copy;
            map[g.transform] = copy.transform;
            foreach (Component c in g.components.Where(c => !(c is Transform)))
            {
                var c2 = Create(c.GetType());
                c2.gameObject = copy;
                copy.components.Add(c2);
                map[c] = c2;
                if (c2 is MonoBehaviour m) Register(m);
                else Physics.Add(c2);
            }
            foreach (Transform child in g.transform.children.ToList()) Clone(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    object v = f.GetValue(from);
                    if (v is Object o && map.TryGetValue(o, out Object mapped)) v = mapped;
                    // A list or array field is shared by reference with the source, whereas
                    // Unity's Instantiate gives the copy its own serialized contents.
                    f.SetValue(to, v);
                }
        }
    }
}
