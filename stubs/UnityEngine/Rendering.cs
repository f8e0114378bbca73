// Stand-in for the Unity engine: the sprite, camera and screen sizes that the scripts lay the board out with.
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion
    {
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
        /// <summary>
        /// A plain field that stays zero until set, unlike Unity, where bounds is read-only and
        /// worked out from the sprite and its transform.
        /// </summary>
        public Bounds bounds;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize;

        public static Camera main
        {
            get { return FindObjectsOfType<Camera>().FirstOrDefault(); }
        }
    }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }
}
