// Stand-in for the Unity engine (UnityEngine.dll): the player loop. Engine is internal; Host is the stand-in-only
// entry (not Unity's API) through which the host program registers scenes and prefabs and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> Invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static int suspended;
        internal static object pendingLevel;

        internal class Invocation { public MonoBehaviour owner; public string method; public float at; public float repeat; }

        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            string key = type.FullName + ":" + name + ":" + argc;
            if (methods.TryGetValue(key, out var found)) return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argc);
                if (found != null) break;
            }
            if (found == null && argc > 0) found = FindMethod(type, name, 0);
            return methods[key] = found;
        }

        /// <summary>Calls a message on one component; false when it has no such method.</summary>
        internal static bool Send(Component c, string name, object[] args)
        {
            var m = FindMethod(c.GetType(), name, args == null ? 0 : args.Length);
            if (m == null) return false;
            try
            {
                var result = m.Invoke(c, m.GetParameters().Length == 0 ? new object[0] : args);
                if (result is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e, null);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
            return true;
        }

        internal static IEnumerable<Transform> Below(Transform t)
        {
            yield return t;
            foreach (var c in t.children.ToArray())
                foreach (var d in Below(c)) yield return d;
        }

        static void Wake(Component c)
        {
            if (c.destroyed || c.awoken) return;
            c.awoken = true;
            if (c is MonoBehaviour) Send(c, "Awake", null);
            if (c is Behaviour b && b.isEnabled && !c.destroyed && c.gameObject.activeInHierarchy) Send(c, "OnEnable", null);
        }

        internal static void ComponentAdded(Component c)
        {
            if (suspended == 0 && c.gameObject.activeInHierarchy) Wake(c);
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            if (suspended > 0) return;
            foreach (var t in Below(go.transform))
            {
                if (t.gameObject != go && !t.gameObject.selfActive) continue;
                if (active && !t.gameObject.activeInHierarchy) continue;
                foreach (var c in t.gameObject.components.ToArray())
                {
                    if (active)
                    {
                        if (!c.awoken) Wake(c);
                        else if (c is Behaviour b && b.isEnabled) Send(c, "OnEnable", null);
                    }
                    else if (c.awoken)
                    {
                        if (c is Behaviour b && b.isEnabled) Send(c, "OnDisable", null);
                        if (c is MonoBehaviour mb) StopCoroutines(mb, x => true);
                    }
                }
            }
        }

        /// <summary>Wakes every active object that was made while messages were held back.</summary>
        internal static void WakeAll()
        {
            foreach (var go in Objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (var c in go.components.ToArray())
                        if (go.activeInHierarchy) Wake(c);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var co = new Coroutine { owner = owner, methodName = name };
            co.stack.Push(routine);
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                co.done = true;
                return co;
            }
            Coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            co.waitFor = null;
            while (co.stack.Count > 0 && !co.done)
            {
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); more = false; co.stack.Clear(); }
                if (!more) { if (co.stack.Count > 0) co.stack.Pop(); continue; }
                var cur = top.Current;
                if (cur is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waitFor = cur;
                if (cur is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
                return;
            }
            co.done = true;
            Coroutines.Remove(co);
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var co in Coroutines.Where(c => c.owner == (object)owner && which(c)).ToArray())
            {
                co.done = true;
                Coroutines.Remove(co);
            }
        }

        static void ResumeCoroutines(Func<object, bool> ready)
        {
            foreach (var co in Coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; Coroutines.Remove(co); continue; }
                if (ready(co.waitFor) && (!(co.waitFor is WaitForSeconds) || Time.now >= co.resumeAt)) Step(co);
            }
        }

        internal static void ScheduleDestroy(Object obj, float at) { destroys.Add(new KeyValuePair<Object, float>(obj, at)); }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) ActivationChanged(go, false);
                foreach (var t in Below(go.transform).Reverse())
                {
                    foreach (var c in t.gameObject.components.ToArray())
                    {
                        if (c.awoken && c is MonoBehaviour) Send(c, "OnDestroy", null);
                        if (c is MonoBehaviour mb) { StopCoroutines(mb, x => true); Invokes.RemoveAll(i => i.owner == (object)mb); }
                        c.destroyed = true;
                    }
                    t.gameObject.destroyed = true;
                    Objects.Remove(t.gameObject);
                }
                if (go.transform.parentTf != null) go.transform.parentTf.children.Remove(go.transform);
            }
            else if (obj is Component c && !(obj is Transform))
            {
                if (c.awoken && c is Behaviour b && b.isEnabled && c.gameObject.activeInHierarchy) Send(c, "OnDisable", null);
                if (c.awoken && c is MonoBehaviour) Send(c, "OnDestroy", null);
                if (c is MonoBehaviour mb) { StopCoroutines(mb, x => true); Invokes.RemoveAll(i => i.owner == (object)mb); }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            return Objects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
        }

        internal static void Broadcast(string message, params object[] args)
        {
            foreach (var mb in Live())
                if (!mb.destroyed && mb.gameObject.activeInHierarchy && mb.isEnabled) Send(mb, message, args);
        }

        /// <summary>Sends a message to every behaviour of the active objects, enabled or not.</summary>
        internal static void SendToAll(string message, object[] args)
        {
            foreach (var mb in Live())
                if (!mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, message, args);
        }

        /// <summary>
        /// Frame sends no OnGUI message and renders nothing, unlike Unity's player loop, which does
        /// both every frame.
        /// </summary>
        internal static void Frame(float dt)
        {
            Time.unscaled += dt;
            Time.unscaledDelta = dt;
            Time.delta = dt * Time.timeScale;
            Time.now += Time.delta;
            Time.frame++;
            foreach (var mb in Live())
                if (!mb.started && !mb.destroyed && mb.isEnabled && mb.gameObject.activeInHierarchy)
                {
                    mb.started = true;
                    Send(mb, "Start", null);
                }
            // Nothing caps the number of fixed steps. A large dt runs every step that fits: dt 1
            // with a fixed step of 0.02 gives 50 FixedUpdate calls in one frame, whereas Unity
            // limits the time caught up per frame with Time.maximumDeltaTime.
            while (Time.timeScale > 0 && Time.fixedNow + Time.fixedDeltaTime <= Time.now)
            {
                Time.fixedNow += Time.fixedDeltaTime;
                Time.inFixed = true;
                Broadcast("FixedUpdate");
                Time.inFixed = false;
                ResumeCoroutines(w => w is WaitForFixedUpdate);
            }
            Broadcast("Update");
            ResumeCoroutines(w => w == null || w is WaitForSeconds || (w is Coroutine c && c.done) || !(w is YieldInstruction));
            foreach (var inv in Invokes.Where(i => i.at <= Time.now).ToArray())
            {
                if (inv.repeat >= 0) inv.at += Math.Max(inv.repeat, 0.0001f); else Invokes.Remove(inv);
                // A method that does not exist is skipped without a message here, whereas Unity
                // logs an error that the invoked method couldn't be called.
                if (!inv.owner.destroyed) Send(inv.owner, inv.method, null);
            }
            Broadcast("LateUpdate");
            ResumeCoroutines(w => w is WaitForEndOfFrame);
            foreach (var d in destroys.Where(d => d.Value <= Time.now).ToArray())
            {
                destroys.Remove(d);
                DestroyNow(d.Key);
            }
            Input.FrameEnded();
            if (pendingLevel != null) { var level = pendingLevel; pendingLevel = null; Application.LoadNow(level); }
        }

        // ---- Instantiate ----

        static readonly HashSet<string> coreFields = new HashSet<string> { "id", "destroyed", "objName", "go", "awoken", "started", "parentTf", "children" };

        internal static Object Clone(Object original, Action<Transform> place)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            suspended++;
            GameObject root;
            try
            {
                root = CloneTree(source.transform, null, map);
                root.name = source.name + "(Clone)";
                foreach (var pair in map.ToArray())
                    if (pair.Key is Component from) CopyFields(from, pair.Value, map, from.GetType());
                place?.Invoke(root.transform);
            }
            finally { suspended--; }
            if (suspended == 0)
                foreach (var t in Below(root.transform))
                    foreach (var c in t.gameObject.components.ToArray())
                        if (c.gameObject.activeInHierarchy) Wake(c);
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CloneTree(Transform from, Transform parent, Dictionary<object, object> map)
        {
            var src = from.gameObject;
            var go = new GameObject(src.name, from is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.tag = src.tag; go.layer = src.layer; go.selfActive = src.selfActive;
            map[src] = go;
            map[from] = go.transform;
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType());
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            if (parent != null) { go.transform.parentTf = parent; parent.children.Add(go.transform); }
            foreach (var child in from.children) CloneTree(child, go.transform, map);
            return go;
        }

        static bool EngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

        /// <summary>
        /// The map keeps one copy per source object, so two fields that shared an object still
        /// share its copy, and a cycle ends at the copy already made. Unity's serializer copies
        /// plain [Serializable] classes by value, so after Unity's Instantiate such shared
        /// references become separate objects.
        /// </summary>
        static void CopyFields(object from, object to, Dictionary<object, object> map, Type type)
        {
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                bool engine = EngineType(t);
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || (engine && t.Namespace == "UnityEngine" && coreFields.Contains(f.Name) && (t == typeof(Object) || t == typeof(Component) || t == typeof(MonoBehaviour) || t == typeof(Transform))))
                        continue;
                    if (!engine && (f.IsInitOnly || !(f.IsPublic || f.GetCustomAttributes(true).Any(a => a.GetType().Name == "SerializeField"))))
                        continue;
                    var value = f.GetValue(from);
                    if (!engine && value is Delegate) continue;
                    f.SetValue(to, CopyValue(value, map));
                }
            }
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType || value is Delegate || value is Type) return value;
            if (map.TryGetValue(value, out var mapped)) return mapped;
            if (value is Object) return value;
            if (value is Array a)
            {
                var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                map[value] = copy;
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
                return copy;
            }
            var type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                map[value] = list;
                foreach (var item in (IList)value) list.Add(CopyValue(item, map));
                return list;
            }
            // A field holding an instance of a class without [Serializable] ends up pointing at
            // the original's instance here. Unity does not serialize such a field, so its clone
            // keeps the value its own initializer gave.
            if (!type.IsSerializable) return value;
            // A Dictionary, or any other [Serializable] type that Unity's serializer skips, is
            // still deep-copied here, so the clone gets the original's entries rather than its own
            // initial value.
            var obj = type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
            map[value] = obj;
            CopyFields(value, obj, map, type);
            return obj;
        }

        internal static void Reset()
        {
            foreach (var go in Objects.Where(g => g.transform.parent == null).ToArray()) DestroyNow(go);
            Objects.Clear(); Coroutines.Clear(); Invokes.Clear(); destroys.Clear();
            pendingLevel = null;
        }
    }

    /// <summary>Stand-in only, not Unity's API: what the host program (the example, the tests) does in Unity's place.</summary>
    public static class Host
    {
        internal static readonly Dictionary<object, Action> Scenes = new Dictionary<object, Action>();
        internal static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();

        /// <summary>Registers the builder of a scene under its build index and its name.</summary>
        public static void RegisterScene(int index, string name, Action build) { Scenes[index] = build; Scenes[name] = build; Application.sceneNames[index] = name; }

        /// <summary>Makes a GameObject a prefab asset: never awake, never found, kept over loads; Resources.Load gives it by path.</summary>
        public static GameObject RegisterPrefab(string path, GameObject prefab)
        {
            MakeAsset(prefab);
            if (path != null) Prefabs[path] = prefab;
            return prefab;
        }

        public static GameObject MakeAsset(GameObject go) { go.isAsset = true; return go; }

        /// <summary>Loads a scene at once (the first scene of the player).</summary>
        public static void LoadScene(object level) { Application.LoadNow(level); }

        /// <summary>Runs one frame of dt unscaled seconds: FixedUpdate steps, Update, coroutines, LateUpdate, destroys.</summary>
        public static void Frame(float dt = 1f / 30f) { Engine.Frame(dt); }

        /// <summary>Runs frames for the given unscaled seconds.</summary>
        public static void Run(float seconds, float dt = 1f / 30f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += dt) Engine.Frame(dt);
        }

        public static void ApplicationPause(bool paused) { Engine.SendToAll("OnApplicationPause", new object[] { paused }); }

        public static void Quit() { Engine.SendToAll("OnApplicationQuit", null); }

        public static void SetScreen(int width, int height) { Screen.w = width; Screen.h = height; }

        /// <summary>Holds back Awake/OnEnable while a scene is put together; End wakes what is active.</summary>
        public static void BeginBuild() { Engine.suspended++; }
        public static void EndBuild() { if (--Engine.suspended == 0) Engine.WakeAll(); }

        /// <summary>Removes every object, coroutine and pending call, and sets the clock back (between tests).</summary>
        public static void Reset()
        {
            Engine.Reset();
            Time.now = Time.fixedNow = Time.unscaled = Time.levelStart = 0; Time.delta = 0; Time.timeScale = 1; Time.frame = 0;
            Input.Clear();
            Physics2D.gravity = new Vector2(0f, -9.81f);
            PlayerPrefs.Reload();
        }
    }
}
