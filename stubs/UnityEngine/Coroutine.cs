// Stand-in for the Unity engine: YieldInstruction, Coroutine and WaitForSeconds.
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal object wait;          // what the routine yielded last
        internal float resumeAt;       // for WaitForSeconds
        internal int steppedFrame = -1;
        internal Coroutine waiter;     // the coroutine that yielded this one
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
