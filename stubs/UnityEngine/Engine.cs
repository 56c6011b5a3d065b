// Stand-in for the Unity engine: the player loop (life cycle messages, timers, coroutines,
// physics, destroys), scenes and the serializer's copy behind Instantiate. Not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal class Timer { public MonoBehaviour owner; public string method; public double due; public float repeat; }
        class Routine { public MonoBehaviour owner; public Stack<IEnumerator> stack = new Stack<IEnumerator>(); public Func<bool> wait; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Transform> roots = new List<Transform>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<KeyValuePair<double, Object>> destroys = new List<KeyValuePair<double, Object>>();
        static List<Action> later = new List<Action>();
        static List<Component> pendingAwake;
        internal static int prefabDepth;
        internal static double now;
        internal static bool quit;
        internal static string pendingScene;
        internal static AsyncOperation pendingAsync;
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        internal static void Reset()
        {
            foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
            objects.Clear(); roots.Clear(); behaviours.Clear(); routines.Clear(); destroys.Clear(); later.Clear();
            pendingAwake = null; prefabDepth = 0; now = 0; quit = false; pendingScene = null; pendingAsync = null;
            scenes.Clear(); Resources.Clear(); Physics2D.contacts.Clear(); Input.EndFrame();
        }

        internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(o => !o.destroyed).ToList(); }

        internal static void Register(GameObject go)
        {
            if (!go.inScene) return;
            objects.Add(go);
            roots.Add(go.transform);
            go.wasActive = true;
        }
        internal static void AddRoot(Transform t) { if (t.gameObject.inScene) roots.Add(t); }
        internal static void RemoveRoot(Transform t) { roots.Remove(t); }
        internal static void ReplaceRoot(Transform old, Transform t) { int i = roots.IndexOf(old); if (i >= 0) roots[i] = t; }

        internal static Type Concrete(Type t)
        {
            if (!t.IsAbstract) return t;
            return t.Assembly.GetTypes().First(k => !k.IsAbstract && t.IsAssignableFrom(k));
        }

        // ---- life cycle ----
        internal static void Added(Component c)
        {
            if (!(c is MonoBehaviour b) || !c.gameObject.inScene) return;
            behaviours.Add(b);
            if (pendingAwake != null) pendingAwake.Add(c);
            else if (c.gameObject.activeInHierarchy) Wake(b);
        }

        static void Wake(MonoBehaviour b)
        {
            if (b.destroyed || b.awoken) return;
            b.awoken = true;
            Send(b, "Awake");
            if (b.enabled && b.gameObject.activeInHierarchy && !b.destroyed) Send(b, "OnEnable");
        }

        /// <summary>Runs code that creates objects whose Awake waits until all of them are set up, as a scene load or Instantiate does.</summary>
        internal static void Deferred(Action build)
        {
            var outer = pendingAwake;
            var list = pendingAwake = new List<Component>();
            try { build(); }
            finally { pendingAwake = outer; }
            foreach (Component c in list)
            {
                if (outer != null) outer.Add(c);
                else if (c.gameObject.activeInHierarchy) Wake((MonoBehaviour)c);
            }
        }

        internal static void ActiveChanged(GameObject go)
        {
            if (!go.inScene || go.destroyed) return;
            foreach (GameObject g in Subtree(go))
            {
                bool act = g.activeInHierarchy;
                if (act == g.wasActive) continue;
                g.wasActive = act;
                foreach (Component c in g.components.ToList())
                {
                    if (!(c is MonoBehaviour b) || b.destroyed) continue;
                    if (act)
                    {
                        if (!b.awoken) { if (pendingAwake == null) Wake(b); }
                        else if (b.enabled) Send(b, "OnEnable");
                    }
                    else
                    {
                        if (b.awoken && b.enabled) Send(b, "OnDisable");
                        StopCoroutines(b);
                    }
                }
            }
        }

        internal static List<GameObject> Subtree(GameObject go)
        {
            var list = new List<GameObject> { go };
            foreach (Transform c in go.transform.children.ToList()) list.AddRange(Subtree(c.gameObject));
            return list;
        }

        static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + "." + name;
            if (methodCache.TryGetValue(key, out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(object); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methodCache[key] = m;
        }

        /// <summary>Calls a message by name on any access level; an exception is logged and the loop goes on.</summary>
        internal static void Send(MonoBehaviour b, string name, params object[] args)
        {
            MethodInfo m = FindMethod(b.GetType(), name);
            if (m == null) return;
            object[] call = m.GetParameters().Length == 0 ? new object[0] : new[] { args.Length > 0 ? args[0] : null };
            Guard(() => m.Invoke(b, call));
        }

        internal static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Debug.LogException(e);
            }
        }

        // ---- invoke, coroutines ----
        internal static void AddInvoke(MonoBehaviour b, string method, float time, float repeat)
        {
            b.invokes.Add(new Timer { owner = b, method = method, due = now + time, repeat = repeat });
        }

        internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine)
        {
            if (!b.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
                return null;
            }
            var r = new Routine { owner = b };
            r.stack.Push(routine);
            if (Advance(r)) routines.Add(r);
            return new Coroutine();
        }

        internal static void StopCoroutines(MonoBehaviour b) { routines.RemoveAll(r => r.owner == b); }

        /// <summary>Runs a coroutine to its next wait; false once it has ended.</summary>
        static bool Advance(Routine r)
        {
            while (r.stack.Count > 0)
            {
                IEnumerator top = r.stack.Peek();
                bool more = false;
                Guard(() => more = top.MoveNext());
                if (!more) { r.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator inner) { r.stack.Push(inner); continue; }
                // Unity makes a yielded Coroutine wait until that coroutine ends, and
                // WaitForEndOfFrame wait for the end of the frame. Here only WaitForSeconds,
                // AsyncOperation and a nested IEnumerator get special handling. Any other yield,
                // including the empty Coroutine that StartCoroutine returns, resumes on the next
                // frame.
                if (y is WaitForSeconds w) { double due = now + w.seconds; r.wait = () => now >= due - 1e-6; }
                else if (y is AsyncOperation op) r.wait = () => op.isDone;
                else r.wait = null;
                return true;
            }
            return false;
        }

        internal static void Later(Action a) { later.Add(a); }

        // ---- the frame ----
        internal static void Step()
        {
            // Unity measures each frame's real duration and scales it by Time.timeScale. Here
            // every frame lasts exactly 1/targetFrameRate seconds, or 1/60 when no target is set,
            // so a 30 fps target advances time by about 0.0333 s per Step.
            Time.deltaTime = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
            now += Time.deltaTime;
            Time.time = (float)now;
            Time.frameCount++;

            var actions = later; later = new List<Action>();
            Starts();

            foreach (Action a in actions) Guard(a);
            foreach (MonoBehaviour b in behaviours.ToList())
            {
                foreach (Timer t in b.invokes.ToList())
                    while (!b.destroyed && b.invokes.Contains(t) && t.due <= now + 1e-6)
                    {
                        if (t.repeat > 0) t.due += t.repeat; else b.invokes.Remove(t);
                        Send(b, t.method);
                    }
            }

            foreach (MonoBehaviour b in Live()) if (b.started && Live(b)) Send(b, "Update");

            foreach (Routine r in routines.ToList())
            {
                if (!routines.Contains(r) || (r.wait != null && !r.wait())) continue;
                if (!Advance(r)) routines.Remove(r);
            }

            // Unity steps physics in its fixed update, before Update, at Time.fixedDeltaTime
            // intervals. Here physics runs once per frame, after Update and the coroutines, over
            // the whole frame's deltaTime.
            Physics2D.Simulate(Time.deltaTime);

            foreach (MonoBehaviour b in Live()) if (b.started && Live(b)) Send(b, "LateUpdate");

            Input.EndFrame();
            foreach (var d in destroys.ToList())
                if (d.Key <= now + 1e-6) { destroys.Remove(d); DestroyNow(d.Value); }

            if (pendingAsync != null && pendingAsync.allowSceneActivation)
            {
                AsyncOperation op = pendingAsync; pendingAsync = null;
                LoadNow(op.sceneName); op.isDone = true;
            }
            if (pendingScene != null) { string s = pendingScene; pendingScene = null; LoadNow(s); }
        }

        /// <summary>Start for each live behaviour that has not started, as at the top of a frame.</summary>
        internal static void Starts()
        {
            foreach (MonoBehaviour b in Live()) if (!b.started) { b.started = true; Send(b, "Start"); }
        }

        static bool Live(MonoBehaviour b) { return !b.destroyed && b.enabled && b.awoken && b.gameObject.activeInHierarchy; }
        static List<MonoBehaviour> Live() { return behaviours.Where(Live).ToList(); }

        // ---- destroy ----
        internal static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            destroys.Add(new KeyValuePair<double, Object>(now + t, obj));
        }

        static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            // Unity refuses to destroy a Transform and logs an error. Here a Transform, like any
            // object that is neither a GameObject nor another Component, is only marked destroyed.
            // It gets no callbacks and stays in the hierarchy.
            if (obj is GameObject go)
            {
                List<GameObject> all = Subtree(go);
                foreach (GameObject g in all)
                    foreach (Component c in g.components.ToList()) Gone(c);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                else roots.Remove(go.transform);
                foreach (GameObject g in all) { g.destroyed = true; objects.Remove(g); }
            }
            else if (obj is Component c && !(c is Transform))
            {
                Gone(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void Gone(Component c)
        {
            if (c is MonoBehaviour b && b.awoken)
            {
                if (b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnDisable");
                Send(b, "OnDestroy");
            }
            c.destroyed = true;
            if (c is MonoBehaviour m) { behaviours.Remove(m); StopCoroutines(m); m.invokes.Clear(); }
        }

        // ---- scenes ----
        internal static void LoadScene(string name)
        {
            if (!scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return;
            }
            pendingScene = name;
        }

        internal static void LoadNow(string name)
        {
            foreach (Transform root in roots.ToList())
                if (!root.gameObject.keep) DestroyNow(root.gameObject);
            SceneManagement.SceneManager.active = name;
            Debug.Log("Scene " + name);
            Deferred(scenes[name]);
        }

        // ---- find ----
        internal static IEnumerable<GameObject> FindAll(string path)
        {
            string[] parts = path.Trim('/').Split('/');
            return Walk().Where(g => Matches(g.transform, parts, parts.Length - 1, path.StartsWith("/")));
        }

        static bool Matches(Transform t, string[] parts, int i, bool rooted)
        {
            if (t == null || t.name != parts[i]) return false;
            if (i == 0) return !rooted || t.parent == null;
            return Matches(t.parent, parts, i - 1, rooted);
        }

        /// <summary>Every scene object in hierarchy order.</summary>
        internal static IEnumerable<GameObject> Walk()
        {
            foreach (Transform r in roots.ToList())
                foreach (GameObject g in Subtree(r.gameObject)) yield return g;
        }

        // ---- Instantiate: the serializer's copy ----
        internal static T Instantiate<T>(T original) where T : Object
        {
            GameObject src = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<object, object>();
            GameObject copy = null;
            Deferred(() =>
            {
                copy = CopyTree(src, null, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component c && !(c is Transform))
                        foreach (FieldInfo f in Fields(c.GetType()))
                            f.SetValue(pair.Value, CopyValue(f.GetValue(c), f.FieldType, map));
                copy.name = src.name + "(Clone)";
            });
            return original is GameObject ? (T)(object)copy : (T)map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.CopyFrom(src.transform);
            go.transform.parentRaw = null;
            if (parent != null) { roots.Remove(go.transform); go.transform.parentRaw = parent; parent.children.Add(go.transform); }
            go.SetActive(src.activeSelf);
            go.wasActive = go.activeInHierarchy;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = go;
                go.components.Add(n);
                if (n is Behaviour nb) nb.enabled = ((Behaviour)c).enabled;
                map[c] = n;
                Added(n);
            }
            foreach (Transform child in src.transform.children) CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && Serializable(f.FieldType))
                        yield return f;
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsValueType && t.Namespace == "UnityEngine" || t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);
        }

        static object CopyValue(object v, Type type, Dictionary<object, object> map)
        {
            // A null value stays null, although Unity's serializer gives a null field of a
            // serializable plain class a new default instance in the copy. A non-null value here
            // also keeps its runtime type rather than the field's declared type.
            if (v == null || v is string || type.IsPrimitive || type.IsEnum || v.GetType().IsValueType) return v;
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            if (v is Array a)
            {
                Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), a.GetType().GetElementType(), map), i);
                return n;
            }
            if (v is IList list)
            {
                var n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list) n.Add(CopyValue(e, v.GetType().GetGenericArguments()[0], map));
                return n;
            }
            if (v is Events.UnityEventBase ev) return ev.Copy();
            object copy = v.GetType().GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(v.GetType(), true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(v.GetType());
            foreach (FieldInfo f in Fields(v.GetType())) f.SetValue(copy, CopyValue(f.GetValue(v), f.FieldType, map));
            return copy;
        }
    }

    public sealed class Coroutine { }
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        /// <summary>
        /// Unity's loading progress climbs toward 0.9 while the scene loads. Here it reads 0.9 from
        /// the start until the load finishes, then 1.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0.9f; } }
    }
}
