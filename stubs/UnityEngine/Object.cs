// Stand-in for the Unity engine: objects, components and transforms, with Unity's life cycle and cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // A destroyed object, like null, tests false and compares equal to null.
        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return a ? ReferenceEquals(a, b) : !b;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return this == other as Object;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null, false);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject clone = source.Clone(map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component component)
                    CopySerializedFields(component, (Component)pair.Value, map);
            if (parent != null)
                clone.transform.SetParent(parent, worldPositionStays);
            clone.Enter();
            return (T)map[original];
        }

        // Public and [SerializeField] fields are copied; references into the cloned hierarchy point at the clones.
        static void CopySerializedFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type type = from.GetType(); type != typeof(Object); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField), false))
                    {
                        object value = field.GetValue(from);
                        // Any other value is assigned as it is, so a list, array or plain
                        // serializable object ends up shared by the original and the clone here,
                        // whereas Unity's serialization gives the clone its own copy.
                        field.SetValue(to, value is Object obj && map.TryGetValue(obj, out Object mapped) ? mapped : value);
                    }
        }

        public static void Destroy(Object obj)
        {
            if (obj)
                EngineHost.pendingDestroy.Add(obj);
        }

        /// <summary>
        /// This stub marks the object whether or not it is a root, while Unity's DontDestroyOnLoad
        /// only works on root GameObjects and their components.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj)
        {
            ((obj as GameObject) ?? ((Component)obj).gameObject).kept = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool live;
        internal bool kept;

        public GameObject(string name, params Type[] components) : this(name, components, true) { }

        GameObject(string name, Type[] components, bool live)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            this.components.Add(transform);
            if (live)
            {
                this.live = true;
                EngineHost.live.Add(this);
            }
            foreach (Type type in components)
                AddComponent(type);
        }

        /// <summary>Host: a prefab object, outside the scene; none of its Awake, Start or Update runs.</summary>
        public static GameObject Asset(string name, params Type[] components)
        {
            return new GameObject(name, components, false);
        }

        public Transform transform { get; }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get; private set; } = true;

        internal bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Here the call only sets the flag, while in Unity switching an object on or off runs
            // OnEnable or OnDisable at once, and Awake on first activation.
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            if (live && activeInHierarchy)
                EngineHost.Call(component, "Awake");
            return component;
        }

        /// <summary>Host: calls the method, private ones too, on every component of this object.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in components.ToList())
                EngineHost.Call(component, methodName, value);
        }

        internal GameObject Clone(Dictionary<Object, Object> map)
        {
            var clone = new GameObject(name, new Type[0], false) { activeSelf = activeSelf };
            map[this] = clone;
            map[transform] = clone.transform;
            // The clone is not live yet, so AddComponent runs no Awake here.
            foreach (Component component in components.Where(c => c != transform))
                map[component] = clone.AddComponent(component.GetType());
            foreach (Transform child in transform)
                child.gameObject.Clone(map).transform.SetParent(clone.transform, false);
            return clone;
        }

        // A clone enters the scene with its children, then Awake runs on every component.
        internal void Enter()
        {
            var all = new List<GameObject>();
            Collect(all);
            foreach (GameObject obj in all)
            {
                obj.live = true;
                EngineHost.live.Add(obj);
            }
            foreach (GameObject obj in all.Where(o => o.activeInHierarchy))
                foreach (Component component in obj.components.ToList())
                    EngineHost.Call(component, "Awake");
        }

        internal void Collect(List<GameObject> all)
        {
            all.Add(this);
            foreach (Transform child in transform)
                child.gameObject.Collect(all);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public Component[] GetComponents(Type type)
        {
            return gameObject.components.Where(type.IsInstanceOfType).ToArray();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field in this stub: changing it runs nothing, while Unity's enabled property
        /// calls OnEnable or OnDisable on an active object.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    /// <summary>
    /// No rotation: position is the parent's position plus the parent's lossy scale times localPosition.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal Transform parent;
        internal readonly List<Transform> children = new List<Transform>();

        Vector3 lossyScale
        {
            get { return parent is null ? localScale : Scale(parent.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return parent is null ? localPosition : parent.position + Scale(parent.lossyScale, localPosition); }
            set
            {
                Vector3 scale = parent is null ? new Vector3(1, 1, 1) : parent.lossyScale;
                Vector3 offset = parent is null ? value : value - parent.position;
                localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
            }
        }

        static Vector3 Scale(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
            if (worldPositionStays)
                position = world;
        }

        public IEnumerator GetEnumerator()
        {
            return children.GetEnumerator();
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}
