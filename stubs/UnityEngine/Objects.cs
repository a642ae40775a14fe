// Stand-in for the Unity engine: objects, components, behaviours and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Models Unity objects in plain C#. A destroyed Object compares equal to null. A GameObject
    /// holds its components and registers as a scene root when it is created. The Engine class
    /// carries out activation, enabling, parenting, cloning and destruction for these objects.
    /// Unity refuses DontDestroyOnLoad on a child object, but this stub marks the child's root
    /// persistent instead. Transform.Rotate here adds Euler angles one component at a time rather
    /// than composing rotations. The sibling moves do nothing on a root object, whereas Unity
    /// reorders scene roots.
    /// </summary>
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static T Instantiate<T>(T original) where T : Object { return Engine.Instantiate(original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return Engine.Instantiate(original, parent); }
        public static void Destroy(Object obj) { Engine.Destroy(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            go.transform.root.gameObject.persistent = true;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool persistent;
        internal bool prefab;
        public string tag { get; set; } = "Untagged";
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, typeof(Transform)) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.owner = this;
            this.components.Add(transform);
            Engine.roots.Add(this);
            foreach (var type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
                Engine.AddComponent(this, type);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get
            {
                if (!active || destroyed) return false;
                var parent = transform.parent;
                return parent == null ? !prefab : parent.gameObject.activeInHierarchy;
            }
        }
        public void SetActive(bool value) { Engine.SetActive(this, value); }

        public T GetComponent<T>() { return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            var own = GetComponent<T>();
            if (own != null) return own;
            foreach (var child in transform.children.ToList())
            {
                var found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }
        public T AddComponent<T>() where T : Component { return (T)Engine.AddComponent(this, typeof(T)); }

        public static GameObject Find(string name)
        {
            return Engine.SceneObjects().FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }

        // Copies this component onto a cloned object; references are remapped by Instantiate.
        internal virtual Component CloneTo(GameObject target)
        {
            var copy = (Component)MemberwiseClone();
            copy.owner = target;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledSelf = true;
        public bool enabled { get { return enabledSelf; } set { Engine.SetEnabled(this, value); } }
    }

    public class Coroutine
    {
        internal readonly IEnumerator routine;
        internal Coroutine(IEnumerator routine) { this.routine = routine; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;
        internal List<Coroutine> coroutines = new List<Coroutine>();
        internal List<RepeatingInvoke> invokes = new List<RepeatingInvoke>();

        internal class RepeatingInvoke
        {
            public string method;
            public float wait, rate;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(routine);
            // Runs at once up to its first yield, then each frame after Update.
            if (Engine.StepCoroutine(this, coroutine)) coroutines.Add(coroutine);
            return coroutine;
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add(new RepeatingInvoke { method = methodName, wait = time, rate = repeatRate });
        }

        public void CancelInvoke() { invokes.Clear(); }

        public static void print(object message) { Debug.Log(message); }

        internal override Component CloneTo(GameObject target)
        {
            var copy = (MonoBehaviour)base.CloneTo(target);
            copy.awoken = copy.started = copy.live = false;
            copy.coroutines = new List<Coroutine>();
            copy.invokes = new List<RepeatingInvoke>();
            return copy;
        }
    }

    /// <summary>
    /// Translation only: a plain stand-in with no rotation or scale in the composition.
    /// </summary>
    public class Transform : Component
    {
        internal Vector3 local;
        Vector3 euler;
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get { return parentTransform; } set { Engine.SetParent(this, value); } }
        internal Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        public Vector3 localPosition { get { return local; } set { local = value; } }
        public Vector3 position
        {
            get { return parentTransform == null ? local : parentTransform.position + local; }
            set { local = parentTransform == null ? value : value - parentTransform.position; }
        }
        public Vector3 localEulerAngles
        {
            get { return euler; }
            set { euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        }
        static float Wrap(float angle)
        {
            angle %= 360f;
            return angle < 0 ? angle + 360f : angle;
        }
        public void Rotate(Vector3 eulers) { localEulerAngles = euler + eulers; }

        public Transform GetChild(int index) { return children[index]; }
        public int childCount { get { return children.Count; } }
        public void SetAsFirstSibling() { MoveSibling(0); }
        public void SetAsLastSibling() { MoveSibling(-1); }
        void MoveSibling(int index)
        {
            var list = parentTransform != null ? parentTransform.children : null;
            if (list == null) return;
            list.Remove(this);
            list.Insert(index < 0 ? list.Count : index, this);
        }
    }

    /// <summary>
    /// offsetMin and offsetMax are the edges at the rest position, moved along by the transform's x.
    /// </summary>
    public class RectTransform : Transform
    {
        internal Vector2 restOffsetMin, restOffsetMax;
        public Vector2 offsetMin
        {
            get { return restOffsetMin + new Vector2(local.x, 0); }
            set { restOffsetMin = value - new Vector2(local.x, 0); }
        }
        public Vector2 offsetMax
        {
            get { return restOffsetMax + new Vector2(local.x, 0); }
            set { restOffsetMax = value - new Vector2(local.x, 0); }
        }
    }
}
