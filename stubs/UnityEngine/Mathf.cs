// Stand-in for the Unity engine: Mathf, Random and Debug as the scripts call them.
namespace UnityEngine
{
    public static class Mathf
    {
        public static float Sqrt(float f) { return (float)System.Math.Sqrt(f); }
        public static int Abs(int value) { return System.Math.Abs(value); }
        public static float Abs(float f) { return System.Math.Abs(f); }
        public static float Round(float f) { return (float)System.Math.Round(f); }
        public static float Min(float a, float b) { return System.Math.Min(a, b); }
        public static float Max(float a, float b) { return System.Math.Max(a, b); }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /* min is included, max is left out */
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Debug
    {
        /* Unity's console log: standard error, not the game's screen */
        public static void Log(object message)
        {
            System.Console.Error.WriteLine(message);
        }
    }
}
