// Stand-in for the Unity engine's player loop: scene loading, the lifecycle messages, frames and
// end-of-frame work. The host program drives it; the game's scripts never call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool loading;
        static int? pendingScene;
        internal static int activeScene;

        /// <summary>Where log lines go (the host prints them).</summary>
        public static Action<string> LogSink = Console.WriteLine;
        /// <summary>Builds scene n's objects; set by the host's scene table.</summary>
        public static Action<int> SceneBuilder = n => { };
        /// <summary>The folder that plays the part of Unity's Assets folder (src/).</summary>
        public static string AssetsPath = FindAssets();

        public static void Log(string line) { LogSink(line); }

        static string FindAssets()
        {
            for (var dir = new System.IO.DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            {
                var src = System.IO.Path.Combine(dir.FullName, "src");
                if (System.IO.File.Exists(System.IO.Path.Combine(src, "Game.csproj"))) return src;
            }
            return System.IO.Path.Combine(Environment.CurrentDirectory, "src");
        }

        /// <summary>Clears every scene object and engine state, for a fresh start of the game.</summary>
        public static void Reset()
        {
            roots.Clear();
            destroyQueue.Clear();
            pendingScene = null;
            activeScene = 0;
            loading = false;
            Time.timeScale = 1;
            Input.Reset();
            Physics.Reset();
        }

        /// <summary>Unloads the scene (all but DontDestroyOnLoad objects) and builds scene n.</summary>
        public static void LoadScene(int n)
        {
            foreach (var go in roots.Where(r => !r.persistent).ToList()) DestroyNow(go);
            activeScene = n;
            Log("scene " + n + " loaded");
            loading = true;
            try { SceneBuilder(n); }
            finally { loading = false; }
            foreach (var go in roots.ToList())
                if (go.activeInHierarchy) Activate(go);
        }

        /// <summary>Marks a built object as a prefab: kept out of the scene, copied by Instantiate.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            roots.Remove(go);
            go.prefab = true;
            return go;
        }

        /// <summary>Every object of the scene, active or not, depth first.</summary>
        public static IEnumerable<GameObject> SceneObjects()
        {
            foreach (var root in roots.ToList())
                foreach (var go in Walk(root)) yield return go;
        }

        static IEnumerable<GameObject> Walk(GameObject go)
        {
            yield return go;
            foreach (var child in go.transform.children.ToList())
                foreach (var inner in Walk(child.gameObject)) yield return inner;
        }

        static List<MonoBehaviour> LiveBehaviours()
        {
            return SceneObjects().Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<MonoBehaviour>())
                .Where(mb => mb.live && !mb.destroyed).ToList();
        }

        /// <summary>Runs one frame: Start, physics, mouse events, Update, invokes, coroutines, end of frame.</summary>
        public static void Step()
        {
            Input.BeginFrame();
            foreach (var mb in LiveBehaviours().Where(m => !m.started))
            {
                if (!mb.live) continue;
                mb.started = true;
                Send(mb, "Start");
            }
            Physics.Step();
            Input.SendMouseEvents();
            Input.DeliverClick();
            foreach (var mb in LiveBehaviours().Where(m => m.started))
                if (mb.live) Send(mb, "Update");
            foreach (var mb in LiveBehaviours())
            {
                foreach (var invoke in mb.invokes.ToList())
                {
                    invoke.wait -= Time.deltaTime;
                    if (invoke.wait > 0 || !mb.invokes.Contains(invoke)) continue;
                    invoke.wait += invoke.rate;
                    Send(mb, invoke.method);
                }
                foreach (var coroutine in mb.coroutines.ToList())
                    if (!StepCoroutine(mb, coroutine)) mb.coroutines.Remove(coroutine);
            }
            EndOfFrame();
        }

        static void EndOfFrame()
        {
            var queue = destroyQueue.ToList();
            destroyQueue.Clear();
            foreach (var obj in queue) DestroyNow(obj);
            if (pendingScene.HasValue)
            {
                int n = pendingScene.Value;
                pendingScene = null;
                LoadScene(n);
            }
        }

        internal static void RequestScene(int n) { pendingScene = n; }

        /// <summary>Advances a coroutine; false once it has finished.</summary>
        internal static bool StepCoroutine(MonoBehaviour owner, Coroutine coroutine)
        {
            try
            {
                var current = coroutine.routine.Current as AsyncOperation;
                if (current != null) current.Wait();
                return coroutine.routine.MoveNext();
            }
            catch (Exception e)
            {
                Log("error: " + owner.GetType().Name + " coroutine: " + e);
                return false;
            }
        }

        /// <summary>Calls a message by name on a behaviour, private ones too; exceptions are logged, as Unity does.</summary>
        internal static void Send(MonoBehaviour mb, string message, params object[] args)
        {
            var method = FindMethod(mb.GetType(), message);
            if (method == null) return;
            try
            {
                method.Invoke(mb, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Log("error: " + mb.GetType().Name + "." + message + ": " + e.InnerException);
            }
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            methods[(type, name)] = found;
            return found;
        }

        internal static void SendToObject(GameObject go, string message, params object[] args)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                if (mb.live) Send(mb, message, args);
        }

        // The object has just become active in the hierarchy: Awake, then OnEnable, per behaviour.
        static void Activate(GameObject go)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (!go.activeInHierarchy) return;
                Wake(mb);
            }
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (mb.destroyed) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabledSelf && !mb.live && mb.gameObject.activeInHierarchy)
            {
                mb.live = true;
                Send(mb, "OnEnable");
            }
        }

        static void Deactivate(GameObject go)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                Disable(mb);
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.active) Deactivate(child.gameObject);
        }

        static void Disable(MonoBehaviour mb)
        {
            if (!mb.live) return;
            mb.live = false;
            Send(mb, "OnDisable");
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.active == value) return;
            bool was = go.activeInHierarchy;
            go.active = value;
            bool now = go.activeInHierarchy;
            if (loading || was == now) return;
            if (now) Activate(go);
            else Deactivate(go);
        }

        internal static void SetEnabled(Behaviour behaviour, bool value)
        {
            if (behaviour.enabledSelf == value) return;
            behaviour.enabledSelf = value;
            var mb = behaviour as MonoBehaviour;
            if (mb == null || loading || !mb.awoken) return;
            if (value) Wake(mb);
            else Disable(mb);
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.owner = go;
            go.components.Add(component);
            if (component is MonoBehaviour mb && !loading && go.activeInHierarchy) Wake(mb);
            return component;
        }

        /// <summary>Setting a parent keeps the world position; activity follows the new parent.</summary>
        internal static void SetParent(Transform t, Transform parent)
        {
            var go = t.gameObject;
            bool was = go.activeInHierarchy;
            var world = t.position;
            if (t.parentTransform != null) t.parentTransform.children.Remove(t);
            else roots.Remove(go);
            t.parentTransform = parent;
            if (parent != null) parent.children.Add(t);
            else roots.Add(go);
            t.position = world;
            bool now = go.activeInHierarchy;
            if (loading || was == now) return;
            if (now) Activate(go);
            else Deactivate(go);
        }

        internal static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = Clone(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Value is Component component && !(component is Transform)) Remap(component, map);
            roots.Remove(copy);
            if (parent != null)
            {
                copy.transform.parentTransform = parent;
                parent.children.Add(copy.transform);
            }
            else roots.Add(copy);
            if (!loading && copy.activeInHierarchy) Activate(copy);
            return (T)map[original];
        }

        static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.tag = source.tag;
            copy.active = source.active;
            copy.transform.local = source.transform.local;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            if (source.transform is RectTransform rect)
            {
                var copyRect = (RectTransform)copy.transform;
                copyRect.restOffsetMin = rect.restOffsetMin;
                copyRect.restOffsetMax = rect.restOffsetMax;
            }
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var component in source.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var clone = component.CloneTo(copy);
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (var child in source.transform.children)
            {
                var childCopy = Clone(child.gameObject, map);
                roots.Remove(childCopy);
                childCopy.transform.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        // References to objects inside the copied hierarchy point at their copies, as in Unity.
        static void Remap(Component component, Dictionary<Object, Object> map)
        {
            for (var t = component.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
            {
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var value = field.GetValue(component);
                    if (value is Object obj && map.TryGetValue(obj, out var mapped)) field.SetValue(component, mapped);
                    else if (value is Object[] array && array.Any(o => o != null && map.ContainsKey(o)))
                    {
                        var copy = (Object[])array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy[i] != null && map.TryGetValue(copy[i], out var m)) copy[i] = m;
                        field.SetValue(component, copy);
                    }
                }
            }
        }

        internal static void Destroy(Object obj)
        {
            if (obj != null && !destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        /// <summary>
        /// In Unity, destroying an object calls OnDestroy on each of its MonoBehaviours. This stub
        /// sends only OnDisable to the live ones, then marks the object, its components and its
        /// children destroyed.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                var t = go.transform;
                if (t.parentTransform != null) t.parentTransform.children.Remove(t);
                roots.Remove(go);
                MarkDestroyed(go);
            }
            else if (obj is Component component)
            {
                if (component is MonoBehaviour mb) Disable(mb);
                component.gameObject.components.Remove(component);
                component.destroyed = true;
            }
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (var component in go.components) component.destroyed = true;
            foreach (var child in go.transform.children) MarkDestroyed(child.gameObject);
        }
    }
}
