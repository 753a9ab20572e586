// Stand-in for Unity's player loop: scene loading, the frame loop with its messages and
// coroutines, Instantiate and Destroy, and the physics contacts that the host hands in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine { public MonoBehaviour owner; public IEnumerator body; public float resumeAt; public int frame; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Action> contacts = new List<Action>();
        static readonly List<(GameObject, GameObject)> touching = new List<(GameObject, GameObject)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static string pendingScene;
        static int frameCount;
        internal static bool loading;

        // Filled by the host: the scene builders, and the build list for Application.LoadLevel(int).
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static string[] BuildList = new string[0];
        public static string SceneName { get; private set; }
        // Every object of the scene, active or not, in creation order.
        public static IEnumerable<GameObject> SceneObjects { get { return objects.Where(g => !g.destroyed); } }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static void Attach(Component c, GameObject go)
        {
            c.gameObject = go;
            go.components.Add(c);
            if (c is Behaviour b && !go.prefab) behaviours.Add(b);
        }

        // Keeps a built object out of the scene: never updated or found, only instantiated.
        public static GameObject MakePrefab(GameObject go)
        {
            foreach (Transform t in Tree(go.transform))
            {
                t.gameObject.prefab = true;
                objects.Remove(t.gameObject);
                behaviours.RemoveAll(b => b.gameObject == t.gameObject);
            }
            return go;
        }

        static IEnumerable<Transform> Tree(Transform t) { return new[] { t }.Concat(t.children.ToList().SelectMany(Tree)); }

        internal static IEnumerable<T> FindAll<T>()
        {
            var live = objects.Where(g => !g.destroyed && g.activeInHierarchy);
            return typeof(T) == typeof(GameObject) ? live.OfType<T>() : live.SelectMany(g => g.components.Where(c => !c.destroyed)).OfType<T>();
        }

        internal static MethodInfo Method(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name, parameters), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters);
            return methods[(type, name, parameters)] = m;
        }

        // Calls a message on a behaviour; an exception is logged and the frame goes on, as in Unity.
        static void Send(Behaviour b, string message, params object[] args)
        {
            MethodInfo m = Method(b.GetType(), message, args.Length);
            if (m == null) return;
            try { m.Invoke(b, args); }
            catch (TargetInvocationException e) { Report(e.InnerException, b.GetType().Name + "." + message); }
        }

        static void Report(Exception e, string where) { Debug.LogError(e.GetType().Name + " in " + where + ": " + e.Message); }

        internal static void Wake(Behaviour b)
        {
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        static List<Behaviour> BehavioursIn(GameObject go)
        {
            return Tree(go.transform).Where(t => t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.components).OfType<Behaviour>().ToList();
        }

        internal static void ActiveChanged(GameObject go, bool on)
        {
            if (go.prefab || loading) return;
            if (on) BehavioursIn(go).ForEach(Wake);
            else
            {
                go.active = true;
                var list = BehavioursIn(go);
                go.active = false;
                foreach (var b in list.Where(b => b.enabled)) Send(b, "OnDisable");
            }
        }

        internal static T Instantiate<T>(T original, Vector3? position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = Clone(source.transform, null, map);
            copy.name = source.name + "(Clone)";
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation;
            }
            foreach (Component c in map.Values.OfType<Component>()) Remap(c, map);
            if (!loading && copy.activeInHierarchy) BehavioursIn(copy).ForEach(Wake);
            return (T)map[original];
        }

        static GameObject Clone(Transform from, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(from.name) { tag = from.gameObject.tag, layer = from.gameObject.layer, active = from.gameObject.active };
            map[from.gameObject] = go;
            map[from] = go.transform;
            go.transform.SetParent(parent, false);
            go.transform.localPosition = from.localPosition;
            go.transform.localRotation = from.localRotation;
            go.transform.localScale = from.localScale;
            foreach (Component c in from.gameObject.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var copy = (Component)c.Copy();
                copy.Cloned();
                Attach(copy, go);
                map[c] = copy;
            }
            foreach (Transform child in from.children.ToList()) Clone(child, go.transform, map);
            return go;
        }

        // Fields that point into the copied hierarchy point at the copies.
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                    else if (v is Object[] array && array.Any(e => e is Object && map.ContainsKey(e)))
                    {
                        var copy = (Object[])array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy[i] is Object e && map.TryGetValue(e, out Object m)) copy[i] = m;
                        f.SetValue(c, copy);
                    }
                }
        }

        internal static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null)) toDestroy.Add(obj);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body, frame = frameCount };
            if (Step(r)) routines.Add(r);
            return new Coroutine();
        }

        static bool Step(Routine r)
        {
            try
            {
                if (!r.body.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Report(e, r.owner.GetType().Name + " coroutine");
                return false;
            }
            // Any yield value other than WaitForSeconds, a nested coroutine included, waits just
            // one frame; Unity waits for a nested coroutine to finish.
            r.resumeAt = r.body.Current is WaitForSeconds w ? Time.time + w.seconds - 1e-4f : float.MinValue;
            r.frame = frameCount;
            return true;
        }

        public static void Touch(GameObject a, GameObject b)
        {
            contacts.Add(() =>
            {
                Trigger(a, b, "OnTriggerEnter");
                if (!touching.Contains((a, b))) touching.Add((a, b));
            });
        }
        public static void Leave(GameObject a, GameObject b)
        {
            contacts.Add(() =>
            {
                touching.Remove((a, b));
                touching.Remove((b, a));
                Trigger(a, b, "OnTriggerExit");
            });
        }
        /// <summary>
        /// Sends only OnCollisionEnter; no OnCollisionStay or OnCollisionExit follow, unlike Unity.
        /// </summary>
        public static void Hit(GameObject a, GameObject b)
        {
            contacts.Add(() =>
            {
                foreach (var (self, other) in new[] { (a, b), (b, a) })
                    foreach (Behaviour x in self.components.OfType<Behaviour>().ToList())
                        Send(x, "OnCollisionEnter", new Collision(other));
            });
        }

        static void Trigger(GameObject a, GameObject b, string message)
        {
            if (a.destroyed || b.destroyed) return;
            foreach (var (self, other) in new[] { (a, b), (b, a) })
            {
                // An object with no collider gets a BoxCollider so that the message has one to
                // pass; Unity sends trigger messages only between colliders.
                Collider col = other.GetComponent<Collider>() ?? other.AddComponent<BoxCollider>();
                foreach (Behaviour x in self.components.OfType<Behaviour>().ToList()) Send(x, message, col);
            }
        }

        static bool Live(Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        static void Run(Behaviour b, string message)
        {
            if (!Live(b)) return;
            if (!b.started)
            {
                b.started = true;
                Send(b, "Start");
                if (!Live(b)) return;
            }
            Send(b, message);
        }

        /// <summary>
        /// Runs one FixedUpdate and one Update per frame, both seeing a deltaTime of 0.02 ×
        /// timeScale. Unity runs FixedUpdate zero or more times per frame according to real time.
        /// </summary>
        public static void Frame()
        {
            frameCount++;
            Input.BeginFrame();
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            var live = behaviours.Where(Live).ToList();
            if (Time.timeScale > 0) live.ForEach(b => Run(b, "FixedUpdate"));
            var now = contacts.ToList();
            contacts.Clear();
            now.ForEach(c => c());
            touching.RemoveAll(p => p.Item1.destroyed || p.Item2.destroyed);
            touching.ToList().ForEach(p => { if (p.Item1.activeInHierarchy && p.Item2.activeInHierarchy) Trigger(p.Item1, p.Item2, "OnTriggerStay"); });
            live.ForEach(b => Run(b, "Update"));
            foreach (Routine r in routines.ToList())
            {
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (r.frame < frameCount && Time.time >= r.resumeAt && !Step(r)) routines.Remove(r);
            }
            EndOfFrame();
        }

        // Destroys and scene loads take effect here, at the end of a frame or of a host command.
        public static void EndOfFrame()
        {
            while (toDestroy.Count > 0)
            {
                var list = toDestroy.ToList();
                toDestroy.Clear();
                foreach (Object o in list.Where(o => !o.destroyed))
                {
                    if (o is GameObject go)
                    {
                        if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                        // Destroyed objects and their components are only marked, and no OnDisable
                        // or OnDestroy is sent, unlike Unity.
                        foreach (Transform t in Tree(go.transform).ToList())
                        {
                            t.gameObject.destroyed = true;
                            t.gameObject.components.ForEach(c => c.destroyed = true);
                        }
                    }
                    else if (o is Component c)
                    {
                        c.destroyed = true;
                        c.gameObject.components.Remove(c);
                    }
                    else o.destroyed = true;
                }
                objects.RemoveAll(g => g.destroyed);
                behaviours.RemoveAll(b => b.destroyed);
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        internal static void LoadLevel(string name) { pendingScene = name; }

        public static void LoadScene(string name)
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            behaviours.Clear();
            routines.Clear();
            contacts.Clear();
            touching.Clear();
            toDestroy.Clear();
            SceneName = name;
            loading = true;
            try { Scenes[name](); }
            finally { loading = false; }
            // All Awake calls run before any OnEnable; Unity calls Awake and then OnEnable for
            // each object before moving on to the next.
            var scene = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Behaviour>().ToList();
            foreach (Behaviour b in scene.Where(b => !b.awoken))
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            foreach (Behaviour b in scene.Where(Live)) Send(b, "OnEnable");
            EndOfFrame();
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Always 0.02, however long a frame takes; in Unity this is the measured real time of the
        /// frame.
        /// </summary>
        public static float unscaledDeltaTime { get { return fixedDeltaTime; } }
        /// <summary>
        /// Fixed at 0.02 and read-only; Unity starts at the same value but lets scripts change it.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Application
    {
        public static void LoadLevel(string name) { Engine.LoadLevel(name); }
        public static void LoadLevel(int index) { Engine.LoadLevel(Engine.BuildList[index]); }
        /// <summary>
        /// Only logs the address; Unity opens it in a browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url + " (there is no browser here)"); }
    }
}
