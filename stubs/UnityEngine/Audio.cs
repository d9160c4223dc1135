// Stand-in for the Unity engine: AudioSource (no sound device here: Play writes a log line)
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        bool playing;

        public bool isPlaying { get { return playing; } }

        public void Play()
        {
            playing = true;
            Debug.Log("sound: " + gameObject.name);
        }

        public void Stop() { playing = false; }
    }
}
