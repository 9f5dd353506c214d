// Stand-in for the Unity engine: the player loop that the host drives, one fixed frame a step,
// with scene loading, the script lifecycle, coroutines, Invoke, Destroy and copying for Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        internal class Routine
        {
            public IEnumerator e;
            public string name;
            public double wake;
            public int wakeFrame;
            public bool stopped;
        }

        internal static List<GameObject> all = new List<GameObject>();
        internal static List<(MonoBehaviour mb, string method, double time)> invokes = new List<(MonoBehaviour, string, double)>();
        static List<(Object obj, double time)> destroys = new List<(Object, double)>();
        static bool building;
        internal static double now;
        internal static int frame;
        static string pendingScene;

        /// <summary>The scene builders, by scene name, as the editor's scene files would be.</summary>
        public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        /// <summary>What Resources.Load finds, by path.</summary>
        public static Dictionary<string, Object> Resources = new Dictionary<string, Object>();
        /// <summary>The project's layer names, by name.</summary>
        public static Dictionary<string, int> Layers = new Dictionary<string, int>();
        public static string SceneName { get; private set; }
        public static bool QuitRequested { get; set; }
        public static Action<string> Log = Console.WriteLine;

        public static IEnumerable<GameObject> Objects => all.Where(g => !g.destroyed);

        internal static void Register(GameObject go)
        {
            go.inScene = true;
            all.Add(go);
        }

        /// <summary>Takes an object and its children out of the scene: a prefab, seen only through copies.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (var g in Tree(go)) { g.inScene = false; all.Remove(g); }
            return go;
        }

        internal static IEnumerable<GameObject> Tree(GameObject go)
            => new[] { go }.Concat(go.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));

        static IEnumerable<MonoBehaviour> Scripts(GameObject go) => go.components.OfType<MonoBehaviour>().Where(m => !m.destroyed).ToList();

        // ---------------------------------------------------------------- scenes

        public static void LoadScene(string name)
        {
            if (!Scenes.TryGetValue(name, out var build))
            {
                Log("no scene " + name);
                return;
            }
            foreach (var go in all.Where(g => g.transform.parent is null).ToList()) DestroyNow(go);
            all.Clear();
            invokes.Clear();
            destroys.Clear();
            Physics.Reset();
            SceneName = name;
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (var go in all.ToList()) AwakeTree(go);
        }

        internal static void RequestScene(string name) => pendingScene = name;

        // ---------------------------------------------------------------- lifecycle

        static void AwakeTree(GameObject go)
        {
            if (building || !go.inScene || go.destroyed) return;
            foreach (var g in Tree(go).Where(g => g.activeInHierarchy).ToList())
                foreach (var mb in Scripts(g).Where(m => !m.awoken))
                {
                    mb.awoken = true;
                    Call(mb, "Awake");
                }
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            bool isActive = go.activeInHierarchy;
            if (!go.inScene || was == isActive) return;
            // On activation this only runs Awake for scripts that have not had it. OnEnable is not
            // called here, whereas Unity calls OnEnable on every enabled script each time its
            // object becomes active.
            if (isActive) { AwakeTree(go); return; }
            foreach (var g in Tree(go).ToList())
                foreach (var mb in Scripts(g))
                {
                    mb.routines?.Clear();
                    if (mb.enabled && !building) Call(mb, "OnDisable");
                }
        }

        /// <summary>Runs one frame: Start, Update, coroutines, Invoke, clip events, movement, triggers, Destroy.</summary>
        public static void Step()
        {
            frame++;
            // Each step is exactly one sixtieth of a second times timeScale, whatever real time
            // passes. In Unity, deltaTime follows the real frame time.
            Time.deltaTime = FrameTime * Time.timeScale;
            now += Time.deltaTime;
            Input.NextFrame();
            var scripts = all.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(Scripts).ToList();
            foreach (var mb in scripts.Where(m => m.awoken && !m.started && m.enabled && m.Alive && m.gameObject.activeInHierarchy))
            {
                mb.started = true;
                Call(mb, "Start");
            }
            // Each frame runs only Start and Update. FixedUpdate and LateUpdate are not called in
            // this stub, unlike in Unity.
            foreach (var mb in scripts.Where(m => m.started && m.enabled && m.Alive && m.gameObject.activeInHierarchy).ToList())
                Call(mb, "Update");
            foreach (var mb in scripts.Where(m => m.routines != null && m.routines.Count > 0))
                foreach (var r in mb.routines.ToList())
                    if (!r.stopped && frame >= r.wakeFrame && now + 1e-6 >= r.wake && mb.Alive && mb.gameObject.activeInHierarchy)
                        Resume(mb, r);
            foreach (var inv in invokes.Where(i => now + 1e-6 >= i.time).ToList())
            {
                invokes.Remove(inv);
                if (inv.mb.Alive) Call(inv.mb, inv.method);
            }
            foreach (var a in Live<Animator>()) a.Advance(Time.deltaTime);
            Physics.Step(Time.deltaTime);
            foreach (var d in destroys.Where(d => now + 1e-6 >= d.time).ToList())
            {
                destroys.Remove(d);
                if (d.obj is GameObject g) DestroyNow(g);
                else if (d.obj is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
            }
            if (pendingScene != null)
            {
                var s = pendingScene;
                pendingScene = null;
                LoadScene(s);
            }
        }

        internal static IEnumerable<T> Live<T>() where T : Component
            => all.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<T>())
                  .Where(c => !c.destroyed && (!(c is Behaviour b) || b.enabled)).ToList();

        // ---------------------------------------------------------------- messages

        static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo Method(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            return methods[(type, name, args)] = m;
        }

        /// <summary>What scripts threw; as in Unity, it is logged and the frame goes on.</summary>
        public static List<Exception> Errors = new List<Exception>();
        static HashSet<string> logged = new HashSet<string>();

        internal static bool Run(Func<bool> action)
        {
            try { return action(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException t) e = t.InnerException;
                Errors.Add(e);
                // As the console's collapse: each error is printed once, with where it arose.
                string line = e.GetType().Name + ": " + e.Message + " " + (e.StackTrace ?? "").Split('\n')[0].Trim();
                if (logged.Add(line)) Log(line);
                return false;
            }
        }

        internal static void Invoke(MethodInfo m, object target, object[] args)
        {
            if (m == null) Log("no method to call on " + target);
            else Run(() => { m.Invoke(target, args); return true; });
        }

        internal static void Call(MonoBehaviour mb, string name, params object[] args)
        {
            var m = Method(mb.GetType(), name, args.Length);
            if (m != null) Invoke(m, mb, args);
        }

        internal static void Send(GameObject go, string name, params object[] args)
        {
            foreach (var mb in Scripts(go)) Call(mb, name, args);
        }

        // ---------------------------------------------------------------- coroutines

        internal static void StartRoutine(MonoBehaviour mb, IEnumerator e, string name)
        {
            if (!mb.Alive || !mb.gameObject.activeInHierarchy) return;
            var r = new Routine { e = e, name = name };
            (mb.routines ??= new List<Routine>()).Add(r);
            Resume(mb, r);
        }

        static void Resume(MonoBehaviour mb, Routine r)
        {
            bool more = Run(r.e.MoveNext);
            if (!more || r.stopped) { StopRoutine(mb, r); return; }
            r.wakeFrame = frame + 1;
            // Any yielded value other than WaitForSeconds, including a coroutine or IEnumerator,
            // simply resumes on the next frame. Unity instead waits for a yielded coroutine to
            // finish.
            r.wake = r.e.Current is WaitForSeconds w ? now + w.seconds : 0;
        }

        internal static void StopRoutine(MonoBehaviour mb, Routine r)
        {
            r.stopped = true;
            mb.routines?.Remove(r);
        }

        // ---------------------------------------------------------------- destroy

        internal static void Destroy(Object obj, float t)
        {
            if (!(obj is null)) destroys.Add((obj, now + t));
        }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            bool active = go.activeInHierarchy;
            foreach (var g in Tree(go).ToList())
            {
                foreach (var mb in Scripts(g))
                {
                    // Destruction sends only OnDisable. OnDestroy is not called in this stub,
                    // although Unity calls it.
                    if (active && g.activeInHierarchy && mb.enabled && go.inScene) Call(mb, "OnDisable");
                    mb.routines?.Clear();
                }
                g.destroyed = true;
                foreach (var c in g.components) c.destroyed = true;
                all.Remove(g);
            }
            go.transform.parentField?.children.Remove(go.transform);
        }

        // ---------------------------------------------------------------- instantiate

        internal static Object Clone(Object original, Vector3 position, Quaternion rotation)
        {
            var root = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var tree = Tree(root).ToList();
            foreach (var g in tree)
            {
                var copy = new GameObject { name = g == root ? g.name + "(Clone)" : g.name, tag = g.tag, layer = g.layer, activeField = g.activeField };
                map[g] = copy;
                foreach (var c in g.components) map[c] = c.CopyFields();
            }
            foreach (var g in tree)
            {
                var copy = (GameObject)map[g];
                foreach (var c in g.components)
                {
                    var cc = (Component)map[c];
                    CopyInto(cc, c, map);
                    copy.components.Add(cc);
                }
            }
            var top = (GameObject)map[root];
            top.transform.parentField = null;
            top.transform.position = position;
            top.transform.rotation = rotation;
            foreach (var g in tree) Register((GameObject)map[g]);
            // While a scene builder runs, AwakeTree returns at once, so copies made then get Awake
            // only when LoadScene wakes the whole scene. Unity's Instantiate runs Awake on active
            // copies before returning.
            AwakeTree(top);
            return (Object)map[original];
        }

        static void CopyInto(object copy, object source, Dictionary<object, object> map)
        {
            for (var t = source.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Reference fields are copied whether public or private unless marked
                    // NonSerialized. Unity's Instantiate carries over only serialized fields.
                    if (f.IsNotSerialized)
                        f.SetValue(copy, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                    else if (!f.FieldType.IsPrimitive && !f.FieldType.IsEnum && f.FieldType != typeof(string))
                        f.SetValue(copy, Copy(f.GetValue(source), map));
                }
        }

        // Inside the copied tree references point at the copies; arrays, lists, dictionaries and
        // [Serializable] plain objects are copied; everything else is shared.
        static object Copy(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (map.TryGetValue(v, out var m)) return m;
            var type = v.GetType();
            if (v is Object || type.IsValueType || v is string || v is Delegate) return v;
            if (v is Array a)
            {
                var na = (Array)a.Clone();
                map[v] = na;
                for (int i = 0; i < na.Length; i++) na.SetValue(Copy(a.GetValue(i), map), i);
                return na;
            }
            if (v is IDictionary d)
            {
                var nd = (IDictionary)Activator.CreateInstance(type);
                map[v] = nd;
                foreach (DictionaryEntry e in d) nd[e.Key] = Copy(e.Value, map);
                return nd;
            }
            if (v is IList l && type.IsGenericType)
            {
                var nl = (IList)Activator.CreateInstance(type);
                map[v] = nl;
                foreach (var e in l) nl.Add(Copy(e, map));
                return nl;
            }
            if (type.IsSerializable)
            {
                var nv = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
                map[v] = nv;
                CopyInto(nv, v, map);
                return nv;
            }
            return v;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
