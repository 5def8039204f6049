// Stand-in for the Unity engine's core (UnityEngine): the scene graph, the frame loop with its
// messages, coroutines and Invoke, input, prefs, resources and scene loading. It runs headless in
// simulated time that its host advances in fixed steps (Engine.Step and Engine.Run).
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
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool anull = a is null || a.destroyed, bnull = b is null || b.destroyed;
            return anull || bnull ? anull && bnull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // Only GameObjects are removed at the end of the frame; a component passed here is
            // queued but never taken off, whereas Unity removes that component.
            if (!(obj is null)) Engine.destroying.Add(obj);
        }
        /// <summary>
        /// Only a GameObject can be cloned here; Unity also accepts a component, clones its object
        /// and returns the copy's matching component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original as GameObject) as T;
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = Engine.Clone(original as GameObject);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy as T;
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Any string is accepted as a tag, while Unity throws on a tag not defined in the project.
        /// </summary>
        public string tag = "Untagged";
        internal bool active = true, inScene = true;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.roots.Add(this);
        }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null ? inScene : transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only a flag changes; Unity also calls OnEnable or OnDisable on the object's scripts.
        /// </summary>
        public void SetActive(bool value) => active = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        /// <summary>
        /// No Awake or OnEnable is called here, unlike Unity, which calls both at once on an active
        /// object; the new script first runs Start in the next frame.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        /// <summary>Runs the routine at once up to its first yield.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var r = new Coroutine { owner = this, routine = routine };
            if (r.Advance()) Engine.routines.Add(r);
            return r;
        }
        public void StopCoroutine(Coroutine routine) => Engine.routines.Remove(routine);
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.now + time));
    }

    public class Transform : Component, IEnumerable
    {
        Vector3 local;
        float angle;
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = Vector3.one;

        public Vector3 localPosition { get => local; set => local = value; }
        public Transform parent { get => parentTransform; set => SetParent(value); }
        public Transform root => parentTransform == null ? this : parentTransform.root;
        public int childCount => children.Count;
        public int GetChildCount() => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Only direct children are matched by name; Unity's Find also takes a path such as "a/b".
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        internal float worldAngle => angle + (parentTransform == null ? 0 : parentTransform.worldAngle);
        internal Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(localScale, parentTransform.lossyScale);
        internal Vector3 ToWorld(Vector3 p)
        {
            Vector3 q = Turn(angle, Vector3.Scale(p, localScale)) + local;
            return parentTransform == null ? q : parentTransform.ToWorld(q);
        }
        Vector3 ToLocal(Vector3 w)
        {
            Vector3 q = Turn(-angle, (parentTransform == null ? w : parentTransform.ToLocal(w)) - local);
            return new Vector3(q.x / localScale.x, q.y / localScale.y, q.z / localScale.z);
        }
        static Vector3 Turn(float degrees, Vector3 v)
        {
            double a = degrees * Math.PI / 180;
            float c = (float)Math.Round(Math.Cos(a), 6), s = (float)Math.Round(Math.Sin(a), 6);
            return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }

        public Vector3 position
        {
            get => parentTransform == null ? local : parentTransform.ToWorld(local);
            set => local = parentTransform == null ? value : parentTransform.ToLocal(value);
        }
        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => angle = value.z - (parentTransform == null ? 0 : parentTransform.worldAngle);
        }
        public Quaternion rotation
        {
            get => new Quaternion { z = worldAngle };
            set => eulerAngles = new Vector3(0, 0, value.z);
        }
        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(float x, float y, float z) => position += Turn(worldAngle, new Vector3(x, y, z));

        /// <summary>Keeps the world position and rotation, as Unity's default does.</summary>
        public void SetParent(Transform p)
        {
            // Only position and rotation are kept; localScale is not adjusted, while Unity also
            // keeps the world scale.
            Vector3 at = position;
            float turn = worldAngle;
            if (parentTransform != null) parentTransform.children.Remove(this);
            else Engine.roots.Remove(gameObject);
            parentTransform = p;
            if (p != null) p.children.Add(this);
            else Engine.roots.Add(gameObject);
            position = at;
            eulerAngles = new Vector3(0, 0, turn);
        }
        internal void Copy(Transform from)
        {
            local = from.local;
            angle = from.angle;
            localScale = from.localScale;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal double until;
        internal int frame;

        /// <summary>Runs to the next yield; false once the routine has ended or failed.</summary>
        internal bool Advance()
        {
            try
            {
                if (!routine.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Engine.Fail(e);
                return false;
            }
            wait = routine.Current;
            frame = Engine.frameCount;
            if (wait is WaitForSeconds w) until = Time.now + w.seconds;
            return true;
        }
    }
    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public class WaitForFixedUpdate : YieldInstruction { }
    public class AsyncOperation : YieldInstruction { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }

    /// <summary>The host's side of the stand-in: it builds scenes and advances time.</summary>
    public static class Engine
    {
        public const float step = 0.02f;
        /// <summary>The scene builders, by build index; SceneManager.LoadScene calls them.</summary>
        public static readonly List<Action> scenes = new List<Action>();
        /// <summary>Exceptions that scripts threw; as in Unity, they are printed and play goes on.</summary>
        public static readonly List<Exception> errors = new List<Exception>();
        public static bool quit;
        public static int frameCount;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroying = new List<Object>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static int? loading;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Empties the scene and starts time, input and prefs afresh.</summary>
        public static void Reset(string prefsFile)
        {
            Unload();
            scenes.Clear();
            errors.Clear();
            Resources.assets.Clear();
            PlayerPrefs.Open(prefsFile);
            Input.Reset();
            Time.now = 0;
            Time.timeScale = 1;
            quit = false;
        }

        /// <summary>Builds the scene of that build index; its scripts start on the next frame.</summary>
        public static void Load(int index)
        {
            Unload();
            scenes[index]();
        }

        /// <summary>Takes the object out of the running scene: a prefab that gets no messages.</summary>
        public static GameObject Prefab(GameObject asset)
        {
            roots.Remove(asset);
            asset.inScene = false;
            return asset;
        }

        public static IEnumerable<GameObject> Objects()
        {
            var stack = new Stack<Transform>(roots.ToList().Select(g => g.transform).Reverse());
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                yield return t.gameObject;
                for (int i = t.childCount - 1; i >= 0; i--) stack.Push(t.GetChild(i));
            }
        }

        public static void Run(float seconds)
        {
            for (int i = 0, n = (int)Math.Round(seconds / step); i < n && !quit; i++) Step();
        }

        /// <summary>One frame: a fixed step with physics while time runs, then Update, due Invokes and
        /// coroutines, LateUpdate, and at the end the frame's Destroy calls and scene load.</summary>
        public static void Step()
        {
            frameCount++;
            Time.deltaTime = step * Time.timeScale;
            if (Time.deltaTime > 0)
            {
                Send("FixedUpdate");
                Physics2D.Simulate(Time.deltaTime);
                Resume(r => r.wait is WaitForFixedUpdate);
            }
            Time.now += Time.deltaTime;
            Send("Update");
            foreach (var i in invokes.Where(i => i.at <= Time.now).ToList())
            {
                invokes.Remove(i);
                if (i.owner != null) Call(i.owner, i.method);
            }
            Resume(r => !(r.wait is WaitForFixedUpdate) && (!(r.wait is WaitForSeconds) || r.until <= Time.now + 1e-6));
            Send("LateUpdate");
            while (destroying.Count > 0)
            {
                var batch = destroying.ToList();
                destroying.Clear();
                foreach (GameObject g in batch.OfType<GameObject>()) Remove(g);
            }
            Input.EndFrame();
            if (loading is int index)
            {
                loading = null;
                Load(index);
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

        static void Send(string message)
        {
            foreach (var b in Behaviours().Where(b => !b.started)) Begin(b);
            foreach (var b in Behaviours())
            {
                if (!b.gameObject.activeInHierarchy || !b.enabled) continue;
                if (!b.started) Begin(b);
                Call(b, message);
            }
        }

        static void Begin(MonoBehaviour b)
        {
            b.started = true;
            Call(b, "Start");
        }

        static void Resume(Func<Coroutine, bool> due)
        {
            foreach (var r in routines.ToList())
            {
                if (r.owner == null || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (r.frame < frameCount && due(r) && !r.Advance()) routines.Remove(r);
            }
        }

        /// <summary>Calls a message on a script, private or not, if it has one.</summary>
        internal static void Call(Component c, string message, params object[] args)
        {
            var key = (c.GetType(), message);
            if (!methods.TryGetValue(key, out MethodInfo m))
                methods[key] = m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try
            {
                m.Invoke(c, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Fail(e.InnerException);
            }
        }

        internal static void Fail(Exception e)
        {
            errors.Add(e);
            Console.Error.WriteLine(e);
        }

        internal static GameObject Clone(GameObject original)
        {
            GameObject copy = CloneTree(original, null);
            copy.name = original.name + "(Clone)";
            return copy;
        }

        static GameObject CloneTree(GameObject from, Transform parent)
        {
            var to = new GameObject(from.name) { tag = from.tag, active = from.active };
            if (parent != null) to.transform.SetParent(parent);
            to.transform.Copy(from.transform);
            foreach (Component c in from.components.Where(c => !(c is Transform)))
            {
                Component copy = c.Copy();
                copy.gameObject = to;
                if (copy is MonoBehaviour b) b.started = false;
                to.components.Add(copy);
            }
            foreach (Transform child in from.transform) CloneTree(child.gameObject, to.transform);
            return to;
        }

        /// <summary>Destroys the object and its children, calling OnDestroy on started scripts.</summary>
        static void Remove(GameObject g)
        {
            if (g.destroyed) return;
            foreach (Transform child in g.transform) Remove(child.gameObject);
            foreach (var b in g.components.OfType<MonoBehaviour>().Where(b => b.started)) Call(b, "OnDestroy");
            g.destroyed = true;
            g.components.ForEach(c => c.destroyed = true);
            if (g.transform.parent != null) g.transform.SetParent(null);
            roots.Remove(g);
        }

        static void Unload()
        {
            foreach (GameObject g in roots.ToList()) Remove(g);
            roots.Clear();
            destroying.Clear();
            routines.Clear();
            invokes.Clear();
            Physics2D.Clear();
            loading = null;
        }
    }

    public static class Time
    {
        internal static double now;
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    /// <summary>
    /// Only these five keys exist, so any other key name fails to parse.
    /// </summary>
    public enum KeyCode { Escape, UpArrow, DownArrow, RightArrow, LeftArrow }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        /// <summary>The host holds a key down.</summary>
        public static void Press(KeyCode key)
        {
            if (held.Add(key)) down.Add(key);
        }
        /// <summary>The host lets a key go.</summary>
        public static void Release(KeyCode key)
        {
            if (held.Remove(key)) up.Add(key);
        }
        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }
        internal static void Reset()
        {
            held.Clear();
            EndFrame();
        }
    }

    /// <summary>Kept in a file that Save writes and a new run reads.</summary>
    public static class PlayerPrefs
    {
        static string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "tankgame", "prefs");
        static Dictionary<string, int> values;
        static Dictionary<string, int> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        internal static void Open(string path)
        {
            file = path ?? file;
            values = null;
        }
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        /// <summary>
        /// Only this call writes the file; Unity also writes prefs when the application quits.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public class TextAsset : Object
    {
        public string text;
        public override string ToString() => text;
    }

    /// <summary>Text files from the Resources folder beside the game's assembly, and the prefabs
    /// that the host adds.</summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        public static void Add(string path, Object asset) => assets[path] = asset;
        public static Object Load(string path, Type systemTypeInstance) => Load(path);
        public static Object Load(string path)
        {
            if (assets.TryGetValue(path, out Object asset)) return asset;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
        /// <summary>
        /// The address is printed; unlike Unity, nothing is opened.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("open URL " + url);
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);
        /// <summary>The upper bound is left out.</summary>
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Destroys the scene at the end of the frame and builds it again.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.loading = sceneBuildIndex;
    }
}
