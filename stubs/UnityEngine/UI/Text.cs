// Stand-in for the Unity engine: a UI text label.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}
