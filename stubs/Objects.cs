// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour). Not the engine: a plain host that keeps one scene in memory and lets
// the scripts run on it. The host's own side (building a scene, running frames) is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // a destroyed object compares equal to null, as in the engine
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        internal object MemberwiseCopy() { return MemberwiseClone(); }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Host.Copy(original, null, null);
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Host.Copy(original, position, rotation);
        }
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (obj != null) Host.destroyQueue.Add((Time.time + t, obj));
        }
        public static void DestroyImmediate(Object obj) { Host.DestroyNow(obj); }
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Component c in Host.SceneComponents()) if (c is T t) return t;
            return null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (Component c in Host.SceneComponents()) if (c is T t) found.Add(t);
            return found.ToArray();
        }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            go.transform.root.gameObject.kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        bool isActive = true;
        // held by the host outside the scene (a prefab or a resource)
        internal bool held;
        // kept across scene loads (DontDestroyOnLoad)
        internal bool kept;
        public string tag = "Untagged";

        public GameObject() : this("GameObject") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
            this.components.Add(rect ? new RectTransform() : new Transform());
            this.components[0].gameObject = this;
            Host.objects.Add(this);
            foreach (Type t in components) if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
        }
        internal GameObject(GameObject original)
        {
            name = original.name;
            tag = original.tag;
            isActive = original.isActive;
            Host.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return isActive; } }
        public GameObject gameObject { get { return this; } }
        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        internal bool InScene { get { return !destroyed && !transform.root.gameObject.held; } }

        public void SetActive(bool value)
        {
            if (isActive == value) return;
            isActive = value;
            // Deactivating only clears the flag. No OnDisable is sent here, while the engine sends
            // it to the enabled behaviours below.
            if (value && activeInHierarchy) Host.Wake(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            // the engine gives each public list or array field an empty one
            for (Type t = type; t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    if (f.GetValue(c) == null && (f.FieldType.IsArray || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)))
                        f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
            components.Add(c);
            if (c is Behaviour b && activeInHierarchy && InScene && !Host.loading) Host.Wake(b);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (!c.destroyed && c is T t) return t;
            return default(T);
        }
        public T GetComponentInChildren<T>()
        {
            foreach (Transform child in transform.Walk(false))
            {
                T found = child.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            foreach (Transform child in transform.Walk(false))
                foreach (Component c in child.gameObject.components) if (!c.destroyed && c is T t) found.Add(t);
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } internal set { go = value; } }
        public Transform transform { get { return go.transform; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        internal bool awoken, started;
        bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                // Turning a behaviour off sends nothing here, whereas the engine calls OnDisable.
                if (value && awoken && go.activeInHierarchy) Host.Send(this, "OnEnable");
            }
        }
        public bool isActiveAndEnabled { get { return isEnabled && go.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) { Debug.Log(message); }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        internal Vector3 localPosition;
        internal Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        // children are placed by their parent's position and rotation; scale is not passed on
        public Vector3 position
        {
            // The engine also scales a child's offset by the parent's scale. Here a parent whose
            // localScale is not one places its children as if unscaled.
            get { return parentT == null ? localPosition : parentT.position + parentT.rotation * localPosition; }
            set { localPosition = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position); }
        }
        public Quaternion rotation
        {
            get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
            set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }
        public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
        public Transform parent { get { return parentT; } set { SetParent(value); } }
        public Transform root { get { return parentT == null ? this : parentT.root; } }
        public int childCount { get { return children.Count; } }

        public void SetParent(Transform p)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            if (parentT != null) parentT.children.Remove(this);
            parentT = p;
            if (p != null) p.children.Add(this);
            position = pos;
            rotation = rot;
        }
        public Transform GetChild(int index) { return children[index]; }
        public int GetSiblingIndex() { return parentT == null ? 0 : parentT.children.IndexOf(this); }
        /// <summary>
        /// Matches only direct children, by exact name; the engine's Find also takes a
        /// slash-separated path down several levels.
        /// </summary>
        public Transform Find(string n)
        {
            foreach (Transform c in children) if (c.gameObject.name == n) return c;
            return null;
        }
        public void Translate(float x, float y, float z) { position += rotation * new Vector3(x, y, z); }
        public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }

        // a copy of the children, so destroying one inside the loop is safe
        public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

        // this transform and those below it, depth first; inactive ones below it skipped unless asked
        internal IEnumerable<Transform> Walk(bool includeInactive)
        {
            yield return this;
            foreach (Transform c in children.ToArray())
                if (includeInactive || c.gameObject.activeSelf)
                    foreach (Transform t in c.Walk(includeInactive)) yield return t;
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        /// <summary>
        /// The rect has only a size, copied from sizeDelta. The engine's rect also has a position,
        /// and its size comes from the anchors as well as sizeDelta.
        /// </summary>
        public Rect rect { get { return new Rect { size = sizeDelta }; } }
    }

    public struct Rect
    {
        public Vector2 size;
    }
}
