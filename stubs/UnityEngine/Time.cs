// Stand-in for the Unity engine: Time (frames of 1/60 s, fixed steps of 0.02 s).
namespace UnityEngine
{
    public static class Time
    {
        const double frameLength = 1.0 / 60;
        static double now, fixedNow, real;
        static bool inFixedStep;

        public static float timeScale = 1;
        public static int frameCount { get; private set; }
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : (float)frameLength * timeScale; } }
        public static float time { get { return (float)(inFixedStep ? fixedNow : now); } }
        public static float realtimeSinceStartup { get { return (float)real; } }

        internal static void Reset()
        {
            now = fixedNow = real = 0;
            frameCount = 0;
            timeScale = 1;
            inFixedStep = false;
        }

        internal static void BeginFrame()
        {
            frameCount++;
            now += frameLength * timeScale;
            real += frameLength;
        }

        // True while another fixed step fits before the frame's time; inside it deltaTime is the step.
        internal static bool NextFixedStep()
        {
            if (fixedNow + 0.02 > now + 1e-9) return false;
            fixedNow += 0.02;
            inFixedStep = true;
            return true;
        }

        internal static void EndFixedStep() { inFixedStep = false; }
    }
}
