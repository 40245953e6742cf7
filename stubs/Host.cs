// The host's side of the engine stand-in, for the start (example/) and the tests: it is not part
// of the engine's surface. It starts a scene, wakes its objects once all exist, runs frames,
// holds prefabs and resources outside the scene, and drives the screen, the mouse and touches.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Advertisements;

namespace UnityEngine
{
    public static class Host
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(float time, Object obj)> destroyQueue = new List<(float, Object)>();
        internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
        // while a scene is being built, nothing wakes
        internal static bool loading;
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Starts building a new scene: the objects of the last one go, except those kept with
        /// DontDestroyOnLoad unless keepKept is false, which also restarts time and input.
        /// </summary>
        public static void NewScene(bool keepKept = true)
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && (!keepKept || !go.kept)) DestroyNow(go);
            destroyQueue.Clear();
            if (!keepKept)
            {
                resources.Clear();
                Time.time = 0;
                Time.deltaTime = 0;
                Advertisement.ready.Clear();
            }
            Input.held = Input.pressedThisFrame = false;
            Input.touches = new Touch[0];
            loading = true;
        }

        /// <summary>
        /// Ends the building: every behaviour of the scene gets Awake and OnEnable, once all exist.
        /// </summary>
        public static void Begin()
        {
            loading = false;
            foreach (GameObject go in objects.ToArray())
                if (go.InScene && go.activeInHierarchy) Wake(go);
        }

        /// <summary>
        /// Runs one frame of the given step: Start where it is due, then Update, then the
        /// destroys that have come due.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            var running = new List<Behaviour>();
            foreach (Component c in SceneComponents()) if (c is MonoBehaviour b && b.enabled) running.Add(b);
            foreach (Behaviour b in running)
                if (!b.started && Live(b)) { b.started = true; Send(b, "Start"); }
            foreach (Behaviour b in running)
                if (b.started && Live(b)) Send(b, "Update");
            foreach (var entry in destroyQueue.ToArray())
            {
                if (entry.time > Time.time + 1e-4f) continue;
                destroyQueue.Remove(entry);
                DestroyNow(entry.obj);
            }
            Input.pressedThisFrame = false;
        }

        /// <summary>Holds an object outside the scene, as a prefab; under a name it is a resource.</summary>
        public static T Hold<T>(T go, string resourceName = null) where T : Object
        {
            GameObject g = go as GameObject ?? (go as Component).gameObject;
            g.held = true;
            if (resourceName != null) resources[resourceName] = go;
            return go;
        }

        public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
        public static void SetDataPath(string path) { Application.persistentDataPath = path; }
        public static void QuietLog(bool quiet) { Debug.quiet = quiet; }
        public static void MoveMouse(float x, float y) { Input.mousePosition = new Vector3(x, y, 0); }
        public static void Press() { Input.held = true; Input.pressedThisFrame = true; }
        public static void Release() { Input.held = false; }
        public static void SetTouches(params Touch[] touches) { Input.touches = touches; }
        /// <summary>Makes one ad ready; its Show hands this result to resultCallback.</summary>
        public static void LoadAd(string placementId, ShowResult result) { Advertisement.ready[placementId] = result; }

        /// <summary>Where the main camera sees a world point, the inverse of ScreenPointToRay.</summary>
        public static Vector3 ScreenPoint(Vector3 world)
        {
            Camera cam = Camera.main;
            Vector3 local = Quaternion.Inverse(cam.transform.rotation) * (world - cam.transform.position);
            float half = cam.PixelScale;
            return new Vector3(local.x / local.z / half + Screen.width / 2f, local.y / local.z / half + Screen.height / 2f, 0);
        }

        static bool Live(Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        internal static IEnumerable<Component> SceneComponents()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.InScene && go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (!c.destroyed) yield return c;
        }

        // Awake (the first time) and OnEnable for the behaviours of an object and the active ones below it
        internal static void Wake(GameObject go)
        {
            if (loading || !go.InScene) return;
            foreach (Transform t in go.transform.Walk(false))
                foreach (Component c in t.gameObject.components.ToArray())
                    if (c is Behaviour b) Wake(b);
        }
        internal static void Wake(Behaviour b)
        {
            if (b.destroyed) return;
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        // calls a message such as Start on a behaviour, private or not; a fault is logged, as the engine does
        internal static void Send(Behaviour b, string message)
        {
            Type type = b.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[(type, message)] = m;
            }
            if (m == null) return;
            try
            {
                m.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(type.Name + "." + message + ": " + e.InnerException);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform t in go.transform.Walk(true))
                {
                    t.gameObject.destroyed = true;
                    foreach (Component c in t.gameObject.components) c.destroyed = true;
                    objects.Remove(t.gameObject);
                }
                if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        // Instantiate: copies the whole object with its children and components; references inside
        // the copied hierarchy point at the copies, lists and arrays are the copy's own
        internal static T Copy<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject root = CopyObject(source, null, map);
            foreach (Object copy in map.Values)
                if (copy is Component c && !(c is Transform)) Relink(c, map);
            if (position.HasValue) root.transform.position = position.Value;
            if (rotation.HasValue) root.transform.rotation = rotation.Value;
            if (root.activeInHierarchy) Wake(root);
            return (T)map[original];
        }

        static GameObject CopyObject(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source);
            map[source] = go;
            foreach (Component c in source.components)
            {
                if (c.destroyed) continue;
                var copy = (Component)c.MemberwiseCopy();
                copy.gameObject = go;
                if (copy is Behaviour b) b.awoken = b.started = false;
                go.components.Add(copy);
                map[c] = copy;
            }
            Transform t = go.transform;
            t.parentT = parent;
            t.children = new List<Transform>();
            if (parent != null) parent.children.Add(t);
            foreach (Transform child in source.transform.children) CopyObject(child.gameObject, t, map);
            return go;
        }

        static void Relink(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                    else if (v is Array a)
                    {
                        var copy = (Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) copy.SetValue(m, i);
                        f.SetValue(c, copy);
                    }
                    else if (v is IList list && f.FieldType.IsGenericType)
                    {
                        var copy = (IList)Activator.CreateInstance(f.FieldType);
                        foreach (object e in list) copy.Add(e is Object eo && map.TryGetValue(eo, out Object m) ? m : e);
                        f.SetValue(c, copy);
                    }
                }
            }
        }
    }
}
