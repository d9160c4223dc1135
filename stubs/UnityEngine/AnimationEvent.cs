// Stand-in for the Unity engine: AnimationEvent (a message sent when an animation state passes a time)
namespace UnityEngine
{
    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }
}
