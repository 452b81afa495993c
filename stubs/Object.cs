// Stand-in for Unity's Object, GameObject and Component: a plain object model, no assets.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !(o is Component c ? c.gameObject.destroyed : o.destroyed);

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (!Alive(a) && !Alive(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj, float t = 0)
        {
            // Destroying a component marks its whole GameObject here, while Unity removes only
            // that component.
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null && go.destroyAt == null)
            {
                go.destroyAt = Time.now + t;
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            go.dontDestroyOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        /// <summary>
        /// Only the engine's component list is searched, so asking for GameObject finds nothing
        /// here, which Unity would find.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.components.Where(c => c.gameObject.activeInHierarchy && !c.gameObject.destroyed).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal double? destroyAt;
        internal bool dontDestroyOnLoad;
        readonly int createdFrame = Engine.frameCount;

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            Engine.SetSerializedDefaults(component);
            components.Add(component);
            Engine.components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                behaviour.pending = true;
            }
            return component;
        }

        public GameObject gameObject => this;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Both look at this object first, active or not.
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default;
        }

        public T GetComponentInChildren<T>() =>
            transform.Subtree().Select(t => t.gameObject.GetComponent<T>()).FirstOrDefault(c => c != null);

        public void SetActive(bool value)
        {
            if (value == activeSelfValue)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            activeSelfValue = value;
            if (Engine.frameCount > createdFrame)
            {
                Engine.Print(name + (value ? " shown" : " hidden"));
            }
            if (!wasActive && activeInHierarchy)
            {
                foreach (MonoBehaviour b in transform.Subtree().SelectMany(t => t.gameObject.components).OfType<MonoBehaviour>().ToList())
                {
                    if (!b.pending && b.gameObject.activeInHierarchy)
                    {
                        b.Wake();
                    }
                }
            }
            else if (wasActive && !value)
            {
                foreach (MonoBehaviour b in transform.Subtree().SelectMany(t => t.gameObject.components).OfType<MonoBehaviour>().ToList())
                {
                    if (b.awoken && b.enabled)
                    {
                        Engine.Call(b, "OnDisable");
                    }
                    b.StopAllCoroutines();
                }
            }
        }

        // As in Unity, an inactive object takes no messages.
        public void SendMessage(string methodName, object value = null)
        {
            if (activeInHierarchy)
            {
                Deliver(methodName, value);
            }
        }

        internal void Deliver(string methodName, object value = null)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                b.CallByName(methodName, value);
            }
        }

        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy && !o.destroyed);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Transform : Component
    {
        /// <summary>
        /// This is a plain field, so moving a parent does not move its children here, unlike
        /// Unity's world position.
        /// </summary>
        public Vector3 position;
        Transform parentValue;
        readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentValue;
            set
            {
                parentValue?.children.Remove(this);
                parentValue = value;
                value?.children.Add(this);
            }
        }

        /// <summary>
        /// Only a direct child with this exact name matches. Unity also follows paths written with
        /// slashes.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n);

        internal IEnumerable<Transform> Subtree() => new[] { this }.Concat(children.SelectMany(c => c.Subtree()));
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// No Awake or OnEnable runs on the new instance here, unlike Unity.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
