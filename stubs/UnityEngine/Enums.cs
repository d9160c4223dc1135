// Stand-in for the Unity engine: KeyCode, TouchPhase, ScreenOrientation, RenderMode, RuntimePlatform
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
        RightArrow = 275, LeftArrow = 276
    }

    public enum TouchPhase { Began, Moved }

    public enum ScreenOrientation { Portrait = 1, LandscapeLeft = 3 }

    public enum RenderMode { ScreenSpaceOverlay, WorldSpace }
}
