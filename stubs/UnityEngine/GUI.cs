// Stand-in for the Unity engine: GUI (labels are kept for the host to print).
namespace UnityEngine
{
    public static class GUI
    {
        public static void Label(Rect position, string text) { Host.GuiLabels.Add(text); }
    }
}
