// Stand-in for the Unity engine: Canvas and the UI components Text, Image, Button, CanvasScaler
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Material material;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        /// <summary>
        /// Not clamped here; Unity's fillAmount setter clamps the value to 0..1.
        /// </summary>
        public float fillAmount = 1;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable { }

    public class CanvasScaler : Behaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize }
        public enum ScreenMatchMode { MatchWidthOrHeight }

        public ScaleMode uiScaleMode;
        public ScreenMatchMode screenMatchMode;
        public float matchWidthOrHeight;
    }
}
