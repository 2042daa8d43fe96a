// Stand-in for UnityEngine's immediate-mode GUI: GUI.Label draws nothing.
namespace UnityEngine
{
    public static class GUI
    {
        public static void Label(Rect position, string text) { }
    }
}
