// Stand-in for the Unity engine: Object, the base of everything in a scene, with Instantiate, Destroy and FindObjectsOfType.
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /* Returns a copy of original, its components and its children, standing at position */
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            return original.copy(original.name + "(Clone)", position, rotation);
        }

        /* Takes obj and its children out of the scene */
        public static void Destroy(GameObject obj)
        {
            GameObject.scene.Remove(obj);
            foreach (Transform child in obj.transform.children)
            {
                Destroy(child.gameObject);
            }
        }

        /* Returns the scene's live objects, and their components, of type T */
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.scene.SelectMany(o => o.components.Prepend<Object>(o)).OfType<T>().ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
    }
}
