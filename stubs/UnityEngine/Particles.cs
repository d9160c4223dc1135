// Stand-in for the Unity engine: ParticleSystem (no particles, only whether it plays and lives)
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public float duration = 1;
        bool played, halted;
        float start;

        public bool isPlaying { get { return !halted && IsAlive(); } }

        public bool IsAlive() { return played && Time.time - start < duration; }

        // Like Unity, Play on a system that is already playing does not restart it.
        public void Play()
        {
            if (!isPlaying) start = Time.time;
            played = true;
            halted = false;
        }

        public void Pause() { halted = true; }
    }
}
