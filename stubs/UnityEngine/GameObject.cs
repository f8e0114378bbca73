// Stand-in for the Unity engine: GameObject and Transform, the objects of the one loaded scene.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = attach(new Transform());
            scene.Add(this);
        }

        public static GameObject Find(string name)
        {
            // Matches the exact name only, first in creation order; Unity's Find also reads a
            // slash as a path in the hierarchy and skips inactive objects.
            return scene.FirstOrDefault(o => o.name == name);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return attach(new T());
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /* Looks on this object first, then on its children */
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found != null) break;
                found = child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        /* Calls the method of that name, public or private, on each script of this object, as the engine calls Start, Update and OnMouseDown */
        public void SendMessage(string methodName)
        {
            // When no script has the method, this stub does nothing, unlike Unity, which by
            // default logs an error for a message with no receiver.
            foreach (Component component in components.ToList())
            {
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method != null) method.Invoke(component, null);
            }
        }

        internal GameObject copy(string name, Vector3 position, Quaternion rotation)
        {
            GameObject result = new GameObject(name);
            result.transform.position = position;
            result.transform.rotation = rotation;
            foreach (Component component in components)
            {
                if (!(component is Transform)) result.attach(component.copy());
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.copy(child.gameObject.name, position, rotation).transform.SetParent(result.transform);
            }
            return result;
        }

        private T attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parent;

        /// <summary>
        /// A plain stored value: a child does not move with its parent here, unlike Unity, where
        /// moving a parent moves its children.
        /// </summary>
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; }

        public void SetParent(Transform parent)
        {
            if (this.parent != null) this.parent.children.Remove(this);
            this.parent = parent;
            if (parent != null) parent.children.Add(this);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }
}
