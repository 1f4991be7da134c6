// Plain stand-in of the Unity engine, not Unity: objects, components and transforms, as far as the
// game's scripts call them, and Instantiate.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Unlike Unity, which adds a "(Clone)" suffix to the copy's name and runs its Awake inside
        /// Instantiate, this copy keeps the original's name and is woken on the next Runtime.Frame.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            Dictionary<object, object> copies = new Dictionary<object, object>();
            GameObject                 copy   = original.copy(parent, copies);
            foreach (Component c in copies.Values.OfType<Component>())
            {
                for (System.Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = f.GetValue(c);
                        if (value != null && copies.TryGetValue(value, out object inside))
                        {
                            f.SetValue(c, inside);
                        }
                    }
                }
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        public          string          tag        = "Untagged";
        public          bool            activeSelf = true;
        public readonly Transform       transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Runtime.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Only sets the flag; Unity would also send OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        internal GameObject copy(Transform parent, Dictionary<object, object> copies)
        {
            GameObject go = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copies[this]      = go;
            copies[transform] = go.transform;
            go.transform.SetParent(parent);
            go.transform.localPosition = transform.localPosition;
            go.transform.localScale    = transform.localScale;
            foreach (Component c in components.Skip(1))
            {
                Component k = c.clone();
                k.gameObject = go;
                go.components.Add(k);
                copies[c] = k;
            }
            foreach (GameObject child in Runtime.objects.Where(o => o.transform.parent == transform).ToList())
            {
                child.copy(go.transform, copies);
            }
            return go;
        }
    }

    public class Component : Object
    {
        public   GameObject gameObject { get; internal set; }
        internal bool       awoken, started;

        public Transform transform => gameObject.transform;
        public string    tag       => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component clone()
        {
            Component c = (Component) MemberwiseClone();
            c.awoken = c.started = false;
            return c;
        }
    }

    public class Transform : Component
    {
        public Vector3   localPosition;
        public Vector3   localScale = new Vector3(1, 1, 1);
        public Transform parent { get; private set; }

        public Vector3 position
        {
            // Parents' offsets are added without their scale. In Unity, a parent's scale and
            // rotation also shape a child's world position.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public void SetParent(Transform p)
        {
            Vector3 world = position;
            parent   = p;
            position = world;
        }

        public void Translate(Vector3 v)
        {
            localPosition += v;
        }
    }

    public class MonoBehaviour : Component
    {
        internal void send(string message, params object[] args)
        {
            MethodInfo m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                m?.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }
    }
}
